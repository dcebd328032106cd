/*
 * Writes the localized BuyCarSkill word into this object's own Text at start and on every language
 * refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class BuyCarSkill_HeaderText : cBaseLanguageRefresher
{
    void Start()
    {
        RefreshLanguage();
    }

    public override void RefreshLanguage()
    {
        gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BuyCarSkill");
    }

    void Update()
    {

    }
}
