/*
 * Each test drives the car and stage menus through the MenuScenes helpers. It starts the game in
 * the car selector with a chosen amount of gold and builds the scene objects, then runs frames so
 * the carousels can settle. It then taps, drags, flicks, clicks buttons or presses keys, and
 * checks the tiles, the message boxes, the loaded scene and the stored records. SavedSetting and
 * SavedGold read the stored records back, and MenuScenes.Dispose restores the gear and exit-dialog
 * statics between tests.
 */
using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : MenuScenes
{
    /// <summary>
    /// Each access fetches record 1 again, so every assert sees the value stored at that moment.
    /// </summary>
    static cSettingEntity SavedSetting { get { return cSettingEntity.GetEntityByID(1); } }
    static long SavedGold { get { return cGoldEntity.GetEntityByID(1).Gold; } }

    [Fact]
    public void CarCarouselSnapsToTheLastCarDragsToAnotherAndATapGoesOn()
    {
        // No gold is added, so every car except the free one stays locked and shows its lock
        // panel.
        StartInCarSelector(0);
        // This is set before the scene is built, so the carousel opens centred on the Tank, as the
        // assert on its tile below expects.
        GameGraph.Setting.LastSelectedCarID = CarIDs.Tank1.ID;
        CreateCarSelectorScene();
        // Sixty frames give the carousel time to place its tiles and snap to the chosen one before
        // anything is checked.
        EngineHost.RunFrames(60);

        // One tile a car in the catalogue's order, then the ten fillers.
        Assert.Equal(CarFactoryGraph.CarFactories.Count + 10, CarSelector.transform.childCount);
        Transform jeep = CarSelector.transform.GetChild(0), tank = CarSelector.transform.GetChild(1);
        Assert.Equal(CarIDs.Jeep.ID, jeep.GetComponent<CarItemScript>().PlayerFactoryID);
        Assert.Equal("Jeep", TextOf(jeep, "CarText"));
        Assert.False(jeep.Find("LockPanel").gameObject.activeSelf);
        Assert.Equal("Tank", TextOf(tank, "CarText"));
        Assert.True(tank.Find("LockPanel").gameObject.activeSelf);
        // The price is printed with thousands separators: 1000000 reads as "1,000,000".
        Assert.Equal("1,000,000", TextOf(tank, "LockPanel/UnlockPanel/UnlockPriceText"));
        Assert.Same(Resources.Load("Images/CarSelectorProfileImages/Tank1", typeof(Sprite)), tank.Find("CarImage").GetComponent<Image>().sprite);
        Assert.True(IsCentred(tank.gameObject));

        // A drag of one tile spacing to the right shifts every tile right by one place. The Jeep
        // sits one tile left of the Tank, so it lands on the centre.
        Drag(CarSelector, TileDistance);
        Assert.True(IsCentred(jeep.gameObject));

        // A tap on the centred unlocked car acts like Next: it loads the stage selector with the
        // Jeep's factory chosen.
        Tap(CarSelector, Screen.width / 2f);
        Assert.Equal("GroundSelectorScene", Application.loadedLevelName);
        Assert.Same(CarFactoryGraph.GetFactoryByID(CarIDs.Jeep), GameGraph.PlayerFactory);
    }

    [Fact]
    public void AFlickCoastsOnToTheNextTileInBothCarousels()
    {
        StartInCarSelector(0);
        // A player car is set first because this test also builds the stage selector.
        GameGraph.PlayerFactory = CarFactoryGraph.GetFactoryByID(CarIDs.Jeep);
        CreateCarSelectorScene();
        CreateGroundSelectorScene();
        EngineHost.RunFrames(60);

        // Half a tile in four frames, then the coast after the release carries it past the next.
        Flick(CarSelector, -TileDistance / 8);
        // The stage carousel gets the same flick, so both carousels are checked for the same
        // one-tile coast.
        Flick(GroundSelector, -TileDistance / 8);
        Assert.True(IsCentred(CarSelector.transform.GetChild(1).gameObject));
        Assert.True(IsCentred(GroundSelector.transform.GetChild(1).gameObject));
    }

    [Fact]
    public void UnlockingTheCentredLockedCarSpendsItsPriceAfterYes()
    {
        // 1,500,000 gold covers the 1,000,000 price with 500,000 to spare.
        StartInCarSelector(1500000);
        GameGraph.Setting.LastSelectedCarID = CarIDs.Tank1.ID;
        CreateCarSelectorScene();
        EngineHost.RunFrames(60);
        Assert.Equal("1,500,000", TextOf(Canvas.transform, "GoldText"));

        // A tap on the centred locked car asks first.
        Tap(CarSelector, Screen.width / 2f);
        Transform box = TopPanel;
        Assert.Equal("Unlock car!", TextOf(box, "SubPanel/Panel/Text"));
        Assert.EndsWith("Car price : 1,000,000", TextOf(box, "SubPanel/Text"));
        // Asking spends nothing: the gold only moves once Yes is pressed.
        Assert.Equal(1500000, SavedGold);

        box.Find("SubPanel/Yes").GetComponent<Button>().onClick.Invoke();
        // The frame lets the queued destroy of the message box take effect before the checks on
        // it.
        EngineHost.RunFrame();
        Assert.False(cCarEntity.GetEntityByID(CarIDs.Tank1.ID).Locked);
        // 1,500,000 − 1,000,000 = 500,000, both in the store and on the gold label.
        Assert.Equal(500000, SavedGold);
        Assert.Equal("500,000", TextOf(Canvas.transform, "GoldText"));
        // The box has been destroyed, so its implicit bool is false even though the variable still
        // holds it.
        Assert.False(box);
        // Child 1 is the Tank's tile; its lock panel hides at once after the unlock.
        Assert.False(CarSelector.transform.GetChild(1).Find("LockPanel").gameObject.activeSelf);
    }

    [Fact]
    public void UnlockNeedsGoldAtLeastThePrice()
    {
        // 999,999 is one short of the 1,000,000 price, which tests the lower edge of the rule.
        StartInCarSelector(999999);
        GameGraph.Setting.LastSelectedCarID = CarIDs.Tank1.ID;
        CreateCarSelectorScene();
        EngineHost.RunFrames(60);
        cBasePlayerFactory tank = CarFactoryGraph.GetFactoryByID(CarIDs.Tank1);

        // OpenCar is called directly, with no tap, to show the refusal box and leave the gold and
        // the lock untouched.
        CarItemScript.OpenCar(CarIDs.Tank1.ID, tank);
        Assert.Equal("You cant unlock this car!", TextOf(TopPanel, "SubPanel/Panel/Text"));
        Assert.Equal(999999, SavedGold);
        Assert.True(cCarEntity.GetEntityByID(CarIDs.Tank1.ID).Locked);

        // With exactly the price, the same call now asks instead of refusing. Yes brings the gold
        // to 1,000,000 − 1,000,000 = 0, so an equal amount is enough.
        GameGraph.SetGameGold(1000000);
        CarItemScript.OpenCar(CarIDs.Tank1.ID, tank);
        TopPanel.Find("SubPanel/Yes").GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, SavedGold);
        Assert.False(cCarEntity.GetEntityByID(CarIDs.Tank1.ID).Locked);
    }

    [Fact]
    public void NextTakesTheCentredUnlockedCarWithTheGearChosenAndStopsAtALockedOne()
    {
        StartInCarSelector(0);
        GameGraph.Setting.LastSelectedCarID = CarIDs.Tank1.ID;
        CreateCarSelectorScene();
        EngineHost.RunFrames(60);
        // The gear starts automatic, the default that Dispose puts back after each test.
        Assert.Same(SpriteOf("AutoGear_EN"), Gear.GetComponent<Image>().sprite);

        // A null event is passed, so the gear toggle must not read the pointer data; one press
        // turns it to manual.
        Gear.OnPointerDown(null);
        Assert.Same(SpriteOf("ManuelGear_EN"), Gear.GetComponent<Image>().sprite);

        // Next on the locked Tank shows a message, stays in the scene and keeps the saved car as
        // the Tank.
        Next.Next();
        Assert.Equal("Car is locked!", TextOf(TopPanel, "SubPanel/Panel/Text"));
        Assert.Equal("CarSelectorScene", Application.loadedLevelName);
        Assert.Equal(CarIDs.Tank1.ID, SavedSetting.LastSelectedCarID);

        // A tap on the tile left of centre brings the Jeep to the centre.
        Tap(CarSelector, Screen.width / 2f - TileDistance);
        EngineHost.RunFrames(60);
        // Now the Jeep is centred, so Next loads the stage selector, saves the Jeep and carries
        // the manual gear chosen above.
        Next.Next();
        Assert.Equal("GroundSelectorScene", Application.loadedLevelName);
        Assert.Same(CarFactoryGraph.GetFactoryByID(CarIDs.Jeep), GameGraph.PlayerFactory);
        Assert.False(GameGraph.AutomaticGear);
        Assert.Equal(CarIDs.Jeep.ID, SavedSetting.LastSelectedCarID);
    }

    [Fact]
    public void SettingsPanelSlidesAndItsButtonsFlipAndSaveEachSetting()
    {
        StartInCarSelector(0);
        CreateCarSelectorScene();
        GameObject panel = CreateSettingPanel();
        ((RectTransform)panel.transform).sizeDelta = new Vector2(300, 100);
        SettingButton button = Add<SettingButton>(Canvas, "SettingButton");
        CanvasRenderer header = Canvas.transform.Find("HeaderText").GetComponent<CanvasRenderer>();
        EngineHost.RunFrames(2);

        // The first click slides the panel out and fades the header to transparent. The second
        // click, given 90 frames, brings both back to x 0 and full alpha.
        button.OnClick();
        EngineHost.RunFrames(60);
        Assert.InRange(panel.transform.localPosition.x, -301f, -299f);
        Assert.InRange(header.GetAlpha(), 0f, 0.01f);
        button.OnClick();
        EngineHost.RunFrames(90);
        Assert.InRange(panel.transform.localPosition.x, -1f, 1f);
        Assert.InRange(header.GetAlpha(), 0.99f, 1f);

        SettingController sound = panel.transform.Find("SoundButton").GetComponent<SettingController>();
        // Each button flips its own setting, saves it and swaps its sprite at once, with no frame
        // run.
        sound.SoundButtonOnClick();
        Assert.False(SavedSetting.SoundEnabled);
        Assert.Same(SpriteOf("SoundOff"), sound.GetComponent<Image>().sprite);

        SettingController music = panel.transform.Find("MusicButton").GetComponent<SettingController>();
        // The music source belongs to the entrance music controller's single instance, which
        // starts with the game.
        AudioSource musicSource = EnteranceMusicController.Instance.GetComponent<AudioSource>();
        music.MusicButtonOnClick();
        Assert.False(SavedSetting.MusicEnabled);
        Assert.False(musicSource.isPlaying);
        // A second click turns the music back on, so the setting and playback both toggle each
        // way.
        music.MusicButtonOnClick();
        Assert.True(SavedSetting.MusicEnabled);
        Assert.True(musicSource.isPlaying);

        // Every active label changes language: the header, the Next button, the tiles, the gear sprite.
        SettingController language = panel.transform.Find("LanguageButton").GetComponent<SettingController>();
        language.LanguageButtonOnClick();
        Assert.Equal("tr", SavedSetting.LanguageCode);
        Assert.Same(SpriteOf("TR"), language.GetComponent<Image>().sprite);
        Assert.Equal("Arac Sec", TextOf(Canvas.transform, "HeaderText"));
        Assert.Equal("Sonraki", TextOf(Next.transform, "Text"));
        Assert.Equal("Jip", TextOf(CarSelector.transform.GetChild(0), "CarText"));
        Assert.Same(SpriteOf("AutoGear_TR"), Gear.GetComponent<Image>().sprite);
    }

    [Fact]
    public void LanguageSavedComesBackAfterAStart()
    {
        StartInCarSelector(0);
        CreateCanvas();
        GameObject panel = CreateSettingPanel();
        EngineHost.RunFrame();
        // Only the language is switched to Turkish before the restart.
        panel.transform.Find("LanguageButton").GetComponent<SettingController>().LanguageButtonOnClick();

        // The engine is reset over the same data path and the game started again. The Turkish
        // header, Next label, tile name and language sprite must then come from what was stored.
        EngineHost.Reset(DataPath);
        StartInCarSelector(0);
        CreateCarSelectorScene();
        panel = CreateSettingPanel();
        EngineHost.RunFrames(2);
        Assert.Equal("Arac Sec", TextOf(Canvas.transform, "HeaderText"));
        Assert.Equal("Sonraki", TextOf(Next.transform, "Text"));
        Assert.Equal("Jip", TextOf(CarSelector.transform.GetChild(0), "CarText"));
        Assert.Same(SpriteOf("TR"), panel.transform.Find("LanguageButton").GetComponent<Image>().sprite);
    }

    [Fact]
    public void EscapeOpensTheExitPanelNoClosesItYesQuits()
    {
        StartInCarSelector(0);
        CreateCanvas();
        ExitDialog exit = Add<ExitDialog>(Canvas, "ExitDialog");
        EngineHost.RunFrame();

        // A frame shorter than the physics step still takes the key.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrame(0);
        Transform panel = TopPanel;
        Assert.Equal("Do you want to exit?", TextOf(panel, "SubPanel/Panel/Text"));
        Assert.Equal("Yes", TextOf(panel, "SubPanel/Yes/Text"));

        // No closes the panel. One frame later the panel reads as false, since the destroy is
        // queued until the end of the frame.
        exit.No();
        EngineHost.RunFrame();
        Assert.False(panel);
        // Escape after No opens a fresh panel, so closing it leaves the dialog able to open again.
        EngineHost.PressKey(KeyCode.Escape);
        EngineHost.RunFrame();
        Assert.Equal("Do you want to exit?", TextOf(TopPanel, "SubPanel/Panel/Text"));

        exit.Yes();
        // The time is taken just after Yes. Five more frames must not move it, so once the game
        // has quit, frames stop advancing time.
        float time = Time.time;
        EngineHost.RunFrames(5);
        Assert.True(EngineHost.HasQuit);
        Assert.Equal(time, Time.time);
    }

    [Fact]
    public void WatchedVideoGivesTwoKeysAndNoReadyAdGivesNothing()
    {
        StartInCarSelector(0);
        CreateCanvas();
        KeyTextInEnterance keys = Add<KeyTextInEnterance>(Canvas, "KeyText");
        AddKeyButton button = Add<AddKeyButton>(Canvas, "AddKeyButton");
        // An hour of reload time keeps the button hidden for the rest of the test once a key
        // reward is given.
        button.KeyReloadSecond = 3600;
        Advertisement.Initialize("test", true);
        EngineHost.RunFrame();

        // No ad is ready yet, so the click gives nothing: the count stays at its starting 10 and
        // the button stays shown.
        button.OnClick();
        Assert.Equal(10, SavedSetting.KeyCount);
        Assert.True(button.gameObject.activeSelf);

        Advertisement.SetReady(ShowResult.Finished);
        // With an ad that reports Finished, the click adds two keys: 10 + 2 = 12, shown on the key
        // label too.
        button.OnClick();
        Assert.Equal(12, SavedSetting.KeyCount);
        Assert.Equal("12", TextOf(keys));
        // The reward time is stored as text in the yyyyMMddHHmmssfff pattern, which is parsed back
        // and must lie within a minute of now.
        System.DateTime saved = System.DateTime.ParseExact(SavedSetting.LastKeyTime, "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        Assert.InRange((System.DateTime.Now - saved).TotalSeconds, 0, 60);
        Assert.False(button.gameObject.activeSelf);
    }

    [Fact]
    public void StageCardsShowBestScoresAStageUnlocksWithGoldAndNextOrBackLeave()
    {
        StartInCarSelector(1200000);
        // The Jeep's own best on Land is 90 m, saved to the store, while the stage's overall best
        // is 150 m. The card shows them as separate lines.
        cCarGroundScoreEntity jeepOnLand = cCarGroundScoreEntity.Add(CarIDs.Jeep.ID, GroundIDs.Land.ID);
        jeepOnLand.BestMeter = 90;
        jeepOnLand.Save();
        GroundFactoryGraph.GetFactoryByID(GroundIDs.Land).GroundData.BestMeter = 150;
        GameGraph.PlayerFactory = CarFactoryGraph.GetFactoryByID(CarIDs.Jeep);
        CreateGroundSelectorScene();
        GroundSelector_BackButton back = Add<GroundSelector_BackButton>(Canvas, "BackButton");
        EngineHost.RunFrames(60);

        Assert.Equal(GroundFactoryGraph.GroundFactories.Count + 10, GroundSelector.transform.childCount);
        Transform land = GroundSelector.transform.GetChild(0), road = GroundSelector.transform.GetChild(1);
        Assert.Equal("COUNTRYSIDE", TextOf(land, "GroundText"));
        Assert.Equal("Best Score : 150m", TextOf(land, "BestScorePanel/BestScoreText"));
        Assert.Equal("Best Car Score : 90m", TextOf(land, "BestScorePanel/BestCarScoreText"));
        Assert.False(land.Find("LockPanel").gameObject.activeSelf);
        // The Road card stays locked, and its score panel is hidden while it is locked.
        Assert.True(road.Find("LockPanel").gameObject.activeSelf);
        Assert.False(road.Find("BestScorePanel").gameObject.activeSelf);
        Assert.Equal("1,000,000", TextOf(road, "LockPanel/UnlockPanel/UnlockPriceText"));

        // A tap brings the stage on the right to the centre, a second tap asks to unlock it.
        Tap(GroundSelector, Screen.width / 2f + TileDistance);
        EngineHost.RunFrames(60);
        Tap(GroundSelector, Screen.width / 2f);
        Assert.Equal("Unlock stage!", TextOf(TopPanel, "SubPanel/Panel/Text"));
        TopPanel.Find("SubPanel/Yes").GetComponent<Button>().onClick.Invoke();
        Assert.False(cGroundEntity.GetEntityByID(GroundIDs.Road.ID).Locked);
        // 1,200,000 − 1,000,000 = 200,000 gold remain after the stage is unlocked.
        Assert.Equal(200000, SavedGold);
        Assert.Equal("200,000", TextOf(Canvas.transform, "GoldText"));
        // The unlock also reveals the Road card's score panel.
        Assert.True(road.Find("BestScorePanel").gameObject.activeSelf);

        // Next on the unlocked stage goes to the upgrade scene. It sets the ground, the
        // car-and-ground score pair of Jeep and Road, and the saved stage id.
        Canvas.transform.Find("GroundNextButton").GetComponent<GroundSelector_NextButton>().Next();
        Assert.Equal("CarUpgradeScene", Application.loadedLevelName);
        Assert.Same(GroundFactoryGraph.GetFactoryByID(GroundIDs.Road), GameGraph.GroundFactory);
        Assert.Equal(GroundIDs.Road.ID, GameGraph.CarGroundMaxScore.GroundID);
        Assert.Equal(CarIDs.Jeep.ID, GameGraph.CarGroundMaxScore.CarID);
        Assert.Equal(GroundIDs.Road.ID, SavedSetting.LastSelectedGroundID);

        // Back returns to the car selector whichever scene is loaded.
        back.Back();
        Assert.Equal("CarSelectorScene", Application.loadedLevelName);
    }

    [Fact]
    public void FillerTilesSayComingSoonAndLeadNowhere()
    {
        StartInCarSelector(0);
        GameGraph.PlayerFactory = CarFactoryGraph.GetFactoryByID(CarIDs.Jeep);
        CreateCarSelectorScene();
        CreateGroundSelectorScene();
        // Only two frames are run, so the drag below starts with the first tile in place.
        EngineHost.RunFrames(2);

        // Each carousel dragged until its first filler is centred.
        Drag(CarSelector, -TileDistance * CarFactoryGraph.CarFactories.Count);
        Transform carFiller = CarSelector.transform.GetChild(CarFactoryGraph.CarFactories.Count);
        Assert.True(IsCentred(carFiller.gameObject));
        Assert.Equal("Coming Soon", TextOf(carFiller, "CarText"));
        Assert.False(carFiller.Find("LockPanel").gameObject.activeSelf);

        Drag(GroundSelector, -TileDistance * GroundFactoryGraph.GroundFactories.Count);
        Transform groundFiller = GroundSelector.transform.GetChild(GroundFactoryGraph.GroundFactories.Count);
        Assert.True(IsCentred(groundFiller.gameObject));
        Assert.Equal("Coming Soon", TextOf(groundFiller, "GroundText"));
        Assert.False(groundFiller.Find("LockPanel").gameObject.activeSelf);
        Assert.False(groundFiller.Find("BestScorePanel").gameObject.activeSelf);

        // The canvas child count is recorded so that any message box opened by the filler taps
        // would show up.
        int children = Canvas.transform.childCount;
        Tap(CarSelector, Screen.width / 2f);
        Next.Next();
        Tap(GroundSelector, Screen.width / 2f);
        Canvas.transform.Find("GroundNextButton").GetComponent<GroundSelector_NextButton>().Next();
        // Neither carousel leaves the scene, opens a box or saves a new id: the car selector stays
        // loaded with Jeep and Land stored.
        Assert.Equal("CarSelectorScene", Application.loadedLevelName);
        Assert.Equal(children, Canvas.transform.childCount);
        Assert.Equal(CarIDs.Jeep.ID, SavedSetting.LastSelectedCarID);
        Assert.Equal(GroundIDs.Land.ID, SavedSetting.LastSelectedGroundID);
    }
}
