/*
 * Shows and sells motor-speed upgrades for gold. RefreshLanguage fills three named child Text
 * objects with the localized header, a "Level current / max" line and the next price. OnClick
 * opens either a confirmation box wired to YesClick or a box stating how much gold is missing.
 * YesClick then raises and saves the level, deducts the price, redraws and removes the topmost
 * Canvas child. Each step costs (level+1)²×1000, so 1000, 4000, 9000 and so on.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMotorButton : cBaseLanguageRefresher {

	// Use this for initialization
	void Start () {
		RefreshLanguage ();
	}

	public override void RefreshLanguage() {

		transform.FindChild ("Upgrade_HeaderText").gameObject.GetComponent<Text> ().text = LanguageManager.GetWordValue ("MotorSpeed");
		string levelText = LanguageManager.GetWordValue ("Level") + " " + GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level.ToString () + " / " + GameGraph.PlayerFactory.CarData.MaxMotorSpeed_Level.ToString ();
		transform.FindChild ("Upgrade_LevelText").gameObject.GetComponent<Text> ().text = levelText;

		// The price is shown only below the cap; at the maximum the price text is emptied.
		if (GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level < GameGraph.PlayerFactory.CarData.MaxMotorSpeed_Level) {
			int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level+1)*1000;
			transform.FindChild ("Upgrade_PriceText").gameObject.GetComponent<Text> ().text = UIUtils.GoldToString(calculatedPrice);
		} else {
			transform.FindChild ("Upgrade_PriceText").gameObject.GetComponent<Text> ().text = string.Empty;
		}
	}	

	// Update is called once per frame
	void Update () {
	
	}

	public void OnClick() {
		ButtonClickSoundController.Instance.Play ();
		// Computed before the cap check; past the maximum it is never used.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level+1)*1000;
		if (GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level<GameGraph.PlayerFactory.CarData.MaxMotorSpeed_Level) {
			//Check if you have enough gold
			if (GameGraph.Gold.Gold >= calculatedPrice) {
				Button.ButtonClickedEvent buttonClickedEvent = new Button.ButtonClickedEvent ();
				UnityEngine.Events.UnityAction yesAction = new UnityEngine.Events.UnityAction (YesClick);
				buttonClickedEvent.AddListener (yesAction);
				MessageBox.Show (buttonClickedEvent, LanguageManager.GetWordValue ("UpgradeMotorHeader"), LanguageManager.GetWordValue ("UpgradeMotorText") + UIUtils.GoldToString(calculatedPrice));
			} else {
				// Example: price 9000 with 6000 gold reports 3000 missing.
				long diffPrice = calculatedPrice - GameGraph.Gold.Gold;
				MessageBox.Show (LanguageManager.GetWordValue ("UpgradeMotorHeader"), LanguageManager.GetWordValue ("UpgradeMotorText") + UIUtils.GoldToString(calculatedPrice) + "\n" + LanguageManager.GetWordValue ("NeedMoney") + " :" + UIUtils.GoldToString(diffPrice));
			}
		}
	}

	public void YesClick() {
		ButtonClickSoundController.Instance.Play ();
		PurchaseSoundController.Instance.Play ();
		// Taken from the level before the increment, so buying level 3 from level 2 costs 9000. No
		// cap or gold check is repeated here, since OnClick guards it.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level+1)*1000;
		GameGraph.PlayerFactory.CarData.CurrentMotorSpeed_Level++;
		GameGraph.PlayerFactory.CarData.Save ();
		GameGraph.SetGameGold (GameGraph.Gold.Gold - calculatedPrice);
		RefreshLanguage ();
		Transform canvasTransform = FindObjectOfType<Canvas> ().gameObject.transform;
		// Deletes the last child of the Canvas found by FindObjectOfType.
		Destroy(canvasTransform.GetChild (canvasTransform.childCount-1).gameObject);
	}
}
