/*
 * Shows the localized Next word on its child Text at start and on refresh; Next plays the click
 * sound and loads BuyCarSkillScene.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarUpgradePage2_NextButton : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Next");
    }

    void Update()
    {

    }

    public void Next()
    {
        ButtonClickSoundController.Instance.Play();
        Application.LoadLevel("BuyCarSkillScene");
    }
}
