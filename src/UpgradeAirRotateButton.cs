/*
 * Shows and sells air rotation speed upgrades for the player's car. RefreshLanguage fills the
 * header, a current/max level line and the next price from GameGraph.PlayerFactory.CarData, and
 * Start runs it once. OnClick checks the level cap and the gold, then opens either a MessageBox
 * wired to YesClick or a notice of the shortfall. YesClick charges the price, raises and saves the
 * level, updates gold, refreshes the labels and destroys the canvas's last child.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class UpgradeAirRotateButton : cBaseLanguageRefresher
{
	public UpgradeAirRotateButton()
    {

    }
	// Use this for initialization
	void                  Start()
    {
		RefreshLanguage ();
	}	
    public override void RefreshLanguage()
    {
        transform.FindChild("Upgrade_HeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("AirRotate");

               string levelText = LanguageManager.GetWordValue("Level") + " " + GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level.ToString() + " / " + GameGraph.PlayerFactory.CarData.MaxAirRotationSpeed_Level.ToString();
        transform.FindChild("Upgrade_LevelText").gameObject.GetComponent<Text>().text = levelText;

        if (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level < GameGraph.PlayerFactory.CarData.MaxAirRotationSpeed_Level)
        {
            // Price grows with the square of the next level: at level 0 it is 1*1*1000 = 1000, and
            // at level 2 it is 3*3*1000 = 9000.
            int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level + 1) * (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level + 1) * 1000;
            transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = UIUtils.GoldToString(calculatedPrice);
        }
        else
            transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = string.Empty;
    }
	// Update is called once per frame
	void                  Update()
    {
		
	}
    public void                  OnClick()
    {
        ButtonClickSoundController.Instance.Play();

        // At the cap nothing follows the click sound; the price is worked out first but is only
        // used below the cap.
        int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level + 1) * (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level + 1) * 1000;

        if (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level < GameGraph.PlayerFactory.CarData.MaxAirRotationSpeed_Level)
        {
            if (GameGraph.Gold.Gold >= calculatedPrice)
            {
                Button.ButtonClickedEvent buttonClickedEvent = new Button.ButtonClickedEvent();
                // Only this branch wires YesClick, so a purchase can only start when gold covers
                // the price.
                buttonClickedEvent.AddListener(YesClick);
                MessageBox.Show(buttonClickedEvent, LanguageManager.GetWordValue("UpgradeAirRotationHeader"), LanguageManager.GetWordValue("UpgradeAirRotationText") + UIUtils.GoldToString(calculatedPrice));
            }
            else
            {
                // Example: a price of 9000 with 4000 gold shows 5000 as needed.
                long need = calculatedPrice - GameGraph.Gold.Gold;
                MessageBox.Show(LanguageManager.GetWordValue("UpgradeAirRotationHeader"), LanguageManager.GetWordValue("UpgradeAirRotationText") + UIUtils.GoldToString(calculatedPrice) + "\n" + LanguageManager.GetWordValue("NeedMoney") + " :" + UIUtils.GoldToString(need));

            }
        }
    }
    public void YesClick()
    {
        ButtonClickSoundController.Instance.Play();
        PurchaseSoundController.Instance.Play();

        // The price is read before the level goes up, so the charge matches what the label and
        // dialog showed; after the increment the formula would give the next level's higher price.
        int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level + 1) * (GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level + 1) * 1000;
        ++(GameGraph.PlayerFactory.CarData.CurrentAirRotationSpeed_Level);
        GameGraph.PlayerFactory.CarData.Save();
        GameGraph.SetGameGold(GameGraph.Gold.Gold - calculatedPrice);

        RefreshLanguage();


        Transform canvasTransform = UnityEngine.Object.FindObjectOfType<Canvas>().gameObject.transform;
        UnityEngine.Object.Destroy(canvasTransform.GetChild(canvasTransform.childCount - 1).gameObject);
    }
}
