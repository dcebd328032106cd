/*
 * Drives one card in the car carousel: it binds to a car factory by ID and shows the localized car
 * name. When the car is locked, it shows a lock overlay with the unlock price, and it loads a
 * profile sprite from Resources by car name. An ID of -1 marks a placeholder card labelled
 * ComingSoon with the lock hidden. The static OpenCar and OnClick pair handle unlocking: OpenCar
 * checks gold and opens a confirmation, and OnClick, wired as its yes action, unlocks the card
 * MenuSelectorController reports as centred, charges the price and redraws that card.
 */
using UnityEngine;
using UnityEngine.UI;
public class CarItemScript : cBaseLanguageRefresher
{
    /// <summary>
    /// Written by MenuSelectorController on the prefab before each copy is made; -1 means
    /// placeholder.
    /// </summary>
    public int PlayerFactoryID = 0;
    public cBasePlayerFactory PlayerFactory;
    void Start()
    {
        // PlayerFactory has to be resolved before RefreshLanguage, which reads its CarID name.
        if (PlayerFactoryID != -1)
        {
            PlayerFactory = CarFactoryGraph.GetFactoryByID(PlayerFactoryID);
            RefreshLanguage();
            GameObject _LockPanel = transform.FindChild("LockPanel").gameObject;
            _LockPanel.SetActive(PlayerFactory.CarData.Locked);

            if (PlayerFactory.CarData.Locked)
            {
                Text LockPrice = _LockPanel.transform.FindChild("UnlockPanel").FindChild("UnlockPriceText").GetComponent<Text>();
                // Groups thousands, e.g. 12500 shows as 12,500 in a culture using commas, and 0
                // shows as 0.
                LockPrice.text = string.Format("{0:#,###0}",PlayerFactory.CarData.EnablePrice);
            }
        

            // The path uses the car's name, so a sprite of that exact name must exist under
            // Resources; if none is found the image gets null.
            Sprite _CarSelectorProfileImage = Resources.Load("Images/CarSelectorProfileImages/" + PlayerFactory.CarID.Name, typeof(Sprite)) as Sprite;
            transform.FindChild("CarImage").gameObject.GetComponent<Image>().sprite = _CarSelectorProfileImage;
        }
        else
        {
            RefreshLanguage();
        }
    }

    public override void RefreshLanguage()
    {
        if (PlayerFactoryID != -1)
        {
            transform.FindChild("CarText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue(PlayerFactory.CarID.Name);
            transform.FindChild("LockPanel").FindChild("LockText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("Locked");
        }
        else
        {
            transform.FindChild("CarText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue("ComingSoon");
            transform.FindChild("LockPanel").gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// Re-reads the factory and redraws the name and lock state after an unlock, without reloading
    /// the sprite.
    /// </summary>
    public void ReloadData()
    {
        if (PlayerFactoryID != -1)
        {
            PlayerFactory = CarFactoryGraph.GetFactoryByID(PlayerFactoryID);
            transform.FindChild("CarText").gameObject.GetComponent<Text>().text = LanguageManager.GetWordValue(PlayerFactory.CarID.Name);
            GameObject _LockPanel = transform.FindChild("LockPanel").gameObject;
            _LockPanel.SetActive(PlayerFactory.CarData.Locked);

            if (PlayerFactory.CarData.Locked)
            {
                Text LockPrice = _LockPanel.transform.FindChild("UnlockPanel").FindChild("UnlockPriceText").GetComponent<Text>();
                LockPrice.text = string.Format("{0:#,###0}", PlayerFactory.CarData.EnablePrice);

            }

        }
    }

    /// <summary>
    /// _ID only screens out placeholders; the price comes from _PlayerFactory.
    /// </summary>
    public static void OpenCar(int _ID, cBasePlayerFactory _PlayerFactory)
    {
        if (_ID != -1)
        {

            ButtonClickSoundController.Instance.Play();
            // Too little gold only shows an error; otherwise a yes/no box opens whose yes action
            // calls OnClick.
            if (GameGraph.Gold.Gold < _PlayerFactory.CarData.EnablePrice)
            {
                MessageBox.Show(LanguageManager.GetWordValue("UnlockCarErrorMessageHeader1"), LanguageManager.GetWordValue("UnlockCarErrorMessage1"));
            }
            else
            {
                Button.ButtonClickedEvent YesE = new Button.ButtonClickedEvent();
                UnityEngine.Events.UnityAction YesList = new UnityEngine.Events.UnityAction(OnClick);
                YesE.AddListener(YesList);
                MessageBox.Show(YesE, LanguageManager.GetWordValue("UnlockCarMessageHeader1"), LanguageManager.GetWordValue("UnlockCarMessage1") + string.Format("{0:#,###0}", _PlayerFactory.CarData.EnablePrice));
            }
        }
    }

    public static void OnClick()
    {
        ButtonClickSoundController.Instance.Play();

        PurchaseSoundController.Instance.Play();


        // OnClick gets no card argument, so it unlocks the factory of the card nearest the
        // carousel centre when yes is pressed.
        cBasePlayerFactory _Fabrika = CarFactoryGraph.GetFactoryByID(FindObjectOfType<MenuSelectorController>().GetSelectedFactoryID());
        _Fabrika.CarData.Locked = false;
        _Fabrika.CarData.Save();
        // The price is deducted after the unlocked state is saved.
        GameGraph.SetGameGold(GameGraph.Gold.Gold - _Fabrika.CarData.EnablePrice);

        // Redraws the centred card so its lock panel hides.
        FindObjectOfType<MenuSelectorController>().ReloadSelected();

        // Closes the confirmation by destroying the Canvas's last child.
        Transform _Parent = FindObjectOfType<Canvas>().gameObject.transform;
        Destroy(_Parent.GetChild(_Parent.childCount - 1).gameObject);
    }

    void Update()
    {
    }
 
}
