/*
 * Labels the button's child Text with the localized Missions word on Start and refresh; OnClick
 * plays the click sound and asks the award screen instance to show its awards.
 */
using UnityEngine;
using UnityEngine.UI;


public class MissionsButton : cBaseLanguageRefresher
{
	public MissionsButton()
    {

    }
	// Use this for initialization
	void                   Start()
    {
		RefreshLanguage ();
	}	
    public override void   RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Missions");
	}

    public void OnClick()
    {
        ButtonClickSoundController.Instance.Play();

        CarUpgrade_AwardScreen.Instance.ShowAwards();
    }
}
