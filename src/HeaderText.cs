/*
 * Writes the localized SelectCar word into this object's own Text at start and on every language
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeaderText : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("SelectCar");
    }

    void Update()
    {

    }
}
