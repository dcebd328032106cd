/*
 * Handles the Next button. It labels itself from LanguageManager; on Next, it reads the centred
 * card from the sibling GroundSelector and records it as the last selected ground. It then loads
 * CarUpgradeScene for an unlocked ground or shows a locked-ground message.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundSelector_NextButton : cBaseLanguageRefresher {

	// Use this for initialization
	void Start () {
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
        GroundSelector_MenuSelectorController GroundSelector = transform.parent.FindChild("GroundSelector").GetComponent<GroundSelector_MenuSelectorController>();
        GroundSelector_GroundItemScript GroundItemScript = GroundSelector.GetSelectedGameObject().GetComponent<GroundSelector_GroundItemScript>();
        int id = GroundSelector.GetSelectedFactoryID();
        // Placeholder cards give -1, so Next does nothing for them; for a locked ground the ID and
        // car score are still saved before the message appears.
        if (id != -1)
        {
            GameGraph.CarGroundMaxScore = GroundItemScript.mCarScore;
            GameGraph.Setting.LastSelectedGroundID = GroundSelector.GetSelectedFactoryID();
            GameGraph.Setting.Save();
            cBaseGroundFactory GroundFactory = GroundFactoryGraph.GetFactoryByID(GroundSelector.GetSelectedFactoryID());
            if (!GroundFactory.GroundData.Locked)
            {
                GameGraph.GroundFactory = GroundFactory;
                Application.LoadLevel("CarUpgradeScene");
            }
            else
            {
                MessageBox.Show(LanguageManager.GetWordValue("CantGoNextGroundLockedErrorMessageHeader1"), LanguageManager.GetWordValue("CantGoNextGroundLockedErrorMessage1"));
            }
        }

    }
}
