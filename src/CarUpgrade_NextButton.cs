/*
 * Sets the button's child Text label to the localized Next word on Start and on language refresh;
 * Next plays the click sound and loads the second car upgrade scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarUpgrade_NextButton : cBaseLanguageRefresher
{
	public CarUpgrade_NextButton()
    {

    }
	// Use this for initialization
	void                  Start()
    {
		RefreshLanguage ();
	}	
    public override void RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Next");
    }
	// Update is called once per frame
	void                  Update()
    {
		
	}
	public void                  Next()
	{
        ButtonClickSoundController.Instance.Play();
        Application.LoadLevel("CarUpgradePage2Scene");
	}
}
