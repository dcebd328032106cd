using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Header label that is filled again whenever the language changes.
/// </summary>
public class GroundSelector_HeaderText : cBaseLanguageRefresher {

	// Use this for initialization
	void Start () {
	    RefreshLanguage();
	}
    public override void RefreshLanguage()
    {
        GetComponent<Text>().text = LanguageManager.GetWordValue("SelectStage");
    }
	// Update is called once per frame
	void Update () {
	}
}
