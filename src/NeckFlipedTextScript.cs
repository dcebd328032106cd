/*
 * Death-screen line showing the neck-flip gold, or 0 when the run did not end by neck flip; once
 * it appears, it starts the Continue line.
 */
using UnityEngine;

public class NeckFlipedTextScript : BaseTextAnimation {
	
	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				if(GameGraph.NeckFliped_Dead)
				{
					mText.text = LanguageManager.GetWordValue("NeckFliped") + " : +" + UIUtils.GoldToString(GameGraph.NeckFlipedGold);
				}
				else
				{
					mText.text = LanguageManager.GetWordValue("NeckFliped") + " : 0"; 
				}
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished()
	{
		FindObjectOfType<RestartTextScript>().StartEffect();
	}

}
