using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Floating text for flips and back flips in the run, shaped like the air time text: it turns from
/// StartDegre toward EndDegre and fades in, then grows and fades out. Display only; cBasePlayer has
/// already raised the counters.
/// </summary>
public class FlipTextControllerScript : MonoBehaviour {

	public int StartDegre = 0;
	public int EndDegre = 0;

	/// <summary>
	/// How long the text stays after the last flip before it fades out.
	/// </summary>
	public float ShowSeconds = 1f;

	public bool Destroying = false;
	public bool IsShowed = false;

	private string mLastWordCode;
	private int mSameCount;
	private float mLastShowTime;

	protected Text mText;

	void Start () {
		Destroying = false;
		IsShowed = false;

		transform.localScale = new Vector3(0.5F,0.5F,0.5F);
		transform.eulerAngles = new Vector3(0,0,StartDegre);
		mText = GetComponent<Text>();
		Color mColor = mText.color;
		mColor.a = 0;
		mText.color = mColor;
	}

	public void ShowFlip()
	{
		Show("Flip");
	}

	public void ShowBackFlip()
	{
		Show("BackFlip");
	}

	/// <summary>
	/// The same kind again while the text is up counts on it: "Flip", then "Flip x2".
	/// </summary>
	private void Show(string _WordCode)
	{
		if(IsShowed && !Destroying && _WordCode == mLastWordCode)
		{
			mSameCount++;
		}
		else
		{
			mSameCount = 1;
		}
		mLastWordCode = _WordCode;

		if(mSameCount > 1)
		{
			mText.text = LanguageManager.GetWordValue(_WordCode) + " x" + mSameCount.ToString();
		}
		else
		{
			mText.text = LanguageManager.GetWordValue(_WordCode);
		}

		// A flip during the fade-out starts the entrance again.
		if(Destroying)
		{
			transform.localScale = new Vector3(0.5F,0.5F,0.5F);
			transform.eulerAngles = new Vector3(0,0,StartDegre);
		}

		mLastShowTime = Time.time;
		Destroying = false;
		IsShowed = true;
	}

	void Update () {
		if(!IsShowed)
		{
			return;
		}

		if(!Destroying)
		{
			if(mLastShowTime + ShowSeconds < Time.time)
			{
				Destroying = true;
			}

			// Aiming one degree past EndDegre lets the Lerp cross it, as in the other texts.
			if(transform.eulerAngles.z < EndDegre && StartDegre < EndDegre)
			{
				float newAngle = Mathf.Lerp(transform.eulerAngles.z,EndDegre + 1 ,0.2F);
				transform.eulerAngles = new Vector3(0,0,newAngle);
			}
			if(transform.eulerAngles.z > EndDegre && StartDegre > EndDegre)
			{
				float newAngle = Mathf.Lerp(transform.eulerAngles.z,EndDegre - 1 ,0.2F);
				transform.eulerAngles = new Vector3(0,0,newAngle);
			}

			if(mText.color.a < 0.95)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,1,0.2F);
				mText.color = newColor;
			}
		}
		else
		{
			if(transform.localScale.x < 1)
			{
				float newScale = Mathf.Lerp(transform.localScale.x,1,0.1F);
				transform.localScale = new Vector3(newScale,newScale,1);
			}

			if(mText.color.a > 0.1)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,0,0.2F);
				mText.color = newColor;
			}
			else
			{
				// Hidden again and reset, so the next flip plays the same entrance.
				Color newColor = mText.color;
				newColor.a = 0;
				mText.color = newColor;

				transform.localScale = new Vector3(0.5F,0.5F,0.5F);
				transform.eulerAngles = new Vector3(0,0,StartDegre);

				Destroying = false;
				IsShowed = false;
			}
		}
	}
}
