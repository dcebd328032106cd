/*
 * Shop entry that sells the replacement fuel item for gold or for a stored gift, using the same
 * flow as the ghost driver button. RefreshLanguage writes the header, price and gift texts and
 * toggles the bought marker from GameGraph, and it is rerun after a purchase. OnClick spends a
 * gift directly when one is available; otherwise it opens a confirmation dialog whose yes button
 * calls YesClick to take the gold, save the flags and close the dialog. Unlike the animated
 * buttons, this entry stays in place.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BuyReplacementFuelButton : cBaseLanguageRefresher
{
    public int PriceGold;

    Text GiftText;

    // Use this for initialization
    void Start()
    {
        RefreshLanguage();
    }


    public override void RefreshLanguage()
    {
        transform.FindChild("Upgrade_HeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("ReplacementFuel");
        transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = UIUtils.GoldToString(PriceGold);
        transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = UIUtils.GoldToString(PriceGold);

        // Looked up again on every refresh; a ReplacementFuelGift count of 3 shows as "Gift : 3",
        // and zero or below clears the text.
        GiftText = transform.FindChild("GiftText").gameObject.GetComponent<Text>();

        if (GameGraph.Setting.ReplacementFuelGift > 0)
            GiftText.text = LanguageManager.GetWordValue("Gift") + " : " + GameGraph.Setting.ReplacementFuelGift;
        else
        {
            GiftText.text = string.Empty;
        }

        // The marker follows IsBought_ReplacementFuel, so it appears as soon as either purchase
        // path calls RefreshLanguage.
        transform.FindChild("BoughtImage").gameObject.SetActive(GameGraph.IsBought_ReplacementFuel);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClick()
    {
        // Clicks are ignored for as long as IsBought_ReplacementFuel stays true.
        if (!GameGraph.IsBought_ReplacementFuel)
        {
            if (GameGraph.Setting.ReplacementFuelGift > 0)
            {
                // A gift is consumed and saved first, then the item is marked bought with no
                // dialog and no change to gold.
                GameGraph.Setting.ReplacementFuelGift--;
                GameGraph.Setting.Save();

                PurchaseSoundController.Instance.Play();

                GameGraph.IsBought_ReplacementFuel = true;
                GameGraph.IsUsed_ReplacementFuel = false;

                GameGraph.SkillUsed.IsBought_ReplacementFuel = GameGraph.IsBought_ReplacementFuel;
                GameGraph.SkillUsed.IsUsed_ReplacementFuel = GameGraph.IsUsed_ReplacementFuel;

                GameGraph.SkillUsed.Save();

                RefreshLanguage();
            }
            else
            {
                ButtonClickSoundController.Instance.Play();

                // With enough gold the dialog offers a yes button wired to YesClick; otherwise it
                // only shows the shortfall.
                if (GameGraph.Gold.Gold >= PriceGold)
                {
                    Button.ButtonClickedEvent onYes = new Button.ButtonClickedEvent();
                    onYes.AddListener(YesClick);
                    MessageBox.Show(onYes, LanguageManager.GetWordValue("ReplacementFuelHeader"), LanguageManager.GetWordValue("ReplacementFuelText") + UIUtils.GoldToString(PriceGold));
                }
                else
                {
                    // Shortfall, e.g. a price of 250 with 100 gold shows 150.
                    long NeedGold = PriceGold - GameGraph.Gold.Gold;
                    MessageBox.Show(
                        LanguageManager.GetWordValue("ReplacementFuelHeader"),
                        LanguageManager.GetWordValue("ReplacementFuelText") + UIUtils.GoldToString(PriceGold) + "\n" +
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

        // Pays and marks the item bought and unused, then mirrors both flags into SkillUsed and
        // saves so they persist.
        GameGraph.SetGameGold(GameGraph.Gold.Gold - PriceGold);
        GameGraph.IsBought_ReplacementFuel = true;

        GameGraph.IsUsed_ReplacementFuel = false;


        GameGraph.SkillUsed.IsBought_ReplacementFuel = GameGraph.IsBought_ReplacementFuel;
        GameGraph.SkillUsed.IsUsed_ReplacementFuel = GameGraph.IsUsed_ReplacementFuel;
        GameGraph.SkillUsed.Save();
        RefreshLanguage();

        // Destroys the last child of the first Canvas found, which is expected to be the
        // confirmation dialog.
        var CanvasTransform = FindObjectOfType<Canvas>().gameObject.transform;
        Destroy(CanvasTransform.GetChild(CanvasTransform.childCount - 1).gameObject);
    }
}
