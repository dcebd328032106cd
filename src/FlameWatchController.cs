/*
 * Drives a watch needle that sweeps one full circle every FullTime seconds. It puts the player
 * into ghost-driver mode during the last quarter of each cycle and back to normal mode otherwise.
 * Pause records the elapsed time. While paused, Update keeps moving FlameTimer forward, so the
 * elapsed time stays frozen until UnPause.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class FlameWatchController : MonoBehaviour {

	public float FullTime;
	public float FlameTimer;
	private GameObject FlameWatchNeedle;
	private float PausedTime;
	private bool Paused;
	
	// Use this for initialization
	void Start () {
		FlameTimer = Time.time;
		FlameWatchNeedle = transform.FindChild("FlameWatchNeedle").gameObject;
	}
	
	// Update is called once per frame
	void Update () {

		if(!Paused)
		{
			StartCoroutine(Update_Coroutine());
		}
		else
		{
			FlameTimer = Time.time - PausedTime;
		}
	}

	public void Pause()
	{
		PausedTime = Time.time - FlameTimer;
		Paused = true;
	}

	public void UnPause()
	{
		Paused = false;
	}

	IEnumerator Update_Coroutine()
	{
		yield return new UnityEngine.WaitForSeconds(0.05F);
		yield return new WaitForEndOfFrame();
		if(!GameGraph.IsDead)
		{
			if(!Paused)
			{
				// Example: FullTime 10 and 23 s elapsed give 0.3, so the needle sits at 252
				// degrees.
				float Percent = ((Time.time - FlameTimer)  % FullTime) / FullTime;
				FlameWatchNeedle.transform.eulerAngles = new Vector3(0,0,360 - (Percent * 360F));
				if(Percent >= 0.75)
				{
					GameGraph.PlayerController.ChangeTo_GhostDriverMode();
				}
				else
				{
					if(GameGraph.PlayerController.IsGhostDriver)
					{
						GameGraph.PlayerController.ChangeTo_NormalMode();
					}
				}
			}
		}
	}
}
