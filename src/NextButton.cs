/*
 * Shows the localized Next word on its child Text, and on Next leaves car selection for the ground
 * selector with the centred car. It finds the sibling CarSelector's MenuSelectorController, then
 * saves the centred factory ID as the last selection. It proceeds only when that car is unlocked,
 * copying the gear choice and factory into GameGraph; otherwise it shows a locked message.
 */
using UnityEngine;
using UnityEngine.UI;
public class NextButton : cBaseLanguageRefresher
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
        // Looks up a sibling object named CarSelector under this button's parent.
        MenuSelectorController _MenuSelectorController = transform.parent.FindChild("CarSelector").GetComponent<MenuSelectorController>();
        int _FactoryID = _MenuSelectorController.GetSelectedFactoryID();
        // A placeholder card (-1) gets only the click sound.
        if (_FactoryID != -1)
        {
            // The ID is saved even when the car is locked, so the carousel starts on it next time.
            GameGraph.Setting.LastSelectedCarID = _MenuSelectorController.GetSelectedFactoryID();
            GameGraph.Setting.Save();

            cBasePlayerFactory _PlayerFactory = CarFactoryGraph.GetFactoryByID(_MenuSelectorController.GetSelectedFactoryID());
            if (_PlayerFactory.CarData.Locked == false)
            {
                // GearButton's static toggle reaches GameGraph only here, on leaving the scene.
                GameGraph.AutomaticGear = GearButton.AutoGear;
                GameGraph.PlayerFactory = _PlayerFactory;
                Application.LoadLevel("GroundSelectorScene");
            }
            else
            {
                MessageBox.Show(LanguageManager.GetWordValue("CantGoNextCarLockedErrorMessageHeader1"), LanguageManager.GetWordValue("CantGoNextCarLockedErrorMessage1"));
            }
        }
    }
}
