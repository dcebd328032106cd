/*
 * Shows and sells suspension-ratio upgrades for gold. RefreshLanguage writes the localized header,
 * a "Level current / max" line and the next price into three named child Text objects. OnClick
 * checks the level cap and the player's gold and shows either a confirmation box calling YesClick
 * or a box with the shortfall. YesClick raises and saves the level, deducts the price, redraws the
 * button and destroys the topmost Canvas child. The price grows as (level+1)²×1000, e.g. 16000 at
 * level 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeSuspansitionButton : cBaseLanguageRefresher {

	// Use this for initialization
	void Start () {
		RefreshLanguage ();
		// Without four-wheel drive the button is moved to local x 450 with y kept; the Vector2
		// assignment also sets z to 0.
		if (!GameGraph.PlayerFactory.CarData.UseFourmatic) {
			gameObject.transform.localPosition = new Vector2 (450, gameObject.transform.localPosition.y);
		}
	}

	public override void RefreshLanguage() {

		transform.FindChild ("Upgrade_HeaderText").gameObject.GetComponent<Text> ().text = LanguageManager.GetWordValue ("Suspansition");
		string levelText = LanguageManager.GetWordValue ("Level") + " " + GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level.ToString () + " / " + GameGraph.PlayerFactory.CarData.MaxSuspensionRatio_Level.ToString ();
		transform.FindChild ("Upgrade_LevelText").gameObject.GetComponent<Text> ().text = levelText;

		// Only levels below the maximum show a price; at the cap the text is cleared.
		if (GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level < GameGraph.PlayerFactory.CarData.MaxSuspensionRatio_Level) {
			int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level+1)*1000;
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
		// Calculated before the cap check and ignored when the level is already at its maximum.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level+1)*1000;
		if (GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level<GameGraph.PlayerFactory.CarData.MaxSuspensionRatio_Level) {
			//Check if you have enough gold
			if (GameGraph.Gold.Gold >= calculatedPrice) {
				Button.ButtonClickedEvent buttonClickedEvent = new Button.ButtonClickedEvent ();
				UnityEngine.Events.UnityAction yesAction = new UnityEngine.Events.UnityAction (YesClick);
				buttonClickedEvent.AddListener (yesAction);
				MessageBox.Show (buttonClickedEvent, LanguageManager.GetWordValue ("UpgradeSuspansitionHeader"), LanguageManager.GetWordValue ("UpgradeSuspansitionText") + UIUtils.GoldToString(calculatedPrice));
			} else {
				// Example: price 16000 with 10000 gold shows 6000 missing.
				long diffPrice = calculatedPrice - GameGraph.Gold.Gold;
				MessageBox.Show (LanguageManager.GetWordValue ("UpgradeSuspansitionHeader"), LanguageManager.GetWordValue ("UpgradeSuspansitionText") + UIUtils.GoldToString(calculatedPrice) + "\n" + LanguageManager.GetWordValue ("NeedMoney") + " :" + UIUtils.GoldToString(diffPrice));
			}
		}
	}

	public void YesClick() {
		ButtonClickSoundController.Instance.Play ();
		PurchaseSoundController.Instance.Play ();
		// Uses the level before the increment, so going from 3 to 4 costs 16000; the cap and gold
		// checks are left to OnClick.
		int calculatedPrice = (GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level+1)*(GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level+1)*1000;
		GameGraph.PlayerFactory.CarData.CurrentSuspensionRatio_Level++;
		GameGraph.PlayerFactory.CarData.Save ();
		GameGraph.SetGameGold (GameGraph.Gold.Gold - calculatedPrice);
		// Redraws after the change so the new level and the next price appear.
		RefreshLanguage ();
		Transform canvasTransform = FindObjectOfType<Canvas>().gameObject.transform;
		// Destroys the last child of the Canvas that FindObjectOfType returns.
		Destroy(canvasTransform.GetChild (canvasTransform.childCount-1).gameObject);
	}
}
