/*
 * Death-screen line naming why the run ended, out of fuel or driver down, with a fixed literal
 * otherwise; once it appears, it starts the distance line.
 */
using UnityEngine;

public class ViaDeadTextScript : BaseTextAnimation {
	
	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				if(GameGraph.OutOfFuel_Dead)
				{
					mText.text = LanguageManager.GetWordValue("OutOfFuel");
				}
				else if(GameGraph.NeckFliped_Dead)
				{
					mText.text = LanguageManager.GetWordValue("DriverDown");
				}
				else
				{
					mText.text = "deneme";
				}
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished()
	{
		FindObjectOfType<DistanceTextScript>().StartEffect();
	}

}
