/*
 * Death-screen line showing the distance in meters; once it appears, it starts the collected-gold
 * line.
 */
using UnityEngine;

public class DistanceTextScript : BaseTextAnimation {
	
	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				mText.text = LanguageManager.GetWordValue("Distance") + " : " + GameGraph.ScoreMeter.ToString() + "m";
				base.StartEffect();
			}
		}
	}

	public override void ShowFinished()
	{
		FindObjectOfType<TakenGoldTextScript>().StartEffect();
	}

}
