/*
 * Counts up gold while the player is in the air and shows it as rotating, fading text with a tier
 * label. Each run of OnAir waits briefly. The first run on a hidden text awards 25 and calls Show.
 * Later runs, at least 0.2 s after the last award, add 25, 100 or 500 depending on the running
 * total. Update starts a delayed coroutine each frame. That coroutine calls MyDestroy after 0.49 s
 * without an award, or on death. MyDestroy saves the best totals and starts a fade-out, which ends
 * back in the hidden pose, ready to show again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class AirTimeTextControllerScript : MonoBehaviour {

	/// <summary>
	/// Tier reached in the current air spell, 0 to 3. The flash sound plays only when it rises, and
	/// MyDestroy sets it back to 0.
	/// </summary>
	private int AirLevel;
	private string AirTime;
	private string BigAirTime;
	private string IncredibleAirTime;

	/// <summary>
	/// Gold earned this air spell. Each award is also added to exactly one of the two price fields,
	/// chosen by the player's ghost-driver mode at that moment, so the two sum to Gold.
	/// </summary>
	public long Gold;
	public long NoGhostAirTimePrice;
	public long InGhostAirTimePrice;

	/// <summary>
	/// Time of the last award. Both the 0.2 s step between awards and the 0.49 s timeout in
	/// Update_Coroutine measure from it.
	/// </summary>
	private float LastTime = 0;

	public int StartDegre = 0;
	public int EndDegre = 0;
	
	public bool Destroying = false;
	public bool Destroyed = false;
	public bool IsShowed = false;

	protected Text mText;

	// Use this for initialization
	void Start () {
		AirTime = LanguageManager.GetWordValue("AirTime");
		BigAirTime = LanguageManager.GetWordValue("BigAirTime");
		IncredibleAirTime = LanguageManager.GetWordValue("IncredibleAirTime");

		Destroying = false;
		IsShowed = false;
		// Destroyed set to true marks the idle hidden state, so the fade-out branch in
		// Update_Coroutine does nothing until Show runs.
		Destroyed = true;
		Gold = 0;
		NoGhostAirTimePrice = 0;
		InGhostAirTimePrice = 0;

		transform.localScale = new Vector3(0.5F,0.5F,0.5F);
		transform.eulerAngles = new Vector3(0,0,StartDegre);
		mText = GetComponent<Text>();
		Color mColor = mText.color;
		mColor.a = 0;
		mText.color = mColor;
	}

	public IEnumerator OnAir()
	{

		// The award lands about 0.05 s, plus the rest of a frame, after OnAir is started.
		yield return new WaitForSeconds(0.05F);
		yield return new WaitForEndOfFrame();

		if(!IsShowed)
		{
			if(AirLevel == 0)
			{
				AirLevel = 1;
				
				FlashTextSoundController.Instance.Play();
			}
			LastTime = Time.time;
			
			Gold = 25;

			if(GameGraph.PlayerController.IsGhostDriver)
			{
				InGhostAirTimePrice = 25;
			}
			else
			{
				NoGhostAirTimePrice = 25;
			}

			GameGraph.AddAirGold_InGame(25);
			Show();
			mText.text = AirTime + "\n+" + Gold.ToString();
		}
		
		// Tier steps, traced: 25, then 50, 75, 100 in steps of 25; from 100, steps of 100 up to
		// 500; from 500 on, steps of 500. On the first run LastTime was just set, so this block
		// waits for a later run.
		if(LastTime + 0.2 < Time.time)
		{
			if(Gold < 99)
			{
				GameGraph.AddAirGold_InGame(25);
				Gold += 25;
				if(GameGraph.PlayerController.IsGhostDriver)
				{
					InGhostAirTimePrice += 25;
				}
				else
				{
					NoGhostAirTimePrice += 25;
				}
				mText.text = AirTime + "\n+" + Gold.ToString();
			}
			else if(Gold < 499)
			{
				if(AirLevel == 1)
				{
					AirLevel = 2;
					
					FlashTextSoundController.Instance.Play();
				}
				GameGraph.AddAirGold_InGame(100);
				Gold += 100;
				if(GameGraph.PlayerController.IsGhostDriver)
				{
					InGhostAirTimePrice += 100;
				}
				else
				{
					NoGhostAirTimePrice += 100;
				}
				mText.text = BigAirTime + "\n+" + Gold.ToString();
			}
			else
			{
				if(AirLevel == 2)
				{
					AirLevel = 3;
					
					FlashTextSoundController.Instance.Play();
				}
				GameGraph.AddAirGold_InGame(500);
				Gold += 500;
				if(GameGraph.PlayerController.IsGhostDriver)
				{
					InGhostAirTimePrice += 500;
				}
				else
				{
					NoGhostAirTimePrice += 500;
				}
				mText.text = IncredibleAirTime + "\n+" + Gold.ToString();
			}
			LastTime = Time.time;
		}
		
	}

	public void Save()
	{
		// Keeps the highest totals across air spells, then zeroes the counters so the next spell
		// starts from nothing.
		if(GameGraph.MaxAirPrice < Gold)
		{
			GameGraph.MaxAirPrice = Gold;
		}
		
		if(GameGraph.NoGhostDriverMaxAirPrice < NoGhostAirTimePrice)
		{
			GameGraph.NoGhostDriverMaxAirPrice = NoGhostAirTimePrice;
		}
		
		if(GameGraph.InGhostDriverMaxAirPrice < InGhostAirTimePrice)
		{
			GameGraph.InGhostDriverMaxAirPrice = InGhostAirTimePrice;
		}
		Gold = 0;
		NoGhostAirTimePrice = 0;
		InGhostAirTimePrice = 0;
	}

	public void Show()
	{
		// Counts each shown air spell; AirTimeTextScript prints this total on the death screen.
		GameGraph.TotalAirTimeCount ++;
		Destroying = false;
		IsShowed = true;
		Destroyed = false;
	}
	
	public void MyDestroy()
	{
		Save();

		Destroying = true;
		AirLevel = 0;
	}

	// Update is called once per frame
	void Update () {
		// Each frame starts another coroutine that acts about 0.05 s later, so several are pending
		// at once.
		StartCoroutine(Update_Coroutine());
	}

	IEnumerator Update_Coroutine()
	{
		yield return new WaitForSeconds(0.05F);
		yield return new WaitForEndOfFrame();

		// Times out 0.49 s after the last award, or at once when the player is dead, even while
		// the text is hidden.
		if((LastTime + 0.49 < Time.time && IsShowed && !Destroying) || GameGraph.IsDead)
		{
			MyDestroy();
		}

		if(IsShowed)
		{
			if(transform.eulerAngles.z < EndDegre && StartDegre < EndDegre && !Destroying)
			{
				// Easing toward EndDegre plus one lets the angle pass EndDegre, and that makes the
				// condition stop the rotation.
				float newAngle = Mathf.Lerp(transform.eulerAngles.z,EndDegre + 1 ,0.2F);
				transform.eulerAngles = new Vector3(0,0,newAngle);
			}
		}

		if(IsShowed)
		{
			if(transform.eulerAngles.z > EndDegre && StartDegre > EndDegre && !Destroying)
			{
				float newAngle = Mathf.Lerp(transform.eulerAngles.z,EndDegre - 1 ,0.2F);
				transform.eulerAngles = new Vector3(0,0,newAngle);
			}
		}

		if(IsShowed)
		{
			if(mText.color.a < 0.95 && !Destroying)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,1,0.1F);
				mText.color = newColor;
			}
		}
		
		if(Destroying)
		{
			// Scale grows toward 1 while alpha falls, so the text swells as it fades.
			if(transform.localScale.x < 1 && !Destroyed)
			{
				float newScale = Mathf.Lerp(transform.localScale.x,1,0.1F);
				transform.localScale = new Vector3(newScale,newScale,1);
			}
		}
		
		if(Destroying)
		{
			// Once alpha is at or below 0.1, it snaps to zero and the hidden pose and flags are
			// restored, so a later OnAir shows the text again.
			if(mText.color.a > 0.1 && !Destroyed)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,0,0.2F);
				mText.color = newColor;
			}
			else if(!Destroyed)
			{
				Color newColor = mText.color;
				newColor.a = 0;
				mText.color = newColor;
				
				transform.localScale = new Vector3(0.5F,0.5F,0.5F);
				transform.eulerAngles = new Vector3(0,0,StartDegre);
				
				Destroying = false;
				IsShowed = false;
				Destroyed = true;
			}
		}
	}
}
