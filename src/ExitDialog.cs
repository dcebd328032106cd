/*
 * Handles Escape: it hides the score screen if one is showing and otherwise opens the exit
 * confirmation. Show builds the panel from a prefab under the first Canvas found and fills its
 * localized texts. The static Opened flag stops a second panel from stacking. No removes the panel
 * and clears the flag, and Yes quits the application.
 */
using UnityEngine;

public class ExitDialog : MonoBehaviour {
	
	
	/// <summary>
	/// Static, so it is shared by every ExitDialog and survives scene changes; only Show sets it
	/// and only No clears it.
	/// </summary>
	public static bool Opened = false;

	// Use this for initialization
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Null when the scene has no score screen, so Escape goes straight to the dialog.
			if(FacebokScoreScreen.Instance == null)
			{
				OpenDialog();
			}
			else
			{
				if(FacebokScoreScreen.Instance.IsShowing)
				{
					FacebokScoreScreen.Instance.Hide();
				}
				else
				{
					OpenDialog();
				}
			}
		}
	}

	public void No()
	{
		ButtonClickSoundController.Instance.Play();

		GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
		Transform mainTransform = mainObject.transform;
		// Relies on the exit panel still being the canvas's last child, where SetParent in Show
		// appended it.
		Destroy(mainTransform.GetChild(mainTransform.childCount - 1).gameObject);

		Opened = false;
	}

	public void Yes()
	{
		ButtonClickSoundController.Instance.Play();
		Application.Quit();
	}
	
	public static void Show()
	{
		if(!Opened)
		{
			Object MessagePanelPrefab = Resources.Load("Prefabs/UI/ExitPanel");
			GameObject MessageInstance = Instantiate(MessagePanelPrefab) as GameObject;
			
			GameObject mainObject = GameObject.FindObjectOfType<Canvas>().gameObject;
			MessageInstance.transform.SetParent(mainObject.transform);
			
			RectTransform rectTransform = MessageInstance.GetComponent<RectTransform>();
			// SetParent keeps the world transform, so scale and position are reset to sit the
			// panel unscaled at the canvas centre.
			rectTransform.localScale = new Vector3(1f, 1f, 1f);
			rectTransform.localPosition = Vector3.zero;

			GameObject subObject = MessageInstance.transform.FindChild("SubPanel").gameObject;
			
			GameObject PanelHeader = subObject.transform.FindChild("Panel").FindChild("Text").gameObject;
			PanelHeader.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("DoYouWantToExitHeader");
			
			GameObject PanelText = subObject.transform.FindChild("Text").gameObject;
			PanelText.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("DoYouWantToExitText");

			GameObject No = subObject.transform.FindChild("No").FindChild("Text").gameObject;
			No.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("No");

			GameObject Yes = subObject.transform.FindChild("Yes").FindChild("Text").gameObject;
			Yes.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("Yes");

			Opened = true;
		}
	}
	
	public void OpenDialog()
	{
		ButtonClickSoundController.Instance.Play();
		// The click sounds even when Opened already blocks a new panel.
		Show();
	}
}
