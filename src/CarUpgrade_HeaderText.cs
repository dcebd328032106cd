using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Page title text; the component must sit on the same object as the Text.
/// </summary>
public class CarUpgrade_HeaderText : cBaseLanguageRefresher
{
	public CarUpgrade_HeaderText()
    {

    }
    // Use this for initialization
    void                   Start()
    {
        RefreshLanguage();
    }
    public override void   RefreshLanguage()
    {
        // Uses GetComponent directly, unlike the buttons, which look up a child named Text.
        GetComponent<Text>().text = LanguageManager.GetWordValue("UpgradeCar");
    }
	// Update is called once per frame
	void                   Update()
    {
		
	}
}
