/*
 * Exercises the pages before a run by building each scene's canvas and scripts through
 * UpgradeScenes, pressing their buttons and reading back labels and saved records. Most tests call
 * StartGame first so the records are loaded, then LoadScene, then add the scripts and run a frame
 * so their start code fills the labels before any click. Saved state carries over between the
 * phases of a test through the data folder, and EngineHost.Reset followed by StartGame stands for
 * the next launch of the game reading it back. Awards and missions are judged from statistics
 * saved earlier plus the current run's values in GameGraph.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The pages before the run: upgrades, statistics, awards and missions, skills, page navigation.</summary>
public class UpgradeTests : UpgradeScenes
{
    [Fact]
    public void EachUpgradeButtonRaisesItsLevelForGoldAfterYes()
    {
        StartGame();
        LoadScene("CarUpgradeScene");
        GameGraph.PlayerFactory = CarFactoryGraph.CarFactories[0];
        int carID = GameGraph.PlayerFactory.CarID.ID;
        SaveGold(100000);
        // Pairs each upgrade button with the cCarEntity field that holds its level, read by
        // reflection so one loop covers all eight.
        var buttons = new (System.Type Button, string Level)[] {
            (typeof(UpgradeMotorButton), "CurrentMotorSpeed_Level"), (typeof(UpgradeMotorTorqueButton), "CurrentMotorTorque_Level"),
            (typeof(UpgradeTireButton), "CurrentWheelFriction_Level"), (typeof(UpgradeFourWheelDriveButton), "CurrentFourMaticFrictionRatio_Level"),
            (typeof(UpgradeSuspansitionButton), "CurrentSuspensionRatio_Level"), (typeof(UpgradeAirRotateButton), "CurrentAirRotationSpeed_Level"),
            (typeof(UpgradePushButton), "CurrentGroundRotationSpeed_Level"), (typeof(UpgradeFuelTankButton), "CurrentFuelTankSecond_Level") };
        // Mirrors the wallet, since every purchase in the loop must take exactly its price from
        // the 100000 saved above.
        long gold = 100000;
        foreach (var b in buttons) {
            Component button = Add(b.Button.Name, b.Button);
            // The frame after adding lets the button's start code write its price and level
            // labels.
            EngineHost.RunFrame();
            FieldInfo level = typeof(cCarEntity).GetField(b.Level);
            int before = (int)level.GetValue(cCarEntity.GetEntityByID(carID));
            // The price is the square of the next level times 1000, so from level 1 the next level
            // costs 2 × 2 × 1000 = 4000.
            Assert.Equal(UIUtils.GoldToString((before + 1) * (before + 1) * 1000), TextOf(button.transform, "Upgrade_PriceText"));

            // The click brings up the confirmation box and PressYes accepts it; both steps happen
            // before the level and gold are checked.
            b.Button.GetMethod("OnClick").Invoke(button, null);
            PressYes();

            gold -= (before + 1) * (before + 1) * 1000;
            Assert.Equal(before + 1, (int)level.GetValue(cCarEntity.GetEntityByID(carID)));
            Assert.Equal(gold, cGoldEntity.GetGoldEntity().Gold);
            // The purchase must refresh the gold label on the canvas, not only the saved record.
            Assert.Equal(UIUtils.GoldToString(gold), TextOf(Canvas.transform, "GoldText"));
            Assert.StartsWith("Level " + (before + 1) + " / ", TextOf(button.transform, "Upgrade_LevelText"));
        }

        // The next start reads the levels back, and the run's car values follow them.
        EngineHost.Reset(DataPath);
        StartGame();
        cBasePlayerFactory factory = CarFactoryGraph.GetFactoryByID(carID);
        // The car is kept inactive and serves only as the object that LoadNormalCarData fills with
        // the upgraded values.
        GameObject car = new GameObject("Jeep");
        car.SetActive(false);
        cBasePlayer player = car.AddComponent<cJeep>();
        factory.LoadNormalCarData(player);
        // One upgrade from level 1 leaves the motor speed at level 2 after the reload.
        Assert.Equal(2, factory.CarData.CurrentMotorSpeed_Level);
        // The upgraded levels lift the run's pure speed and torque above the car's base values.
        Assert.True(player.Pure_MaxMotorSpeed > factory.CarData.BaseMotorSpeed);
        Assert.True(player.Pure_MaxMotorTorque > factory.CarData.BaseMotorTorque);
    }

    [Fact]
    public void UpgradeAtAPriceEqualToTheGoldIsBoughtBelowItTheBoxTellsTheNeedAtTheTopNothing()
    {
        StartGame();
        LoadScene("CarUpgradeScene");
        GameGraph.PlayerFactory = CarFactoryGraph.CarFactories[0];
        cCarEntity car = GameGraph.PlayerFactory.CarData;
        UpgradeMotorButton button = Add<UpgradeMotorButton>("UpgradeMotor");
        EngineHost.RunFrame();
        // Uses the same price rule as the loop above, which gives 4000 at level 1.
        int price = (car.CurrentMotorSpeed_Level + 1) * (car.CurrentMotorSpeed_Level + 1) * 1000;

        // With one gold short, the box names the upgrade and the missing 1 gold, and the level
        // stays at 1.
        SaveGold(price - 1);
        button.OnClick();
        Assert.Equal("Upgrade Speed Motor", TextOf(Box(), "Panel/Text"));
        Assert.EndsWith("\nNeed Money :1", TextOf(Box(), "Text"));
        Assert.Equal(1, cCarEntity.GetEntityByID(car.ID).CurrentMotorSpeed_Level);

        // Gold exactly equal to the price is enough, and 0 is left after the purchase.
        SaveGold(price);
        button.OnClick();
        PressYes();
        Assert.Equal(0L, cGoldEntity.GetGoldEntity().Gold);
        Assert.Equal(2, cCarEntity.GetEntityByID(car.ID).CurrentMotorSpeed_Level);

        // At the maximum level RefreshLanguage clears the price label, and a click adds no box to
        // the canvas and spends nothing.
        car.CurrentMotorSpeed_Level = car.MaxMotorSpeed_Level;
        car.Save();
        button.RefreshLanguage();
        SaveGold(10000000);
        int children = Canvas.transform.childCount;
        button.OnClick();
        Assert.Equal(children, Canvas.transform.childCount);
        Assert.Equal("", TextOf(button.transform, "Upgrade_PriceText"));
        Assert.Equal(10000000L, cGoldEntity.GetGoldEntity().Gold);
    }

    [Fact]
    public void StatisticsScreenShowsOneRowAStatisticWithItsSavedValue()
    {
        // Saved before StartGame, so the start loads these values as the lifetime statistics.
        cStatisticEntity saved = cStatisticEntity.GetStatisticEntity();
        saved.ScoreMeter = 1234;
        saved.UsedKeyCount = 7;
        saved.Save();
        StartGame();
        LoadScene("CarUpgradePage2Scene");
        CarUpgradePage2_StatisticsScreen screen = Add<CarUpgradePage2_StatisticsScreen>("StatisticsScreen");
        screen.StatisticItemPrefab = Prefab("Prefabs/UI/StatisticItem");
        CarUpgradePage2_StatisticsButton button = Add<CarUpgradePage2_StatisticsButton>("StatisticsButton");
        EngineHost.RunFrame();
        // After its first frame the screen is hidden, and the button is what shows it.
        Assert.False(screen.gameObject.activeSelf);

        button.ShowStatistics();
        Transform rows = screen.transform.Find("StatisticsView/ScrollContain");
        Assert.True(screen.gameObject.activeSelf);
        // There are 25 rows, one per statistic; the first row shows the saved distance and the
        // last shows the used key count.
        Assert.Equal(25, rows.childCount);
        Assert.Equal("Total traveled distance", TextOf(rows.GetChild(0), "StatisticsName"));
        Assert.Equal("1234", TextOf(rows.GetChild(0), "StatisticsValue"));
        Assert.Equal("7", TextOf(rows.GetChild(24), "StatisticsValue"));

        screen.Exit();
        Assert.False(screen.gameObject.activeSelf);
    }

    [Fact]
    public void SaveNewStatisticsKeepsTheRunsBestFlipAndBestBackFlipApart()
    {
        StartGame();
        GameObject car = new GameObject("Jeep");
        car.SetActive(false);
        GameGraph.PlayerController = car.AddComponent<cJeep>();
        // The run values start clean and only the two flip maxima differ, so a swap between their
        // fields would show in the saved record.
        GameGraph.ResetStatistics();
        GameGraph.NoGhostDriverMaxFlipCountSameTime = 1;
        GameGraph.NoGhostDriverMaxBackFlipCountSameTime = 3;

        GameGraph.SaveNewStatistics();

        cStatisticEntity saved = cStatisticEntity.GetStatisticEntity();
        Assert.Equal(1, saved.NoGhostDriverMaxFlipCountSameTime);
        Assert.Equal(3, saved.NoGhostDriverMaxBackFlipCountSameTime);
    }

    [Fact]
    public void AwardsScreenShowsEachAwardAndTheLinesOfAMissionWithOneTargetUnmet()
    {
        // The 25000 saved meters are half of the first award's 50000 target, hence "%50" at level
        // 1.
        cStatisticEntity saved = cStatisticEntity.GetStatisticEntity();
        saved.ScoreMeter = 25000;
        saved.Save();
        // Missions 1 and 2 are marked done directly, which leaves the saved MeterMultiply at 1, as
        // asserted at the end.
        MissionsDoneInAnEarlierGame(1, 2);
        StartGame();
        LoadScene("CarUpgradePage2Scene");
        GameGraph.ResetStatistics();
        // Mission 3 has two targets: this air count meets the first, while no flip leaves the
        // second at "Remaining : 1", so the mission stays unfinished.
        GameGraph.TotalAirTimeCount = 5;
        CarUpgrade_AwardScreen screen;
        MissionsButton button = AwardScreen(out screen);

        button.OnClick();

        Transform awards = screen.transform.Find("AwardsView/ScrollContain");
        Assert.Equal(7, awards.childCount);
        Transform first = awards.GetChild(0);
        Assert.Equal("Lord Of Climb", TextOf(first, "AwardName"));
        Assert.Equal("Level 1", TextOf(first, "AwardValue"));
        Assert.Equal("+1", TextOf(first, "AwardCount"));
        Assert.Equal("%50", TextOf(first, "ProgressText"));
        Assert.Equal(new[] { "You must be on air count of 5\nComplate", "You must do 1 flip in single game\nRemaining : 1" }, MissionLines(screen));
        // The label shows the multiplier of the mission on display, 2.5 for mission 3, before that
        // mission is won.
        Assert.Equal("2.5 X", TextOf(screen.transform, "XText"));
        Assert.False(cMissionsEntity.GetEntityByID(3).MissionComplete);
        Assert.Equal(1D, cSettingEntity.GetEntityByID(1).MeterMultiply);
    }

    [Fact]
    public void MissionMetByTheLastRunIsCompletedShownWithItsMultiplierAndTheNextFollows()
    {
        StartGame();
        LoadScene("CarUpgradePage2Scene");
        GameGraph.ResetStatistics();
        // A run of 300 meters meets mission 1, so the first click completes it, saves
        // MeterMultiply 1.5 and keeps the mission on screen.
        GameGraph.ScoreMeter = 300;
        CarUpgrade_AwardScreen screen;
        MissionsButton button = AwardScreen(out screen);

        button.OnClick();
        Assert.Equal(new[] { "You must travele 300 meter in single game\nComplate" }, MissionLines(screen));
        Assert.Equal("1.5 X", TextOf(screen.transform, "XText"));
        Assert.True(cMissionsEntity.GetEntityByID(1).MissionComplete);
        Assert.Equal(1.5, cSettingEntity.GetEntityByID(1).MeterMultiply);

        // The second click, with a frame to rebuild the rows, moves on to mission 2 and its 2 X.
        button.OnClick();
        EngineHost.RunFrame();
        Assert.Equal(new[] { "You must collect 500 gold in single game\nRemaining : 500" }, MissionLines(screen));
        Assert.Equal("2 X", TextOf(screen.transform, "XText"));
    }

    [Fact]
    public void LastMissionCompletedStaysShownUntilTheNextStartThenAllMissionsComplete()
    {
        // Missions 1 to 4 are done earlier, so mission 5 is current, and these run values meet
        // both of its targets.
        MissionsDoneInAnEarlierGame(1, 2, 3, 4);
        StartGame();
        LoadScene("CarUpgradePage2Scene");
        GameGraph.ResetStatistics();
        GameGraph.MaxAirMeter = 30;
        GameGraph.InGhostDriverTotalFlip = 1;
        CarUpgrade_AwardScreen screen;
        MissionsButton button = AwardScreen(out screen);

        button.OnClick();
        Assert.Equal(2, MissionLines(screen).Length);
        Assert.All(MissionLines(screen), line => Assert.EndsWith("\nComplate", line));
        Assert.Equal("3.5 X", TextOf(screen.transform, "XText"));
        Assert.True(cMissionsEntity.GetEntityByID(5).MissionComplete);
        Assert.Equal(3.5, cSettingEntity.GetEntityByID(1).MeterMultiply);

        // Reopening the screen in the same game still shows the completed last mission.
        button.OnClick();
        EngineHost.RunFrame();
        Assert.Equal("3.5 X", TextOf(screen.transform, "XText"));

        // Initialize, as at a new start, finds every mission done, so a single line says so while
        // the multiplier stays at 3.5.
        MissionManager.Initialize();
        button.OnClick();
        EngineHost.RunFrame();
        Assert.Equal(new[] { "All Missions Complate" }, MissionLines(screen));
        Assert.Equal("3.5 X", TextOf(screen.transform, "XText"));
    }

    [Fact]
    public void SkillsAreBoughtOnceWithAGiftOrWithGoldAndTheRocketByAFinishedVideo()
    {
        StartGame();
        // With no fuel gift left, the fuel skill must be paid in gold; rocket level 3 is the
        // starting point for the video purchase.
        GameGraph.Setting.ReplacementFuelGift = 0;
        GameGraph.Setting.RocketLevel = 3;
        GameGraph.Setting.Save();
        LoadScene("BuyCarSkillScene");
        SaveGold(5000);
        BuyFreeGhostDriverButton ghost = Add<BuyFreeGhostDriverButton>("FreeGhostDriver");
        BuyReplacementFuelButton fuel = Add<BuyReplacementFuelButton>("ReplacementFuel");
        fuel.PriceGold = 3000;
        BuyThornyWheelButton thorny = Add<BuyThornyWheelButton>("ThornyWheel");
        BuyRoketButton rocket = Add<BuyRoketButton>("Rocket");
        EngineHost.RunFrame();

        // Two clicks leave the ghost driver gift at 4, and its label shows the same value.
        ghost.OnClick();
        ghost.OnClick();
        Assert.Equal(4, cSettingEntity.GetEntityByID(1).GhostDriverGift);
        Assert.Equal("Gift : 4", TextOf(ghost.transform, "GiftText"));

        // The first purchase spends 3000 of the 5000 gold after Yes; the second click opens no
        // box, and 2000 remains.
        fuel.OnClick();
        PressYes();
        fuel.OnClick();
        Assert.Null(Box());
        Assert.Equal(2000L, cGoldEntity.GetGoldEntity().Gold);

        // The thorny wheel is taken from its gift, and all three purchases are kept both in the
        // saved record and in GameGraph.
        thorny.OnClick();
        Assert.Equal(4, cSettingEntity.GetEntityByID(1).ThornyWheelGift);
        cSkillUsedEntity skills = cSkillUsedEntity.GetSkillUsedEntity();
        Assert.True(skills.IsBought_FreeGhostDriver && skills.IsBought_ReplacementFuel && skills.IsBought_ThornyWheel);
        Assert.True(GameGraph.IsBought_FreeGhostDriver && GameGraph.IsBought_ReplacementFuel && GameGraph.IsBought_ThornyWheel);

        // Without a ready advertisement the click buys nothing; once a video finishes, the rocket
        // is bought and saved, and its level rises from 3 to 4.
        rocket.OnClick();
        Assert.False(GameGraph.IsBought_Rocket);
        Advertisement.Initialize("test", true);
        Advertisement.SetReady(ShowResult.Finished);
        rocket.OnClick();
        Assert.True(GameGraph.IsBought_Rocket);
        Assert.True(cSkillUsedEntity.GetSkillUsedEntity().IsBought_Rocket);
        Assert.Equal(4, cSettingEntity.GetEntityByID(1).RocketLevel);
        Assert.Equal("Level 4 / 200", TextOf(rocket.transform, "LevelText"));
    }

    [Fact]
    public void PageButtonsLoadTheirScenes()
    {
        // The back and next buttons chain the pages: ground selector, upgrade page, page 2, skill
        // page, then the loading scene.
        StartGame();
        LoadScene("CarUpgradeScene");
        Add<CarUpgrade_BackButton>("Back").Back();
        Assert.Equal("GroundSelectorScene", Application.loadedLevelName);
        Add<CarUpgrade_NextButton>("Next").Next();
        Assert.Equal("CarUpgradePage2Scene", Application.loadedLevelName);
        Add<CarUpgradePage2_BackButton>("Back").Back();
        Assert.Equal("CarUpgradeScene", Application.loadedLevelName);
        Add<CarUpgradePage2_NextButton>("Next").Next();
        Assert.Equal("BuyCarSkillScene", Application.loadedLevelName);
        Add<BuyCarSkill_BackButton>("Back").Back();
        Assert.Equal("CarUpgradePage2Scene", Application.loadedLevelName);
        Add<BuyCarSkill_NextButton>("Start").Next();
        Assert.Equal("LoadingScene", Application.loadedLevelName);
    }

    [Fact]
    public void AwardReachedExactlyAtItsTargetIsPaidWithAMessageOutsideTheKeyLabelsScene()
    {
        // The 49000 saved meters plus 1000 in this run reach the 50000 target exactly. This pays
        // one key (10 to 11), raises the award to level 2 and sets the next target to 100000.
        cStatisticEntity saved = cStatisticEntity.GetStatisticEntity();
        saved.ScoreMeter = 49000;
        saved.Save();
        StartGame();
        LoadScene("CarSelectorScene");
        // The key label belongs to the car selector scene, which is left before the award is paid
        // in the game scene.
        Add<KeyTextInEnterance>("KeyText");
        LoadScene("GameScene");
        GameGraph.ResetStatistics();
        GameGraph.ScoreMeter = 1000;
        new GameObject("AwardManager").AddComponent<AwardManager>();

        // Waits up to 400 frames for the award message to appear.
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<GameMessage>() != null, 400));
        Transform message = Object.FindObjectOfType<GameMessage>().transform;
        Assert.Equal("+1", TextOf(message, "CountText"));
        Assert.Equal("Lord Of Climb\nLevel 2", TextOf(message, "Text"));
        Assert.Equal(11, GameGraph.Setting.KeyCount);
        cAwardsEntity award = cAwardsEntity.GetEntityByID(1);
        Assert.Equal(2L, award.AwardLevel);
        Assert.Equal(100000L, award.TargetValue);
    }

    [Fact]
    public void AnAwardsGiftIsSavedWithItsLevelAndReadBackOnTheNextStart()
    {
        // There are no run meters here, so the saved 50000 alone reaches the target.
        cStatisticEntity saved = cStatisticEntity.GetStatisticEntity();
        saved.ScoreMeter = 50000;
        saved.Save();
        StartGame();
        LoadScene("GameScene");
        GameGraph.ResetStatistics();
        new GameObject("AwardManager").AddComponent<AwardManager>();
        Assert.True(EngineHost.RunUntil(() => Object.FindObjectOfType<GameMessage>() != null, 400));

        // After the reload, level 2 and the eleventh key are read back from the saved records.
        EngineHost.Reset(DataPath);
        StartGame();
        Assert.Equal(2L, cAwardsEntity.GetEntityByID(1).AwardLevel);
        Assert.Equal(11, GameGraph.Setting.KeyCount);
    }

    [Fact]
    public void AwardsAreCheckedOnceEveryFiveSecondsSoTheRunIsNotCountedTwiceAtDeath()
    {
        // The award sits at level 2 with its 100000 target, 500 meters away, and the key count is
        // 0, so any payment would show.
        StartGame();
        GameGraph.Statistics.ScoreMeter = 99500;
        GameGraph.Statistics.Save();
        cAwardsEntity award = AwardManager.AwardList[0].AwardsEntity;
        award.AwardLevel = 2;
        award.TargetValue = 100000;
        award.Save();
        GameGraph.Setting.KeyCount = 0;
        RunScene.Open(true);
        new GameObject("AwardManager").AddComponent<AwardManager>();
        EngineHost.RunFrames(2);
        // Moves the car along and runs 360 frames of driving before the crash.
        RunScene.MoveTo(5200);
        RunScene.RunFrames(360, true, true);

        // The head touching the ground mesh ends the run, and the wait is for the screenshot flag
        // that follows.
        EngineHost.Send(RunScene.Car.Find("Human/Head").gameObject, "OnCollisionEnter2D", new Collision2D(Object.FindObjectOfType<cFreeMeshController>().gameObject));
        Assert.True(EngineHost.RunUntil(() => GameGraph.ScreenShotTaken, 400));
        // The run's 310 meters are added once, taking 99500 to 99810; counting them twice would
        // give 100120 and cross the target, so the level and keys must stay unchanged.
        Assert.Equal(99810, cStatisticEntity.GetStatisticEntity().ScoreMeter);
        Assert.Equal(2L, cAwardsEntity.GetEntityByID(1).AwardLevel);
        Assert.Equal(0, GameGraph.Setting.KeyCount);
    }
}
