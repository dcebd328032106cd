/*
 * Death-screen line showing the total flips; once it appears, it starts the neck-flip line.
 */
using UnityEngine;

public class FlipTextScript : BaseTextAnimation {
	
	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				mText.text = LanguageManager.GetWordValue("Flip") + " : " + GameGraph.TotalFlipCount.ToString();
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished()
	{
		FindObjectOfType<NeckFlipedTextScript>().StartEffect();
	}

}
