/*
 * Writes the localized UpgradeCar word into this object's own Text at start and on each language
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarUpgradePage2_HeaderText : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("UpgradeCar");
    }

    void Update()
    {

    }
}
