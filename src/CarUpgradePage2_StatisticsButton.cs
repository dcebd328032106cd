/*
 * Shows the localized Statistics word on its child Text at start and on refresh; clicking plays
 * the click sound and asks the CarUpgradePage2_StatisticsScreen singleton to show its statistics.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarUpgradePage2_StatisticsButton : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Text").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Statistics");
    }

    void Update()
    {

    }

    public void ShowStatistics()
    {
        ButtonClickSoundController.Instance.Play();
        CarUpgradePage2_StatisticsScreen.Instance.ShowStatistics();
    }
}
