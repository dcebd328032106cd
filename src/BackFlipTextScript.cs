/*
 * Death-screen line showing the total back flips; once it appears, it starts the flip line.
 */
using UnityEngine;

public class BackFlipTextScript : BaseTextAnimation {

	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				mText.text = LanguageManager.GetWordValue("BackFlip") + " : " + GameGraph.TotalBackFlipCount.ToString();
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished ()
	{
		FindObjectOfType<FlipTextScript>().StartEffect();
	}

}
