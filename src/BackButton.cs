/*
 * Sets the child named Text to the localized Back word when the component starts and on every
 * language refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class BackButton : cBaseLanguageRefresher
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

    }
}
