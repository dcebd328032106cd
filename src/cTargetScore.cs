/*
 * While the player is logged in to Facebook, shows the next friend whose score is above the
 * current distance, and how many meters remain. The coroutine picks that friend with
 * FindTargetUser and slides the panel in from TargetIncY away while fading it in. It counts down
 * the gap until ScoreMeter reaches the friend's score, then slides out and clears the target, so a
 * later pass picks the next friend. When no friend is ahead, IamFirst is set and Update stops
 * starting the coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Facebook;
using System.Collections.Generic;


public class cTargetScore : MonoBehaviour {

	private bool IamFirst;

	private cFBUser TargetUser;
	private CanvasGroup mCanvasGroup;
	private Image ProfileImage;
	private Text MeterText;
	private Text InfoText;

	private float CurrentY;
	private float TargetY;

	public float TargetIncY;

	/// <summary>
	/// Panel phase: 1 slides in, 2 counts down, 3 slides out, and 4 idles until FindTargetUser runs
	/// again and sets 1.
	/// </summary>
	private int State;

	void Start () {
		IamFirst = false;
		ProfileImage = transform.Find("ProfileImage").gameObject.GetComponent<Image>();
		MeterText = transform.Find("MeterText").gameObject.GetComponent<Text>();
		InfoText = transform.Find("InfoText").gameObject.GetComponent<Text>();
		mCanvasGroup = GetComponent<CanvasGroup>();
		mCanvasGroup.alpha = 0;
		InfoText.text = LanguageManager.GetWordValue("TargetScore");
		CurrentY = transform.localPosition.y;
		TargetY = transform.localPosition.y + TargetIncY;
	}

	public void Update () {
		if(!IamFirst)
		{
			// One coroutine per frame, each acting about 0.05 s later, steps the state machine.
			StartCoroutine(UpdateCoroutine());
		}
	}

	public IEnumerator UpdateCoroutine()
	{
		yield return new WaitForSeconds(0.05F);
		
		
		if(FacebookManager.Instance != null && FacebookManager.Instance.IsLoginned)
		{
			if(TargetUser == null && !IamFirst)
			{
				FindTargetUser();
				// With nobody left above, the panel stays where it is.
				if(IamFirst)
				{
					yield break;
				}
				// Jumps the panel by TargetIncY so that State 1 can ease it back to CurrentY.
				transform.localPosition = new Vector2(transform.localPosition.x,transform.localPosition.y+TargetIncY);
				State = 1;
			}

			if(State == 1)
			{
				Vector2 __Pos = transform.localPosition;
				__Pos.y = Mathf.Lerp(__Pos.y,CurrentY,0.1F);
				transform.localPosition = __Pos;
				mCanvasGroup.alpha = Mathf.Lerp(mCanvasGroup.alpha,1F,0.1F);
				// Example: with CurrentY 0 and TargetIncY 100, the panel goes 100, 90, 81 and so
				// on until it is under 3.
				if(transform.localPosition.y < CurrentY + 3F)
				{
					State = 2;
				}
			}
			else if(State == 2)
			{
				if(GameGraph.ScoreMeter < TargetUser.Score)
				{
					long __TempMeter = TargetUser.Score - GameGraph.ScoreMeter;
					if(__TempMeter < 0)
					{
						__TempMeter = 0;
					}
					MeterText.text = __TempMeter.ToString() + "m";
				}
				else
				{
					// Once the player's distance reaches the friend's score, the panel leaves.
					State = 3;
				}
			}
			else if(State == 3)
			{
				Vector2 __Pos = transform.localPosition;
				__Pos.y = Mathf.Lerp(__Pos.y,TargetY,0.1F);
				transform.localPosition = __Pos;
				mCanvasGroup.alpha = Mathf.Lerp(mCanvasGroup.alpha,0F,0.1F);
				if(transform.localPosition.y > TargetY - 3F)
				{
					TargetUser = null;
					State++;
				}
			}
		}
	}

	public void FindTargetUser()
	{
		bool __Find = false;

		// Walks from the end of the list and takes the first friend whose score beats the current
		// distance.
		for(int i = FacebookManager.Instance.FBFriendList.Count - 1; i > -1; i--)
		{
			cFBUser __FriendUser = FacebookManager.Instance.FBFriendList[i];
			
			if(GameGraph.ScoreMeter < __FriendUser.Score)
			{
				__Find = true;
				TargetUser = __FriendUser;

				// This assumes the friend's profile texture is at least 128 by 128. A picture not
				// loaded leaves the image as it is.
				if(TargetUser.ProfileImage != null)
				{
					ProfileImage.sprite = Sprite.Create(TargetUser.ProfileImage,new Rect(0,0,128,128), new Vector2());
				}
				break;
			}
		}
		
		if(!__Find)
		{
			IamFirst = true;
		}

	}
}
