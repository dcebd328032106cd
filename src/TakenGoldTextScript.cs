/*
 * Death-screen line showing the gold collected this run; once it appears, it starts the airtime
 * line.
 */
using UnityEngine;

public class TakenGoldTextScript : BaseTextAnimation {
	
	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				mText.text = "+" + UIUtils.GoldToString(GameGraph.TakenGold) + " " + LanguageManager.GetWordValue("Coins");
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished()
	{
		FindObjectOfType<AirTimeTextScript>().StartEffect();
	}

}
