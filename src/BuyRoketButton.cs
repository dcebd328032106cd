/*
 * Shop entry that grants the rocket skill for watching a rewarded video ad instead of for gold.
 * Start caches the button image and two positions. Update slides the entry toward its resting or
 * offset position and tints the button white or grey, depending on whether an ad is ready or the
 * rocket is already owned. OnClick starts the ad only when the rocket is not owned and an ad is
 * ready. The result arrives in AdsCallBackHandler, which grants the rocket and raises RocketLevel
 * only for a finished view.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class BuyRoketButton : cBaseLanguageRefresher
{
    public float IncramentX;
    Image ButtonImage;
    public int PriceGold = 0;

    bool IsShowed;

    Vector2 CurrentCoordinate;
    Vector2 TargetCoordinate;

    Text LevelText;

    // Use this for initialization
    void Start()
    {
        RefreshLanguage();

        ButtonImage = transform.FindChild("Button").gameObject.GetComponent<Image>();
        IsShowed = false;

        CurrentCoordinate = transform.localPosition;
        TargetCoordinate = new Vector2(CurrentCoordinate.x + IncramentX, CurrentCoordinate.y);
    }

    public override void RefreshLanguage()
    {
        transform.FindChild("Upgrade_HeaderText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Rocket");
        transform.FindChild("Upgrade_PriceText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("WatchVideo");

        transform.FindChild("BoughtImage").gameObject.SetActive(GameGraph.IsBought_Rocket);

        LevelText = transform.FindChild("LevelText").gameObject.GetComponent<Text>();
        // Shows progress such as "Level 2 / 5" from the saved settings.
        LevelText.text = LanguageManager.GetWordValue("Level") + " " + GameGraph.Setting.RocketLevel + " / " + GameGraph.Setting.MaxRocketLevel;
    }

    // Update is called once per frame
    void Update()
    {
        if (!Advertisement.isShowing)
        {
            // While no ad is playing, the entry eases toward its resting position when usable and
            // toward the offset position when not, covering a tenth of the gap each frame.
            if (Advertisement.IsReady() || GameGraph.IsBought_Rocket)
            {
                transform.localPosition = Vector2.Lerp(transform.localPosition, CurrentCoordinate, 0.1f);
            }
            else
            {
                transform.localPosition = Vector2.Lerp(transform.localPosition, TargetCoordinate, 0.1f);
            }
        }


        if (Advertisement.IsReady() || GameGraph.IsBought_Rocket)
        {
            var curColor = ButtonImage.color;
            curColor.r = 1;
            curColor.g = 1;
            curColor.b = 1;
            ButtonImage.color = curColor;
        }
        else
        {
            // Sets the RGB channels to an equal grey and keeps alpha, marking the button as
            // unavailable.
            var curColor = ButtonImage.color;
            curColor.r = 0.39215687f;
            curColor.g = 0.39215687f;
            curColor.b = 0.39215687f;
            ButtonImage.color = curColor;
        }


    }

    public void OnClick()
    {
        if (!GameGraph.IsBought_Rocket)
        {
            if (Advertisement.IsReady())
            {
                ShowAds();
            }
        }
    }

    void ShowAds()
    {
        IsShowed = true;
        var options = new ShowOptions { resultCallback = AdsCallBackHandler };
        // Shows the ad with no placement id; the outcome is delivered later to AdsCallBackHandler.
        Advertisement.Show(null, options);
    }

    void AdsCallBackHandler(ShowResult _Result)
    {
        // Only a fully watched ad gives the reward; any other result just clears IsShowed.
        if (_Result == ShowResult.Finished)
        {
            PurchaseSoundController.Instance.Play();
            GameGraph.IsBought_Rocket = true;
            GameGraph.IsUsed_Rocket = false;

            GameGraph.SkillUsed.IsBought_Rocket = GameGraph.IsBought_Rocket;
            GameGraph.SkillUsed.IsUsed_Rocket = GameGraph.IsUsed_Rocket;

            GameGraph.SkillUsed.Save();

            IsShowed = true;
            var curColor = ButtonImage.color;
            curColor.r = 1;
            curColor.g = 1;
            curColor.b = 1;
            ButtonImage.color = curColor;


            // The level rises by one up to the cap, e.g. 4 of 5 becomes 5, while 5 of 5 stays at 5
            // and nothing is saved.
            if (GameGraph.Setting.RocketLevel < GameGraph.Setting.MaxRocketLevel)
            {
                GameGraph.Setting.RocketLevel++;
                GameGraph.Setting.Save();
            }

            RefreshLanguage();
        }
        else
        {
            IsShowed = false;
        }
    }
}
