/*
 * Shows the localized Start word on its child Text at start and on refresh; Next plays the click
 * sound, then loads LoadingScene.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyCarSkill_NextButton : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Start");
    }

    void Update()
    {

    }

    public void Next()
    {
        ButtonClickSoundController.Instance.Play();
        Application.LoadLevel("LoadingScene");
    }
}
