/*
 * Shows and sells upgrades of the car's four-wheel-drive friction level for gold. RefreshLanguage
 * writes the localized header, a "Level current / max" line and the next price into three named
 * child Text objects. OnClick checks the level cap and the player's gold and opens either a
 * confirmation box wired to YesClick or a box showing the shortfall. YesClick raises the level,
 * saves, charges gold and redraws. The next price is (level+1)²×1000, so level 2 costs 9000 to
 * raise to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeFourWheelDriveButton : cBaseLanguageRefresher {

	// Use this for initialization
	void Start () {
		RefreshLanguage ();
		// Without four-wheel drive the whole button is hidden after its text has been set.
		if (!GameGraph.PlayerFactory.CarData.UseFourmatic) {
			gameObject.SetActive(false);	
		}
	}

	public override void RefreshLanguage() {

		transform.FindChild ("Upgrade_HeaderText").gameObject.GetComponent<Text> ().text = LanguageManager.GetWordValue ("FrontDrive");
		string levelText = LanguageManager.GetWordValue ("Level") + " " + GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level.ToString () + " / " + GameGraph.PlayerFactory.CarData.MaxFourMaticFrictionRatio_Level.ToString ();
		transform.FindChild ("Upgrade_LevelText").gameObject.GetComponent<Text> ().text = levelText;

		// At the maximum level the price text is blanked, and OnClick then does nothing.
		if (GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level < GameGraph.PlayerFactory.CarData.MaxFourMaticFrictionRatio_Level) {
			int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level+1)*1000;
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
		// The price is worked out before the cap check, but it is used only below it.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level+1)*1000;
		if (GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level<GameGraph.PlayerFactory.CarData.MaxFourMaticFrictionRatio_Level) {
			//Check if you have enough gold
			if (GameGraph.Gold.Gold >= calculatedPrice) {
				Button.ButtonClickedEvent buttonClickedEvent = new Button.ButtonClickedEvent ();
				UnityEngine.Events.UnityAction yesAction = new UnityEngine.Events.UnityAction (YesClick);
				buttonClickedEvent.AddListener (yesAction);
				MessageBox.Show (buttonClickedEvent, LanguageManager.GetWordValue ("UpgradeFrontDriveHeader"), LanguageManager.GetWordValue ("UpgradeFrontDriveText") + UIUtils.GoldToString(calculatedPrice));
			} else {
				// Shortfall shown to the player, e.g. price 4000 with 2500 gold shows 1500.
				long diffPrice = calculatedPrice - GameGraph.Gold.Gold;
				MessageBox.Show (LanguageManager.GetWordValue ("UpgradeFrontDriveHeader"), LanguageManager.GetWordValue ("UpgradeFrontDriveText") + UIUtils.GoldToString(calculatedPrice) + "\n" + LanguageManager.GetWordValue ("NeedMoney") + " :" + UIUtils.GoldToString(diffPrice));
			}
		}
	}

	public void YesClick() {
		ButtonClickSoundController.Instance.Play ();
		PurchaseSoundController.Instance.Play ();
		// Priced before the increment, so the level being bought is charged. YesClick repeats no
		// cap or gold check and relies on OnClick having done them.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level+1)*1000;
		GameGraph.PlayerFactory.CarData.CurrentFourMaticFrictionRatio_Level++;
		GameGraph.PlayerFactory.CarData.Save ();
		GameGraph.SetGameGold (GameGraph.Gold.Gold - calculatedPrice);
		// Redraws after the increment so the new level and the next price appear.
		RefreshLanguage ();
		Transform canvasTransform = FindObjectOfType<Canvas> ().gameObject.transform;
		// Removes the last child of the Canvas that FindObjectOfType returns.
		Destroy(canvasTransform.GetChild (canvasTransform.childCount-1).gameObject);
	}
}
