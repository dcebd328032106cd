/*
 * Closes the death-screen chain with a pulsing Continue text, and any press on it calls
 * GameGraph.Exit. After StartEffect it rotates and fades in like BaseTextAnimation. Unlike that
 * class, it finishes only within 2 degrees of EndDegre with alpha above 0.5. From then on it
 * alternates between easing alpha up past 0.9 and down below 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartTextScript : MonoBehaviour,UnityEngine.EventSystems.IPointerDownHandler {

	public int StartDegre = 0;
	public int EndDegre = 0;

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
	
	/// <summary>
	/// Reacts to any press, whether or not the text has appeared yet.
	/// </summary>
	public void OnPointerDown (UnityEngine.EventSystems.PointerEventData eventData)
	{
		GameGraph.Exit();
	}

	public void StartEffect()
	{
		if(GameGraph.IsDead)
		{
			if(!m_StartEffect)
			{
				mText.text = LanguageManager.GetWordValue("Continue");
				FlashTextSoundController.Instance.Play();
				m_StartEffect = true;
			}
		}
		
	}
	
	/// <summary>
	/// Pulse direction after finishing: 1 fades in, 2 fades out.
	/// </summary>
	int Direction = 1;
	// Update is called once per frame
	void Update () {
		if(!m_Finished)
		{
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
				// Example: StartDegre 0 and EndDegre 30 finish once z reaches 28 and alpha is
				// above 0.5.
				if((transform.eulerAngles.z >= EndDegre - 2 && StartDegre < EndDegre) || (transform.eulerAngles.z <= EndDegre + 2 && StartDegre > EndDegre) )
				{
					if(m_StartEffect)
					{
						if(mText.color.a > 0.5 && !m_Finished)
						{
							m_Finished = true;
						}
					}
				}
			}
		}
		else
		{
			// Direction flips only at the ends, so each half of the pulse eases by 20 percent of
			// the remaining gap per frame until alpha crosses 0.9 or 0.1.
			if(mText.color.a > 0.9 && Direction == 1)
			{
				Direction = 2;
			}
			else if(mText.color.a < 0.1 && Direction == 2)
			{
				Direction = 1;
			}

			if(Direction == 1)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,1,0.2F);
				mText.color = newColor;
			}
			else if(Direction == 2)
			{
				Color newColor = mText.color;
				newColor.a = Mathf.Lerp(newColor.a,0,0.2F);
				mText.color = newColor;
			}
		}

	}
}
