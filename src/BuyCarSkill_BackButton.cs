/*
 * Shows the localized Back word on its child Text at start and on each language refresh; Back
 * plays the click sound and loads CarUpgradePage2Scene.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyCarSkill_BackButton : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Back");
    }

    void Update()
    {

    }

    public void Back()
    {
        ButtonClickSoundController.Instance.Play();
        Application.LoadLevel("CarUpgradePage2Scene");
    }
}
