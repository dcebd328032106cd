/*
 * Shop entry that sells the free ghost driver skill, either by spending one stored gift or, when
 * none remain, for PriceGold after a confirmation dialog. RefreshLanguage fills the child texts
 * from the current language and purchase state, and it runs again after each purchase so the
 * bought marker and gift count update. Start records the resting position and a second position
 * IncramentX along x, and Update eases the button between them while no ad is playing. OnClick
 * takes the gift path or opens the dialog, and the dialog's yes button runs YesClick, which pays,
 * saves the flags and closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BuyFreeGhostDriverButton : cBaseLanguageRefresher
{
    /// <summary>
    /// Cost in gold, shown on the price text, compared against the player's gold in OnClick and
    /// subtracted in YesClick.
    /// </summary>
    public int PriceGold;
    Text GiftText;

    /// <summary>
    /// Resting position taken from the layout at Start; TargetCoordinate is the same point shifted
    /// by IncramentX along x.
    /// </summary>
    Vector2 CurrentCoordinate;
    Vector2 TargetCoordinate;

    public float IncramentX;

    // Use this for initialization
    void Start()
    {
        RefreshLanguage();

        CurrentCoordinate = transform.localPosition;
        TargetCoordinate = new Vector2(CurrentCoordinate.x + IncramentX, CurrentCoordinate.y);

    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Upgrade_HeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("FreeGhostDriver");
        transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = UIUtils.GoldToString(PriceGold);

        transform.FindChild("BoughtImage").gameObject.SetActive(GameGraph.IsBought_FreeGhostDriver);

        // Looked up again on every refresh; a gift count of 2 shows as "Gift : 2", and the text is
        // blanked when the count is zero or below.
        GiftText = transform.FindChild("GiftText").gameObject.GetComponent<Text>();

        if (GameGraph.Setting.GhostDriverGift > 0)
            GiftText.text = LanguageManager.GetWordValue("Gift") + " : " + GameGraph.Setting.GhostDriverGift;
        else
        {
            GiftText.text = string.Empty;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!Advertisement.isShowing)
        {
            if (Advertisement.IsReady() || GameGraph.IsBought_Rocket)
            {
                // Each frame covers a tenth of the remaining distance, so a gap of 100 units
                // becomes 90, then 81, easing in rather than jumping, at a rate tied to the frame
                // rate.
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
        // Nothing happens once the skill is bought, so a later click neither spends a gift nor
        // opens a dialog.
        if (!GameGraph.IsBought_FreeGhostDriver)
        {
            if (GameGraph.Setting.GhostDriverGift > 0)
            {
                // Gift path: one gift is spent instead of gold, e.g. 2 gifts become 1, and the
                // count is saved before the skill flags are set.
                GameGraph.Setting.GhostDriverGift--;
                GameGraph.Setting.Save();

                PurchaseSoundController.Instance.Play();

                GameGraph.IsBought_FreeGhostDriver = true;
                GameGraph.IsUsed_FreeGhostDriver = false;

                // Copies the flags into SkillUsed, whose Save persists them; IsUsed is reset so
                // the newly bought skill counts as unused.
                GameGraph.SkillUsed.IsBought_FreeGhostDriver = GameGraph.IsBought_FreeGhostDriver;
                GameGraph.SkillUsed.IsUsed_FreeGhostDriver = GameGraph.IsUsed_FreeGhostDriver;

                GameGraph.SkillUsed.Save();

                RefreshLanguage();
            }
            else
            {
                ButtonClickSoundController.Instance.Play();

                if (GameGraph.Gold.Gold >= PriceGold)
                {
                    // The dialog only gets a yes handler when the player can afford the price; the
                    // purchase itself happens in YesClick.
                    Button.ButtonClickedEvent onYes = new Button.ButtonClickedEvent();
                    onYes.AddListener(YesClick);
                    MessageBox.Show(onYes, LanguageManager.GetWordValue("FreeGhostDriverHeader"), LanguageManager.GetWordValue("FreeGhostDriverText") + UIUtils.GoldToString(PriceGold));
                }
                else
                {
                    // Shortfall shown in the dialog, e.g. a price of 500 with 320 gold gives 180.
                    long NeedGold = PriceGold - GameGraph.Gold.Gold;
                    MessageBox.Show(
                        LanguageManager.GetWordValue("FreeGhostDriverHeader"),
                        LanguageManager.GetWordValue("FreeGhostDriverText") + UIUtils.GoldToString(PriceGold) + "\n" +
                        LanguageManager.GetWordValue("NeedMoney") + " :" + UIUtils.GoldToString(NeedGold)
                        );
                }
            }
        }
    }

    public void YesClick()
    {
        ButtonClickSoundController.Instance.Play();

        PurchaseSoundController.Instance.Play();

        // Deducts the price from the balance checked in OnClick, e.g. 800 gold leaves 300 for a
        // price of 500.
        GameGraph.SetGameGold(GameGraph.Gold.Gold - PriceGold);
        GameGraph.IsBought_FreeGhostDriver = true;
        GameGraph.IsUsed_FreeGhostDriver = false;


        GameGraph.SkillUsed.IsBought_FreeGhostDriver = GameGraph.IsBought_FreeGhostDriver;
        GameGraph.SkillUsed.IsUsed_FreeGhostDriver = GameGraph.IsUsed_FreeGhostDriver;
        GameGraph.SkillUsed.Save();
        RefreshLanguage();

        var CanvasTransform = FindObjectOfType<Canvas>().gameObject.transform;
        // Closes the confirmation by destroying the last child of the first Canvas found, which is
        // expected to be the dialog opened by OnClick.
        Destroy(CanvasTransform.GetChild(CanvasTransform.childCount - 1).gameObject);
    }

}
