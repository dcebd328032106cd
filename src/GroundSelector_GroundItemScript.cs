/*
 * Drives one card in the ground selection strip. The card shows the ground's translated name and
 * picture, plus either a lock panel with the unlock price or a panel with the ground's best
 * distance and the best distance for the player's current car. A GroundFactoryID of -1 turns the
 * card into a "ComingSoon" placeholder with both panels hidden. The static OpenGround and OnClick
 * pair runs the unlock purchase: OpenGround checks gold and opens a confirmation box whose button
 * calls OnClick, which unlocks, saves and charges for whichever ground is centred in the selector
 * at that moment.
 */
using UnityEngine;
using UnityEngine.UI;

public class GroundSelector_GroundItemScript : cBaseLanguageRefresher {

    /// <summary>
    /// The selector sets this on the prefab before each Instantiate, so every clone carries its own
    /// ground ID; -1 marks a placeholder card.
    /// </summary>
    public int GroundFactoryID;
    public cBaseGroundFactory GroundFactory;

    /// <summary>
    /// Score record for the player's current car on this ground, fetched once in Start;
    /// RefreshLanguage and ReloadData read it, and the Next button passes it on.
    /// </summary>
    public cCarGroundScoreEntity mCarScore;
	// Use this for initialization
    void Start()
    {
        if (GroundFactoryID != -1)
        {
            GroundFactory = GroundFactoryGraph.GetFactoryByID(GroundFactoryID);
            mCarScore = cCarGroundScoreEntity.GetByCarIDAndGroundID(GameGraph.PlayerFactory.CarID.ID, GroundFactoryID);
            // Must come after the two lookups above, because RefreshLanguage reads GroundFactory
            // and mCarScore.
            RefreshLanguage();
            GameObject LockPanel = transform.FindChild("LockPanel").gameObject;
            // The lock panel and the score panel are set as opposites, so exactly one of them is
            // visible on a real ground card.
            LockPanel.SetActive(GroundFactory.GroundData.Locked);
            GameObject BestScorePanel = transform.FindChild("BestScorePanel").gameObject;
            BestScorePanel.SetActive(!GroundFactory.GroundData.Locked);
            BestScorePanel.transform.FindChild("BestScoreText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BestScore") + " : " + GroundFactory.GroundData.BestMeter.ToString() + "m";
            BestScorePanel.transform.FindChild("BestCarScoreText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BestCarScore") + " : " +  mCarScore.BestMeter.ToString() + "m";
            if (GroundFactory.GroundData.Locked)
            {
                Text UnlockPriceText = LockPanel.transform.FindChild("UnlockPanel").FindChild("UnlockPriceText").GetComponent<Text>();
                // The format adds group separators, so 12500 prints as "12,500" under a culture
                // that groups with commas, and the final 0 placeholder keeps a price of 0 printing
                // as "0".
                UnlockPriceText.text = string.Format("{0:#,###0}", GroundFactory.GroundData.EnablePrice);
            }
            // The picture is looked up by the ground's name under this Resources folder; if no
            // sprite exists there, Resources.Load returns null and the image is left without a
            // sprite.
            Sprite Image = (Sprite)Resources.Load("Images/GroundSelectorProfileImages/"+ GroundFactory.GroundID.Name, typeof(Sprite));
            transform.FindChild("GroundImage").gameObject.GetComponent<Image>().sprite = Image;
            
        }
        else {
            RefreshLanguage();
        }
	}
    /// <summary>
    /// Rewrites every visible string from LanguageManager so a language change re-renders the card,
    /// and reapplies the score panel's visibility.
    /// </summary>
    public override void RefreshLanguage()
    {
        if (GroundFactoryID != -1)
        {
            transform.FindChild("GroundText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue(GroundFactory.GroundID.Name);
            transform.FindChild("LockPanel").FindChild("LockText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Locked");
            GameObject BestScorePanel = transform.FindChild("BestScorePanel").gameObject;
            BestScorePanel.SetActive(!GroundFactory.GroundData.Locked);
            BestScorePanel.transform.FindChild("BestScoreText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BestScore") + " : " + GroundFactory.GroundData.BestMeter.ToString() + "m";
            BestScorePanel.transform.FindChild("BestCarScoreText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BestCarScore") + " : " + mCarScore.BestMeter.ToString() + "m";
        }
        else
        {
            // Placeholder branch: no factory was looked up, so nothing here may touch
            // GroundFactory or mCarScore.
            GameObject LockPanel = transform.FindChild("LockPanel").gameObject;
            LockPanel.SetActive(false);
            GameObject BestScorePanel = transform.FindChild("BestScorePanel").gameObject;
            BestScorePanel.SetActive(false);
            transform.FindChild("GroundText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("ComingSoon");
        }

        
    }
    /// <summary>
    /// Called after an unlock: fetches the factory again so its changed Locked flag flips the
    /// panels, while mCarScore is still the one read in Start.
    /// </summary>
    public void ReloadData() {
        if (GroundFactoryID != -1)
        {
            GroundFactory = GroundFactoryGraph.GetFactoryByID(GroundFactoryID);
            transform.FindChild("GroundText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue(GroundFactory.GroundID.Name);
            GameObject LockPanel = transform.FindChild("LockPanel").gameObject;
            LockPanel.SetActive(GroundFactory.GroundData.Locked);
            GameObject BestScorePanel = transform.FindChild("BestScorePanel").gameObject;
            BestScorePanel.SetActive(!GroundFactory.GroundData.Locked);
            BestScorePanel.transform.FindChild("BestScoreText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BestScore") + " : " + GroundFactory.GroundData.BestMeter.ToString() + "m";
            BestScorePanel.transform.FindChild("BestCarScoreText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("BestCarScore") + " : " + mCarScore.BestMeter.ToString() + "m";
            if (GroundFactory.GroundData.Locked)
            {
                Text UnlockPriceText = LockPanel.transform.FindChild("UnlockPanel").FindChild("UnlockPriceText").GetComponent<Text>();
                UnlockPriceText.text = string.Format("{0:#,###0}", GroundFactory.GroundData.EnablePrice);
            }
        }
    }
    /// <summary>
    /// _ID is used only for the -1 test. A gold balance below EnablePrice shows an error box;
    /// otherwise a confirmation box is shown with OnClick added to its button event.
    /// </summary>
    public static void OpenGround(int _ID, cBaseGroundFactory _GroundFactory)
    {
        if (_ID != -1)
        {
            
            ButtonClickSoundController.Instance.Play();
            if (GameGraph.Gold.Gold < _GroundFactory.GroundData.EnablePrice)
            {
                //show message then can't open
                MessageBox.Show(LanguageManager.GetWordValue("UnlockGroundErrorMessageHeader1"), LanguageManager.GetWordValue("UnlockGroundErrorMessage1"));
            }
            else
            {
                Button.ButtonClickedEvent ClickEvent = new Button.ButtonClickedEvent();
                UnityEngine.Events.UnityAction OnClickAction = new UnityEngine.Events.UnityAction(OnClick);
                ClickEvent.AddListener(OnClickAction);
                MessageBox.Show(ClickEvent, LanguageManager.GetWordValue("UnlockGroundMessageHeader1"), LanguageManager.GetWordValue("UnlockGroundMessage1") + string.Format("{0:#,###0}", _GroundFactory.GroundData.EnablePrice));

            }
        }
    }
    /// <summary>
    /// Acts on the selector's currently centred ground, not on an ID passed in. The ground is
    /// unlocked and saved first, then gold is reduced by the price (20,000 minus 12,500 leaves
    /// 7,500), then the centred card reloads to show its new state.
    /// </summary>
    public static void OnClick()
    {
        ButtonClickSoundController.Instance.Play();
        PurchaseSoundController.Instance.Play();
        cBaseGroundFactory GroundFactory = GroundFactoryGraph.GetFactoryByID(GameObject.FindObjectOfType<GroundSelector_MenuSelectorController>().GetSelectedFactoryID());
        GroundFactory.GroundData.Locked = false;
        GroundFactory.GroundData.Save();
        GameGraph.SetGameGold(GameGraph.Gold.Gold - GroundFactory.GroundData.EnablePrice);
        GameObject.FindObjectOfType<GroundSelector_MenuSelectorController>().ReloadSelected();
        var CanvasTransform = GameObject.FindObjectOfType<Canvas>().gameObject.transform;
        // Destroys the last child of the Canvas found in the scene, which is the object appended
        // under it most recently.
        UnityEngine.Object.Destroy(CanvasTransform.GetChild(CanvasTransform.childCount - 1).gameObject);
    }


    // Update is called once per frame
	void Update () {
	    
	}
}
