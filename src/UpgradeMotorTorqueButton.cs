/*
 * Shows and sells motor-torque upgrades for gold. RefreshLanguage writes the localized header, a
 * "Level current / max" line and the next price into three named child Text objects. OnClick
 * compares the level with its cap and the gold with the price, then shows either a confirmation
 * box whose yes handler is YesClick or a box with the missing amount. YesClick raises and saves
 * the level, charges gold, redraws and removes the topmost Canvas child. The price is
 * (level+1)²×1000, so level 0 costs 1000.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMotorTorqueButton : cBaseLanguageRefresher {

	// Use this for initialization
	void Start () {
		RefreshLanguage ();
		// Without four-wheel drive the button is moved to local x 0 with y kept; the Vector2
		// assignment also sets z to 0.
		if (!GameGraph.PlayerFactory.CarData.UseFourmatic) {
			gameObject.transform.localPosition = new Vector2 (0, gameObject.transform.localPosition.y);
		}
	}

	public override void RefreshLanguage() {

		transform.FindChild ("Upgrade_HeaderText").gameObject.GetComponent<Text> ().text = LanguageManager.GetWordValue ("MotorTorque");
		string levelText = LanguageManager.GetWordValue ("Level") + " " + GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level.ToString () + " / " + GameGraph.PlayerFactory.CarData.MaxMotorTorque_Level.ToString ();
		transform.FindChild ("Upgrade_LevelText").gameObject.GetComponent<Text> ().text = levelText;

		// The price text is blank once the level reaches its maximum.
		if (GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level < GameGraph.PlayerFactory.CarData.MaxMotorTorque_Level) {
			int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level+1)*1000;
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
		// Worked out before the cap check and used only when the level is below the maximum.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level+1)*1000;
		if (GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level<GameGraph.PlayerFactory.CarData.MaxMotorTorque_Level) {
			//Check if you have enough gold
			if (GameGraph.Gold.Gold >= calculatedPrice) {
				Button.ButtonClickedEvent buttonClickedEvent = new Button.ButtonClickedEvent ();
				UnityEngine.Events.UnityAction yesAction = new UnityEngine.Events.UnityAction (YesClick);
				buttonClickedEvent.AddListener (yesAction);
				MessageBox.Show (buttonClickedEvent, LanguageManager.GetWordValue ("UpgradeMotorTorqueHeader"), LanguageManager.GetWordValue ("UpgradeMotorTorqueText") + UIUtils.GoldToString(calculatedPrice));
			} else {
				// Example: price 4000 with 1000 gold shows 3000 needed.
				long diffPrice = calculatedPrice - GameGraph.Gold.Gold;
				MessageBox.Show (LanguageManager.GetWordValue ("UpgradeMotorTorqueHeader"), LanguageManager.GetWordValue ("UpgradeMotorTorqueText") + UIUtils.GoldToString(calculatedPrice) + "\n" + LanguageManager.GetWordValue ("NeedMoney") + " :" + UIUtils.GoldToString(diffPrice));
			}
		}
	}

	public void YesClick() {
		ButtonClickSoundController.Instance.Play ();
		PurchaseSoundController.Instance.Play ();
		// Read before the increment, so the charge matches the level just bought, e.g. 4000 to go
		// from 1 to 2. It relies on OnClick's checks rather than repeating them.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level+1)*1000;
		GameGraph.PlayerFactory.CarData.CurrentMotorTorque_Level++;
		GameGraph.PlayerFactory.CarData.Save ();
		GameGraph.SetGameGold (GameGraph.Gold.Gold - calculatedPrice);
		// Redraws after saving, so the new level and the next price are shown.
		RefreshLanguage ();
		Transform canvasTransform = FindObjectOfType<Canvas> ().gameObject.transform;
		// Removes the last child of the first Canvas found.
		Destroy(canvasTransform.GetChild (canvasTransform.childCount-1).gameObject);
	}
}
