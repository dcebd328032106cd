/*
 * Offers a one-time thorny wheel purchase: the label shows the price, an owned marker and any
 * remaining gifts. A click spends a gift at once, or asks through a message box to pay gold. The
 * gift path and the confirmed gold path both set the bought flag, clear the used flag, copy both
 * into GameGraph.SkillUsed, save it and redraw. Once the wheel is bought, clicks do nothing. Each
 * frame the button also slides between its starting position and one shifted by IncramentX,
 * depending on ad readiness and rocket ownership.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class BuyThornyWheelButton : cBaseLanguageRefresher
{
    /// <summary>
    /// Gold price, shown on the label, compared against the balance in OnClick and deducted in
    /// YesClick.
    /// </summary>
    public int PriceGold;
    private Text GiftText;
    private Vector2 CurrentCoordinate;
    private Vector2 TargetCoordinate;
    public float IncramentX = 0;
    void Start()
    {
        RefreshLanguage();
        CurrentCoordinate = transform.localPosition;
        // The target is the start position moved sideways by IncramentX; with the default 0 both
        // points match and the button never moves.
        TargetCoordinate = new Vector2(CurrentCoordinate.x + IncramentX, CurrentCoordinate.y);
    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Upgrade_HeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("ThornyWheel");
        transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = UIUtils.GoldToString(PriceGold);
        // The owned marker follows the shared flag, so calling this after a purchase shows the
        // wheel as bought.
        transform.FindChild("BoughtImage").gameObject.SetActive(GameGraph.IsBought_ThornyWheel);

        GiftText = transform.FindChild("GiftText").gameObject.GetComponent<Text>();
        // The gift line appears only while at least one gift remains; at zero or below it is
        // blanked.
        if (GameGraph.Setting.ThornyWheelGift > 0)
        {
            GiftText.text = LanguageManager.GetWordValue("Gift") + " : " + GameGraph.Setting.ThornyWheelGift;
        }
        else
        {
            GiftText.text = string.Empty;
        }
    }

    void Update()
    {
        // Position is left alone while an ad is on screen; a Lerp factor of 0.1 closes a tenth of
        // the gap per frame, e.g. 100 units off becomes 90, then 81.
        if (!Advertisement.isShowing)
        {
            // Returns to the starting spot when an ad is ready or the rocket is owned, otherwise
            // drifts toward the shifted target.
            if (Advertisement.IsReady() || GameGraph.IsBought_Rocket)
            {
                transform.localPosition = Vector2.Lerp(transform.localPosition, CurrentCoordinate, 0.1f);
            }
            else
            {
                transform.localPosition = Vector2.Lerp(transform.localPosition, TargetCoordinate, 0.1f);
            }
        }
    }

    public void OnClick()
    {
        if (!GameGraph.IsBought_ThornyWheel)
        {
            // A gift is used before any gold; the gift count is saved through Setting and the
            // skill state through SkillUsed.
            if (GameGraph.Setting.ThornyWheelGift > 0)
            {
                GameGraph.Setting.ThornyWheelGift--;
                GameGraph.Setting.Save();
                PurchaseSoundController.Instance.Play();
                GameGraph.IsBought_ThornyWheel = true;
                GameGraph.IsUsed_ThornyWheel = false;
                GameGraph.SkillUsed.IsBought_ThornyWheel = GameGraph.IsBought_ThornyWheel;
                GameGraph.SkillUsed.IsUsed_ThornyWheel = GameGraph.IsUsed_ThornyWheel;
                GameGraph.SkillUsed.Save();
                RefreshLanguage();
            }
            else
            {
                ButtonClickSoundController.Instance.Play();
                // With enough gold a confirmation box opens whose yes action is YesClick; nothing
                // is charged until it is pressed.
                if (GameGraph.Gold.Gold >= PriceGold)
                {
                    Button.ButtonClickedEvent YesE = new Button.ButtonClickedEvent();
                    UnityEngine.Events.UnityAction YesList = new UnityEngine.Events.UnityAction(YesClick);
                    YesE.AddListener(YesList);
                    
                    MessageBox.Show(YesE, LanguageManager.GetWordValue("ThornyWheelHeader"), LanguageManager.GetWordValue("ThornyWheelText") + UIUtils.GoldToString(PriceGold));
                }
                else
                {
                    // The shortfall shown to the player, e.g. a price of 500 with 320 gold gives
                    // 180.
                    long _NeedGold = PriceGold - GameGraph.Gold.Gold;
                    MessageBox.Show(LanguageManager.GetWordValue("ThornyWheelHeader"), LanguageManager.GetWordValue("ThornyWheelText") + UIUtils.GoldToString(PriceGold) + "\n" + LanguageManager.GetWordValue("NeedMoney") + " :" + UIUtils.GoldToString(_NeedGold));
                }
            }
        }
    }

    public void YesClick()
    {
        ButtonClickSoundController.Instance.Play();
        PurchaseSoundController.Instance.Play();

        // Gold is deducted only here, relying on the balance check OnClick made when it opened the
        // box.
        GameGraph.SetGameGold(GameGraph.Gold.Gold - PriceGold);

        GameGraph.IsBought_ThornyWheel = true;
        GameGraph.IsUsed_ThornyWheel = false;
        GameGraph.SkillUsed.IsBought_ThornyWheel = GameGraph.IsBought_ThornyWheel;
        GameGraph.SkillUsed.IsUsed_ThornyWheel = GameGraph.IsUsed_ThornyWheel;
        GameGraph.SkillUsed.Save();
        RefreshLanguage();

        // Destroys the newest child of the Canvas found, expected to be the confirmation box
        // opened by OnClick.
        Transform _Parent = FindObjectOfType<Canvas>().gameObject.transform;
        Destroy(_Parent.GetChild(_Parent.childCount - 1).gameObject);
    }

}
