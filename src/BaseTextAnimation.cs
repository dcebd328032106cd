/*
 * Base for death-screen text lines that, once StartEffect is called, ease from StartDegre toward
 * EndDegre and fade in each frame. When the angle is within 50 degrees of EndDegre and alpha
 * passes 0.4, ShowFinished is called once, guarded by m_Finished. Subclasses use it to start the
 * next line while this one is still settling.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class BaseTextAnimation : MonoBehaviour {

	public int StartDegre = 0;
	public int EndDegre = 0;
	
	/// <summary>
	/// Subclasses check this before calling StartEffect, so each line sets its text and plays its
	/// sound once.
	/// </summary>
	protected bool m_StartEffect = false;
	private bool m_Finished = false;

	protected Text mText;

	// Use this for initialization
	void Start () {
		m_StartEffect = false;
		m_Finished = false;
		transform.eulerAngles = new Vector3(0,0,StartDegre);
		mText = GetComponent<Text>();
		Color mColor = mText.color;
		mColor.a = 0;
		mText.color = mColor;
	}

	public void StartEffect()
	{
		FlashTextSoundController.Instance.Play();
		m_StartEffect = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		if(m_StartEffect)
		{
			if(transform.eulerAngles.z < EndDegre && StartDegre < EndDegre)
			{
				float newAngle = Mathf.Lerp(transform.eulerAngles.z,EndDegre + 1 ,0.2F);
				transform.eulerAngles = new Vector3(0,0,newAngle);
			}
		}
		if(m_StartEffect)
		{
			if(transform.eulerAngles.z > EndDegre && StartDegre > EndDegre)
			{
				float newAngle = Mathf.Lerp(transform.eulerAngles.z,EndDegre - 1 ,0.2F);
				transform.eulerAngles = new Vector3(0,0,newAngle);
			}
		}

		if(m_StartEffect)
		{
			if(mText.color.a < 0.95)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,1,0.05F);
				mText.color = newColor;
			}
		}
		
		if(m_StartEffect)
		{
			// Example: StartDegre 0 and EndDegre 90 finish once z reaches 40 and alpha exceeds
			// 0.4.
			if((transform.eulerAngles.z >= EndDegre - 50 && StartDegre < EndDegre) || (transform.eulerAngles.z <= EndDegre + 50 && StartDegre > EndDegre) )
			{
				if(m_StartEffect)
				{
					if(mText.color.a > 0.4 && !m_Finished)
					{
						m_Finished = true;
						ShowFinished();
					}
				}
			}
		}
	}
	public abstract void ShowFinished ();
}
