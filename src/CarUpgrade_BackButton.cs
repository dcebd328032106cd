/*
 * Sets the button's child Text label to the localized Back word on Start and on language refresh;
 * Back plays the click sound and loads the ground selector scene.
 */
using UnityEngine;
using UnityEngine.UI;


public class CarUpgrade_BackButton : cBaseLanguageRefresher
{
	public CarUpgrade_BackButton()
    {

    }
	// Use this for initialization
	void                   Start()
    {
		RefreshLanguage ();
	}	
    public override void   RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Back");
	}
	// Update is called once per frame
	void                   Update()
    {
		
	}
	public void            Back()
	{
        ButtonClickSoundController.Instance.Play();
        Application.LoadLevel("GroundSelectorScene");
	}
}
