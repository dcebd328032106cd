/*
 * Death-screen line showing how many air spells were shown; once it appears, it starts the
 * back-flip line.
 */
using UnityEngine;

public class AirTimeTextScript : BaseTextAnimation {
	
	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				mText.text = LanguageManager.GetWordValue("AirTime") + " : " + GameGraph.TotalAirTimeCount.ToString();
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished ()
	{
		FindObjectOfType<BackFlipTextScript>().StartEffect();
	}

}
