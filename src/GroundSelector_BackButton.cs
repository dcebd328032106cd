/*
 * Localizes the child "Text" label at Start and on every language refresh; Back plays the click
 * and loads the car selector scene.
 */
using UnityEngine;

public class GroundSelector_BackButton : cBaseLanguageRefresher 
{
	// Use this for initialization
	void Start () 
	{
		RefreshLanguage();
	}

	public override void RefreshLanguage ()
	{
		GameObject BackGameObject = base.transform.FindChild("Text").gameObject;
		BackGameObject.GetComponent <UnityEngine.UI.Text>().text = LanguageManager.GetWordValue("Back");
	}

	void Update () 
	{

	}

	public void Back()
	{
		ButtonClickSoundController.Instance.Play();
		Application.LoadLevel("CarSelectorScene");
	}
}
