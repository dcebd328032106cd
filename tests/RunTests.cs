/*
 * Drives the game's run scene through an engine host that steps frames on demand. It checks
 * physics, ground generation, pickups, pedals and gears, flips, fuel, fire mode, death prompts and
 * the end-of-run results against the car and ground levels the menus leave saved. Each test builds
 * its run through StartRun, which starts the game, lets an optional callback change saved levels
 * or settings, then opens the run scene. State is read back through the static GameGraph and the
 * saved entities, and the car is placed with RunScene.MoveTo or turned with RunScene.Turn between
 * frame steps. Most tests end with NoErrors, which fails on any logged exception or error.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// StartGame and DataPath, used below, come from the TestWorld base.
/// </summary>
public class RunTests : TestWorld
{
    /// <summary>The game started, what the menus leave set, then the run scene opened with a Jeep on
    /// Land and its first frames run.</summary>
    static RunScene StartRun(bool _AutomaticGear = true, System.Action _Menus = null)
    {
        // The callback runs after the game has started and before Open, so the run is built from
        // whatever the callback changed; the level tests depend on this order.
        StartGame();
        if (_Menus != null) _Menus();
        RunScene run = RunScene.Open(_AutomaticGear);
        // Two frames let the scene's start-up run before any test reads its state.
        EngineHost.RunFrames(2);
        return run;
    }

    static void NoErrors()
    {
        // Fails the test if any engine log line begins with "Exception" or "Error"; lines that
        // only contain those words further in still pass.
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception") || l.StartsWith("Error"));
    }

    [Fact]
    public void RunStartsWithGravityGroundCarFromItsLevelsFullTankAndHud()
    {
        RunScene run = StartRun(true, () => {
            cCarEntity jeep = CarFactoryGraph.GetFactoryByID(CarIDs.Jeep).CarData;
            jeep.CurrentMotorSpeed_Level = 11;
            jeep.CurrentFuelTankSecond_Level = 3;
            jeep.Save();
            GameGraph.Gold.Gold = 12345;
        });
        EngineHost.RunFrames(8);

        // The run replaces Unity's default gravity of -9.81 with -13 on y.
        Assert.Equal(new Vector2(0, -13), Physics2D.gravity);
        // Six segments of 1000 units from x 0, each joint 0.01 short.
        Assert.Equal(5999.94f, GameGraph.GroundCreaterManager.LastCoordinate.x, 2);
        // x 2100 is the car's start; the meter tests measure distance from it at 10 units per
        // metre.
        Assert.Equal(new Vector3(2100, 10050, 10), RunScene.Body.transform.position);
        // Speed level 11 of 20 between 1500 and 3000: 1500 + 1500 / 19 * 10.
        Assert.Equal(2289f, GameGraph.PlayerController.Pure_MaxMotorSpeed);
        // The rear wheel gets the full 65000 torque here; the four-wheel and fire-mode tests scale
        // from this value.
        Assert.Equal(65000f, GameGraph.PlayerController.SecondWheel.motor.maxMotorTorque);
        // Tank level 3: 40 + (90 - 40) / 19 * 2 seconds.
        Assert.Equal(45.26f, GameGraph.SingleInstance.CurrentCarFuelTime, 2);
        // Progress is on a percentage scale, so a fresh tank reads above 99.
        Assert.True(run.FuelBar.Progress > 99);
        // With no multiplier set in the menus it shows as 1, and the gold is printed with a
        // thousands separator.
        Assert.Equal("1 X", run.Hud("ScorePanel/MultiplyText").text);
        Assert.Equal("12,345", run.Hud("GoldPanel/Text").text);
        Assert.Equal("0m", run.Hud("ScorePanel/CurrentScore").text);
        // The gear indicator stays hidden with automatic gears; the manual-gear test expects it
        // shown.
        Assert.False(run.Canvas.transform.Find("IndicatorPanel/GearText").gameObject.activeSelf);
        Assert.False(run.EndPanel.activeSelf);
        NoErrors();
    }

    [Fact]
    public void TheTanksTopLevelGivesTheCarsMaximumFuelTime()
    {
        StartRun(true, () => {
            cCarEntity jeep = CarFactoryGraph.GetFactoryByID(CarIDs.Jeep).CarData;
            jeep.CurrentFuelTankSecond_Level = jeep.MaxFuelTankSecond_Level;
            jeep.Save();
        });
        // The top level sits at the end of the 40 to 90 second range, so the result is exactly the
        // 90 s maximum.
        Assert.Equal(90f, GameGraph.SingleInstance.CurrentCarFuelTime);
    }

    [Fact]
    public void GroundGrowsAheadOfTheCarWithCoinsFuelAndMagnets()
    {
        RunScene run = StartRun();
        // The start: coins on the two stretched segments before the bridge, a can on the second.
        Assert.Single(RunScene.Active<cFuelPickedUp>());
        // The start's coins are only bounded from below, so the layout may place any number above
        // ten.
        int startCoins = RunScene.Active<cGoldPickedUp>().Count;
        Assert.True(startCoins > 10);
        Assert.Empty(RunScene.Active<cMagnetPickedUp>());

        // Three segments short of the end of the track, one more is laid; six times.
        float end = GameGraph.GroundCreaterManager.LastCoordinate.x;
        for (int i = 1; i <= 6; i++) {
            RunScene.MoveTo(end - 2500);
            // RunUntil returns false if the condition never holds within 200 frames, so the assert
            // fails instead of the loop running on.
            Assert.True(EngineHost.RunUntil(() => GameGraph.GroundCreaterManager.LastCoordinate.x > end + 1, 200));
            // Each new segment adds 999.99, which is 1000 units less the 0.01 joint; for example
            // 5999.94 becomes 6999.93.
            Assert.Equal(end + 999.99f, GameGraph.GroundCreaterManager.LastCoordinate.x, 2);
            end = GameGraph.GroundCreaterManager.LastCoordinate.x;
        }
        EngineHost.RunFrames(30);
        // With the car left where it is, thirty more frames lay nothing, so ground is added only
        // as the car nears the end.
        Assert.Equal(end, GameGraph.GroundCreaterManager.LastCoordinate.x);

        // A can on every third segment counted, a magnet on the tenth, coins on the stretched ones.
        Assert.Equal(3, RunScene.Active<cFuelPickedUp>().Count);
        // One of the three cans lies past x 6000, on ground laid during this test.
        Assert.Contains(RunScene.Active<cFuelPickedUp>(), f => f.transform.position.x > 6000);
        cMagnetPickedUp magnet = Assert.Single(RunScene.Active<cMagnetPickedUp>());
        // The magnet lies within the final 1000 units, on the last segment laid.
        Assert.InRange(magnet.transform.position.x, end - 1000, end);
        Assert.Contains(RunScene.Active<cGoldPickedUp>(), g => g.transform.position.x > end - 1000);

        // A segment asked for without items gets no coins.
        GameGraph.GroundCreaterManager.CreateNewGround(0, false, false);
        Assert.True(EngineHost.RunUntil(() => GameGraph.GroundCreaterManager.LastCoordinate.x > end + 1, 200));
        EngineHost.RunFrames(30);
        // No coin lies beyond the old end, so the segment requested directly carries none.
        Assert.DoesNotContain(RunScene.Active<cGoldPickedUp>(), g => g.transform.position.x > end);

        // A pool that may not grow, every magnet in use: no magnet.
        MagnetPooling.Manager.CanGrowUp = false;
        // Every pooled magnet is made active, so none is free to hand out.
        MagnetPooling.Manager.Magnet_PooledObjects.ForEach(m => m.SetActive(true));
        Assert.Null(MagnetPooling.Manager.CreateMagnet(Vector3.zero));
        NoErrors();
    }

    [Fact]
    public void GroundPiecesLaidAheadOfTheCarStayOnTheTrack()
    {
        StartRun();
        // Collects the x of every piece seen so far, so later rounds can check the older ones.
        List<float> laid = new List<float>();
        float end = GameGraph.GroundCreaterManager.LastCoordinate.x;
        for (int i = 1; i <= 12; i++) {
            RunScene.MoveTo(end - 2500);
            Assert.True(EngineHost.RunUntil(() => GameGraph.GroundCreaterManager.LastCoordinate.x > end + 1, 200));
            end = GameGraph.GroundCreaterManager.LastCoordinate.x;
            // A few extra frames pass before the positions are read.
            EngineHost.RunFrames(5);

            // Each piece laid ahead of the car is still where it was laid.
            List<float> pieces = RunScene.Active<cFreeMeshController>().Select(m => m.transform.position.x).ToList();
            // Only pieces within 3500 units of the end must remain, which covers those near or
            // ahead of the car at end - 2500; older ones may be gone.
            Assert.All(laid.Where(x => x > end - 3500), x => Assert.Contains(x, pieces));
            laid.AddRange(pieces);
        }
        NoErrors();
    }

    static PointerEventData Swipe(float _FromY, float _ToY)
    {
        // Press and release share x 100, so only the vertical distance differs; ToY above FromY
        // makes an upward swipe.
        return new PointerEventData { pressPosition = new Vector2(100, _FromY), position = new Vector2(100, _ToY) };
    }

    [Fact]
    public void PedalsSetTheWheelMotorsAndASwipeShiftsTheManualGear()
    {
        // false selects manual gears, which is why the gear indicator is shown.
        RunScene run = StartRun(false);
        cBasePlayer car = GameGraph.PlayerController;
        Text gear = run.Hud("IndicatorPanel/GearText");
        Assert.True(gear.gameObject.activeSelf);

        // A press with no movement is plain gas; the gear starts at 1 and the rear motor gets a
        // negative speed, the opposite sign to the reverse checked below.
        run.Gas.OnPointerDown(Swipe(100, 100));
        EngineHost.RunFrame();
        Assert.Equal("1", gear.text);
        Assert.True(car.SecondWheel.useMotor);
        Assert.True(car.SecondWheel.motor.motorSpeed < 0);
        // A swipe up on release shifts up; a sideways one does nothing; a swipe down shifts down.
        run.Gas.OnPointerUp(Swipe(100, 200));
        EngineHost.RunFrame();
        Assert.Equal("2", gear.text);
        // Releasing the gas turns both motors off and plays the gear sound.
        Assert.False(car.SecondWheel.useMotor || car.FirstWheel.useMotor);
        Assert.True(GearSoundController.Instance.GetComponent<AudioSource>().isPlaying);
        run.Gas.OnPointerDown(Swipe(100, 100));
        run.Gas.OnPointerUp(new PointerEventData { pressPosition = new Vector2(100, 100), position = new Vector2(300, 100) });
        Assert.Equal("2", gear.text);
        // No frame runs between these presses, so the gear change happens inside OnPointerUp
        // itself.
        run.Gas.OnPointerDown(Swipe(200, 200));
        run.Gas.OnPointerUp(Swipe(200, 100));
        Assert.Equal("1", gear.text);

        // The brake at a standstill is reverse; the rear motor follows its own wheel, not the
        // front one that already spins backward.
        car.FirstWheel_Rigidbody2D.angularVelocity = 1000;
        run.Brake.OnPointerDown(new PointerEventData());
        EngineHost.RunFrame();
        Assert.Equal("R", gear.text);
        Assert.True(car.SecondWheel.useMotor);
        // Reverse gives a positive motor speed, the opposite sign to the gas.
        Assert.True(car.SecondWheel.motor.motorSpeed > 0);
        run.Brake.OnPointerUp(new PointerEventData());
        EngineHost.RunFrame();
        // Releasing the brake switches the rear motor off again.
        Assert.False(car.SecondWheel.useMotor);
        NoErrors();
    }

    [Fact]
    public void TheFrontWheelKeepsItsFourWheelShareOfTheTorqueUnderThePedals()
    {
        RunScene run = StartRun(true, () => {
            cCarEntity jeep = CarFactoryGraph.GetFactoryByID(CarIDs.Jeep).CarData;
            jeep.CurrentFourMaticFrictionRatio_Level = 11;
            jeep.Save();
        });
        cBasePlayer car = GameGraph.PlayerController;
        run.Gas.OnPointerDown(new PointerEventData());
        EngineHost.RunFrame();
        Assert.True(car.FirstWheel.useMotor);
        // Four-wheel level 11 of 20 between 0 and 1: the front wheel has 10 / 19 of the torque.
        Assert.Equal(65000f * 10 / 19, car.FirstWheel.motor.maxMotorTorque, 0);
        // The rear wheel keeps the full torque; only the front wheel gets the ratio.
        Assert.Equal(65000f, car.SecondWheel.motor.maxMotorTorque);
        NoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BrakeReverseReleasesTheRearMotorByTheRearWheelsOwnSpin(bool _AutomaticGear)
    {
        // Runs once with automatic and once with manual gears, and both must behave the same.
        RunScene run = StartRun(_AutomaticGear);
        cBasePlayer car = GameGraph.PlayerController;
        // In either gear mode, below speed 5 the brake drives the rear wheel backward, unless that
        // wheel already spins backward faster than asked.
        car.FirstWheel_Rigidbody2D.angularVelocity = 1000;
        run.Brake.OnPointerDown(new PointerEventData());
        // No frame is run, so the motor state is set inside OnPointerDown.
        Assert.True(car.SecondWheel.useMotor);
        Assert.True(car.SecondWheel.motor.motorSpeed > 0);

        car.FirstWheel_Rigidbody2D.angularVelocity = 0;
        // Now only the rear wheel spins, at 1000, and the second press leaves the rear motor off,
        // so the check follows the rear wheel's spin.
        car.SecondWheel_Rigidbody2D.angularVelocity = 1000;
        run.Brake.OnPointerDown(new PointerEventData());
        Assert.False(car.SecondWheel.useMotor);
        NoErrors();
    }

    [Fact]
    public void MetersFromTheCarsXRaiseTheBestsAndShowNewRecordOnce()
    {
        RunScene run = StartRun(true, () => {
            // The multiplier and the Land best of 50 m are set before the run opens, so the run
            // starts from them.
            GameGraph.Setting.MeterMultiply = 1.5;
            GroundFactoryGraph.GetFactoryByID(GroundIDs.Land).GroundData.BestMeter = 50;
        });
        Assert.Equal("1.5 X", run.Hud("ScorePanel/MultiplyText").text);

        // 600 units past the start are 60 m, times 1.5.
        RunScene.MoveTo(2700);
        EngineHost.RunFrames(10);
        Assert.Equal(90, GameGraph.ScoreMeter);
        // Beating the earlier best of 50 raises both the car-and-ground best and the ground best,
        // and the three score texts match them.
        Assert.Equal(90, GameGraph.CarGroundMaxScore.BestMeter);
        Assert.Equal(90, GameGraph.GroundFactory.GroundData.BestMeter);
        Assert.Equal("90m", run.Hud("ScorePanel/CurrentScore").text);
        Assert.Equal("/ 90m", run.Hud("ScorePanel/CarBestScore").text);
        Assert.Equal(" : 90m )", run.Hud("ScorePanel/BestScorePanel/BestScore").text);
        // Exactly one New Record message exists after the first record.
        GameMessage message = Assert.Single(Object.FindObjectsOfType<GameMessage>());
        Assert.Equal("New Record", message.transform.Find("Text").GetComponent<Text>().text);

        // Gone after two seconds; a further record in the same run shows none; driving back
        // keeps the best.
        EngineHost.RunFrames(130);
        // 3100 is 1000 units past the start, so 100 m × 1.5 = 150: another record, but no second
        // message.
        RunScene.MoveTo(3100);
        EngineHost.RunFrames(10);
        Assert.Equal(150, GameGraph.GroundFactory.GroundData.BestMeter);
        Assert.Empty(Object.FindObjectsOfType<GameMessage>());
        // 2500 is 400 units past the start, so 40 m × 1.5 = 60 is shown, while ScoreMeter keeps
        // the run's best of 150.
        RunScene.MoveTo(2500);
        EngineHost.RunFrames(10);
        Assert.Equal("60m", run.Hud("ScorePanel/CurrentScore").text);
        Assert.Equal(150, GameGraph.ScoreMeter);
        NoErrors();
    }

    /// <summary>The car turned through the given angles in the air, held a quarter of a second at each.</summary>
    static void TurnInAir(params float[] _Angles)
    {
        // The frames after each angle let the flip tracking see that pose before the next one.
        foreach (float z in _Angles) {
            RunScene.Turn(z);
            EngineHost.RunFrames(15);
        }
    }

    [Fact]
    public void FlipsCountedApartInAndOutOfFireModeAndAirTimePaysGold()
    {
        RunScene run = StartRun();
        // Gold before the jumps, to check at the end that exactly the air-time gold was added.
        long gold = GameGraph.Gold.Gold;
        Text flipText = Object.FindObjectOfType<FlipTextControllerScript>().GetComponent<Text>();
        Text airText = Object.FindObjectOfType<AirTimeTextControllerScript>().GetComponent<Text>();
        RunScene.RunFrames(30, true, true);

        // A flip forward in the air, then down on the ground again.
        TurnInAir(135, 225, 0);
        // The flip text appears while the car is still in the air, before the landing frames.
        Assert.Equal("Flip", flipText.text);
        Assert.StartsWith("Air Time\n+", airText.text);
        RunScene.RunFrames(60, true, true);
        Assert.Equal(1, GameGraph.MaxFlipSameTime);
        // The first jump's gold is kept to compare with the total outside fire mode.
        long firstJump = GameGraph.MaxAirPrice;
        Assert.True(firstJump >= 25);

        // A back flip in fire mode.
        RunScene.RunFrames(1000, true, true);
        Assert.True(GameGraph.PlayerController.IsGhostDriver);
        TurnInAir(225, 135, 0);
        Assert.Equal("Back Flip", flipText.text);
        RunScene.RunFrames(60, true, true);

        // The forward flip came outside fire mode and the back flip inside it, so each total is 1,
        // split 1 and 0 across the two modes.
        Assert.Equal(1, GameGraph.TotalFlipCount);
        Assert.Equal(1, GameGraph.NoGhostDriverTotalFlip);
        Assert.Equal(0, GameGraph.InGhostDriverTotalFlip);
        Assert.Equal(1, GameGraph.TotalBackFlipCount);
        Assert.Equal(0, GameGraph.NoGhostDriverTotalBackFlip);
        Assert.Equal(1, GameGraph.InGhostDriverTotalBackFlip);
        Assert.Equal(1, GameGraph.InGhostDriverMaxBackFlipCountSameTime);
        // Two jumps give two air times; the air gold is the sum of both modes and makes up all the
        // gold taken in the run.
        Assert.Equal(2, GameGraph.TotalAirTimeCount);
        Assert.Equal(firstJump, GameGraph.NoGhostDriverTotalAirPrice);
        Assert.True(GameGraph.InGhostDriverTotalAirPrice >= 25);
        Assert.Equal(GameGraph.TotalAirPrice, GameGraph.NoGhostDriverTotalAirPrice + GameGraph.InGhostDriverTotalAirPrice);
        Assert.Equal(GameGraph.TotalAirPrice, GameGraph.TakenGold);
        Assert.Equal(gold + GameGraph.TakenGold, GameGraph.Gold.Gold);
        NoErrors();
    }

    [Fact]
    public void AFlipCountsOnlyOnceTheCarIsBackInTheUprightHalf()
    {
        StartRun();
        RunScene.RunFrames(30, true, true);
        // Forward up to 270, one degree short of the upright half, and back down the same way.
        TurnInAir(135, 225, 270, 135, 0);
        // Turning back down from 270 without reaching the upright half counts nothing.
        Assert.Equal(0, GameGraph.TotalFlipCount);
        TurnInAir(135, 225, 271);
        Assert.Equal(1, GameGraph.TotalFlipCount);
        // Backward down to 91 and back; then down to 90.
        TurnInAir(0, 225, 135, 91, 225, 0);
        Assert.Equal(0, GameGraph.TotalBackFlipCount);
        TurnInAir(225, 135, 90);
        // 90 counts the back flip where 91 did not, so the boundaries are 271 forward and 90
        // backward.
        Assert.Equal(1, GameGraph.TotalBackFlipCount);
        // The forward count is still 1, because the backward turns added no forward flip.
        Assert.Equal(1, GameGraph.TotalFlipCount);
        NoErrors();
    }

    [Fact]
    public void CoinsAddGoldCansRefillAndTheBarShowsTheFuelAndTheNextCan()
    {
        RunScene run = StartRun();
        Collider2D car = RunScene.Body.GetComponent<BoxCollider2D>();
        long gold = GameGraph.Gold.Gold;
        // The first active coin; its Gold field is the amount one pickup adds.
        cGoldPickedUp coin = RunScene.Active<cGoldPickedUp>()[0];
        EngineHost.Send(coin.gameObject, "OnTriggerEnter2D", car);
        // The second trigger adds no gold, so a coin pays only once.
        EngineHost.Send(coin.gameObject, "OnTriggerEnter2D", car);
        Assert.Equal(gold + coin.Gold, GameGraph.Gold.Gold);
        Assert.Equal(UIUtils.GoldToString(gold + coin.Gold), run.Hud("GoldPanel/Text").text);
        // The coin deactivates some frames after the pickup, not at once.
        Assert.True(EngineHost.RunUntil(() => !coin.gameObject.activeSelf, 200));

        // A quarter of the 40 s tank gone after 10 s; the can 265 m ahead is too far to show.
        EngineHost.RunUntil(() => Time.time - GameGraph.SingleInstance.ReloadedFuelTime >= 10, 1000);
        Assert.InRange(run.FuelBar.Progress, 74f, 75.5f);
        // A bar width of 223 to 227 follows the 75 fill.
        Assert.InRange(((RectTransform)run.FuelBar.transform.Find("Bar")).sizeDelta.x, 223, 227);
        Text meters = run.FuelBar.transform.Find("FuelMeterText").GetComponent<Text>();
        Assert.False(meters.gameObject.activeSelf);
        // The can lies near x 4750: 265 m ahead of 2100 is 2650 units, and 85 m from 3900 is 850
        // units.
        RunScene.MoveTo(3900);
        EngineHost.RunFrames(10);
        Assert.Equal("85m", meters.text);
        Assert.True(meters.gameObject.activeSelf);

        // Only one can is active here, the one on the start's second segment.
        cFuelPickedUp can = Assert.Single(RunScene.Active<cFuelPickedUp>());
        EngineHost.Send(can.gameObject, "OnTriggerEnter2D", car);
        EngineHost.RunFrames(10);
        // Within ten frames of the trigger the can has refilled the tank to over 99 and started
        // its sound.
        Assert.True(run.FuelBar.Progress > 99);
        Assert.True(FuelPickedUpSoundController.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.True(EngineHost.RunUntil(() => !can.gameObject.activeSelf, 200));
        EngineHost.RunFrames(10);
        // Once the can is gone, the meter text hides again.
        Assert.False(meters.gameObject.activeSelf);
        NoErrors();
    }

    /// <summary>Drives on the ground until the given seconds have passed since the tank was filled.</summary>
    static void DriveUntilFuelTime(float _Seconds)
    {
        while (Time.time - GameGraph.SingleInstance.ReloadedFuelTime < _Seconds) RunScene.RunFrames(1, true, true);
    }

    [Fact]
    public void AnEmptyTankLetsTheCarCoastFourSecondsBeforeTheRunEnds()
    {
        RunScene run = StartRun();
        DriveUntilFuelTime(41);
        // Past the 40 s tank the progress goes below 0 while the bar width stays at 0.
        Assert.True(run.FuelBar.Progress < 0);
        Assert.Equal(0, ((RectTransform)run.FuelBar.transform.Find("Bar")).sizeDelta.x);
        run.Gas.OnPointerDown(new PointerEventData());
        EngineHost.RunFrame();
        // With no fuel the gas no longer switches on the rear motor.
        Assert.False(GameGraph.PlayerController.SecondWheel.useMotor);
        run.Gas.OnPointerUp(new PointerEventData());

        // The run ends between 43.9 and 44.2 s, about four seconds after the tank ran out at 40,
        // and the out-of-fuel prompt appears only then.
        DriveUntilFuelTime(43.9f);
        Assert.False(GameGraph.OutOfFuel_Dead);
        Assert.False(run.UseKey.transform.Find("SubPanel").gameObject.activeSelf);
        DriveUntilFuelTime(44.2f);
        Assert.True(GameGraph.OutOfFuel_Dead);
        Assert.True(run.UseKey.transform.Find("SubPanel").gameObject.activeSelf);
        Assert.Equal("Out Of Fuel", run.UseKey.transform.Find("SubPanel/Panel/Text").GetComponent<Text>().text);
        NoErrors();
    }

    [Fact]
    public void TheFlameWatchTurnsTheCarToFireModeValuesInTheLastQuarterOfItsCycle()
    {
        RunScene run = StartRun();
        // The fire-mode music's scene loaded again: its second copy leaves the first in charge.
        GhostDriverMusicController music = GhostDriverMusicController.Instance;
        // A second object carrying the same component stands in for the music's scene loading
        // again.
        GameObject again = new GameObject("GhostDriverMusicController");
        again.AddComponent<AudioSource>();
        again.AddComponent<GhostDriverMusicController>();
        EngineHost.RunFrame();
        Assert.Same(music, GhostDriverMusicController.Instance);
        // A destroyed Unity object converts to false, so the second copy removed itself.
        Assert.False(again);
        cBasePlayer car = GameGraph.PlayerController;
        // Timing is measured from the watch's FlameTimer, not from the start of the run.
        float start = run.FlameWatch.FlameTimer;
        while (Time.time - start < 14.8f) RunScene.RunFrames(1, true, true);
        Assert.False(car.IsGhostDriver);
        // At 14.8 s, just short of 15, the car still has its plain speed.
        Assert.Equal(1500f, car.Pure_MaxMotorSpeed);

        // At three quarters of the 20 s cycle: the fire-mode ratios of the Jeep (speed 1.3, torque 1.5).
        Assert.True(EngineHost.RunUntil(() => car.IsGhostDriver, 30));
        // 1500 × 1.3 = 1950 and 65000 × 1.5 = 97500.
        Assert.Equal(1950f, car.Pure_MaxMotorSpeed, 2);
        Assert.Equal(97500f, car.SecondWheel.motor.maxMotorTorque);
        // The ghost image is nearly opaque in fire mode and fully clear after it.
        Assert.True(run.Ghost.GetComponent<Image>().color.a > 0.9f);
        Assert.True(GhostDriverMusicController.Instance.GetComponent<AudioSource>().isPlaying);

        // And back at the end of the cycle.
        while (Time.time - start < 19.8f) RunScene.RunFrames(1, true, true);
        Assert.True(car.IsGhostDriver);
        // Fire mode ends within 30 frames of 19.8 s, at the cycle's 20 s end, which restores speed
        // and torque.
        Assert.True(EngineHost.RunUntil(() => !car.IsGhostDriver, 30));
        Assert.Equal(1500f, car.Pure_MaxMotorSpeed);
        Assert.Equal(65000f, car.SecondWheel.motor.maxMotorTorque);
        Assert.Equal(0f, run.Ghost.GetComponent<Image>().color.a);
        NoErrors();
    }

    [Fact]
    public void RocketFiresWhilePressedStudsRaiseTheGripAndAMagnetPullsThingsNearTheCar()
    {
        RunScene run = StartRun(true, () => {
            // Bought on the skill page: the rocket by a video, the studded wheels with gold.
            GameGraph.IsBought_Rocket = true;
            GameGraph.IsBought_ThornyWheel = true;
        });
        cBasePlayer car = GameGraph.PlayerController;
        EllipsoidParticleEmitter flame = RunScene.Body.transform.Find("Rocket/fx_flame").GetComponent<EllipsoidParticleEmitter>();
        // The rocket object on the body is active because it was bought.
        Assert.True(flame.transform.parent.gameObject.activeSelf);

        run.Rocket.OnPointerDown(new PointerEventData());
        EngineHost.RunFrame();
        // Pressing sets a forward relative force of 100000 and moves the centre of mass to (-12,
        // -12); release restores both, the centre to GetCenterOffMass.
        Assert.Equal(new Vector2(100000, 0), car.BodyConstantForce2D.relativeForce);
        Assert.Equal(new Vector2(-12, -12), car.BodyRigidbody2D.centerOfMass);
        Assert.True(flame.emit);
        Assert.True(RocketSoundController.Instance.GetComponent<AudioSource>().isPlaying);
        run.Rocket.OnPointerUp(new PointerEventData());
        Assert.Equal(Vector2.zero, car.BodyConstantForce2D.relativeForce);
        Assert.Equal(car.GetCenterOffMass(), car.BodyRigidbody2D.centerOfMass);
        Assert.False(flame.emit);

        // Studs out: the wheels' grip gets the button's increment; in again: back.
        Transform studs = RunScene.Car.Find("SecondWheel/Studs");
        // The shared material is read once; the checks show that the button changes this same
        // material's friction.
        PhysicsMaterial2D grip = car.SecondWheel_CircleCollider2D.sharedMaterial;
        // Each press toggles the studs: first out to scale 1 with friction raised by 1, then back
        // to 0.5 with the plain wheel friction.
        run.Thorny.OnPointerDown(new PointerEventData());
        Assert.Equal(1f, studs.localScale.x);
        Assert.Equal(car.Pure_WheelFriction + 1, grip.friction);
        run.Thorny.OnPointerDown(new PointerEventData());
        Assert.Equal(0.5f, studs.localScale.x);
        Assert.Equal(car.Pure_WheelFriction, grip.friction);

        // A magnet on the track taken: coins and cans within 200 units come to the car.
        Vector3 at = RunScene.Body.transform.position;
        GameObject coin = RunScene.Active<cGoldPickedUp>()[0].gameObject;
        GameObject farCoin = RunScene.Active<cGoldPickedUp>()[1].gameObject;
        GameObject can = RunScene.Active<cFuelPickedUp>()[0].gameObject;
        // The near coin sits 150 units away and the far one 250, on either side of the 200 unit
        // reach; the can sits 150 above the car.
        coin.transform.position = at + new Vector3(150, 0, 490);
        farCoin.transform.position = at + new Vector3(250, 0, 490);
        can.transform.position = at + new Vector3(0, 150, 490);
        EngineHost.RunFrames(5);
        // Five frames before the magnet confirm that the coin stays put without one.
        Assert.Equal(at.x + 150, coin.transform.position.x, 1);
        GameObject magnet = MagnetPooling.Manager.CreateMagnet(at + new Vector3(20, 0, 490));
        EngineHost.Send(magnet, "OnTriggerEnter2D", RunScene.Body.GetComponent<BoxCollider2D>());
        // Taking the magnet deactivates it and sets HasMagnet.
        Assert.False(magnet.activeSelf);
        Assert.True(car.HasMagnet);
        EngineHost.RunFrames(60);
        Assert.InRange(coin.transform.position.x - at.x, 0, 20);
        Assert.InRange(can.transform.position.y - at.y, 0, 20);
        // The far coin, beyond 200 units, has not moved.
        Assert.Equal(at.x + 250, farCoin.transform.position.x, 1);
        NoErrors();
    }

    /// <summary>A stamp image as its asset holds it: clear but for a coloured 10 pixel corner.</summary>
    static void Stamp(string _Path, Color _Color)
    {
        // Rewrites the stamp texture in memory before the run, so the photo's corner has a known
        // colour.
        Texture2D stamp = (Texture2D)Resources.Load(_Path, typeof(Texture2D));
        Color[] pixels = stamp.GetPixels();
        // i % width is the column and i / width the row; for example, i = width × 3 + 4 is column
        // 4 of row 3, inside the corner. GetPixels starts at the bottom row, so the corner is
        // bottom-left.
        for (int i = 0; i < pixels.Length; i++) pixels[i] = i % stamp.width < 10 && i / stamp.width < 10 ? _Color : Color.clear;
        stamp.SetPixels(pixels);
    }

    static void HeadDown()
    {
        // Any active ground piece serves as the thing the head hits.
        GameObject ground = Object.FindObjectOfType<cFreeMeshController>().gameObject;
        // The head hitting the ground is what brings the driver down in these tests.
        EngineHost.Send(RunScene.Car.Find("Human/Head").gameObject, "OnCollisionEnter2D", new Collision2D(ground));
    }

    static void DriveUntil(System.Func<bool> _Condition)
    {
        // Runs at most 1000 frames, so a condition that never holds fails the assert instead of
        // hanging.
        for (int i = 0; i < 1000 && !_Condition(); i++) RunScene.RunFrames(1, true, true);
        Assert.True(_Condition());
    }

    [Fact]
    public void DeathAsksForAKeyYesContinuesNoEndsTheRunWithPhotoResultsAndRecords()
    {
        RunScene run = StartRun(true, () => {
            // The two stamps get different colours, so the photo's red corner shows which one the
            // run used.
            Stamp("Images/UI/Muhur_Share_en", new Color(1, 0, 0));
            Stamp("Images/UI/Muhur_Share_android", new Color(0, 0, 1));
        });
        long gold = GameGraph.Gold.Gold;
        Rigidbody2D head = RunScene.Car.Find("Human/Head").GetComponent<Rigidbody2D>();
        // 2600 is 500 units past the start, the 50 m the results report, with the default 1 X
        // multiplier.
        RunScene.MoveTo(2600);
        RunScene.RunFrames(300, true, true);

        HeadDown();
        Transform prompt = run.UseKey.transform.Find("SubPanel");
        Assert.True(prompt.gameObject.activeSelf);
        Assert.Equal("Driver Down", prompt.Find("Panel/Text").GetComponent<Text>().text);
        // The number in brackets is the key count before this use: 10 here, 9 the next time.
        Assert.Equal("Continue ? (10)", prompt.Find("Text").GetComponent<Text>().text);
        run.UseKey.Yes();
        Assert.False(prompt.gameObject.activeSelf);
        // Yes spends one key and counts it in the statistics.
        Assert.Equal(9, cSettingEntity.GetSettingEntity().KeyCount);
        Assert.Equal(1, cStatisticEntity.GetStatisticEntity().UsedKeyCount);
        Assert.False(GameGraph.NeckFliped_Dead || GameGraph.IsDead);
        Assert.True(GameGraph.PlayerController.ReLiveStarted);
        // Reviving sets the head mass to 0.4; No later sets it to 3 and frees the body from its
        // spring joint.
        Assert.Equal(0.4f, head.mass);
        RunScene.RunFrames(5, true, true);
        // The revival also refills the tank.
        Assert.True(run.FuelBar.Progress > 99);

        // Down again after the two seconds of revival; this time no.
        RunScene.RunFrames(130, true, true);
        HeadDown();
        Assert.Equal("Continue ? (9)", prompt.Find("Text").GetComponent<Text>().text);
        run.UseKey.No();
        Assert.Equal(3f, head.mass);
        Assert.False(RunScene.Car.Find("Human/HumanBody").GetComponent<SpringJoint2D>().enabled);
        DriveUntil(() => GameGraph.ScreenShotTaken);
        // Once the screenshot is taken, the game is paused with timeScale 0.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("50m", run.Hud("ForCamera/ScoreMeter").text);

        cStatisticEntity statistics = cStatisticEntity.GetStatisticEntity();
        Assert.Equal(50, statistics.ScoreMeter);
        Assert.Equal(1, statistics.NeckFliped_DeadCount);
        Assert.Equal(1, statistics.UsedKeyCount);
        // 2500 is the neck-flip payout shown in the results below, and it is all the gold taken in
        // this run.
        Assert.Equal(2500L, statistics.TakenGold);
        Assert.Equal(gold + 2500, cGoldEntity.GetGoldEntity().Gold);
        Assert.Equal(50, cCarGroundScoreEntity.GetByCarIDAndGroundID(CarIDs.Jeep.ID, GroundIDs.Land.ID).BestMeter);
        Assert.Equal(50, cGroundEntity.GetEntityByID(GroundIDs.Land.ID).BestMeter);

        // The photo: the screen drawn into the frame 50 pixels in, the stamp in the corner.
        byte[] jpeg = File.ReadAllBytes(Path.Combine(DataPath, "share.jpg"));
        // 0xFF 0xD8 and 0xFF 0xD9 are the JPEG start and end markers.
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, jpeg[0..2]);
        Assert.Equal(new byte[] { 0xFF, 0xD9 }, jpeg[^2..]);
        // The file must differ from the encoding of a plain 128 by 128 texture.
        Assert.NotEqual(new Texture2D(128, 128).EncodeToJPG(), jpeg);
        Texture2D photo = GameGraph.ScreenShotTexture;
        // (5,5) is the red stamp corner, (30,30) lies in the white border, and (100,100) lies
        // inside it on the screen image.
        Assert.Equal(new Color(1, 0, 0), photo.GetPixel(5, 5));
        Assert.Equal(Color.white, photo.GetPixel(30, 30));
        Assert.Equal(new Color(0, 0, 0), photo.GetPixel(100, 100));

        // The end panel, then the result lines one after another.
        string[] order = { "ViaDeadTextScript", "DistanceTextScript", "TakenGoldTextScript", "AirTimeTextScript",
            "BackFlipTextScript", "FlipTextScript", "NeckFlipedTextScript", "RestartText" };
        System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
        // Records each result line on the first frame its text becomes non-empty; comparing the
        // list with order proves the lines appear one after another.
        for (int i = 0; i < 300; i++) {
            EngineHost.RunFrame();
            foreach (string name in order)
                if (!shown.Contains(name) && GameObject.Find(name).GetComponent<Text>().text != "") shown.Add(name);
        }
        Assert.True(run.EndPanel.activeSelf);
        // The end panel shows the very texture the photo was taken into.
        Assert.Same(photo, run.EndPanel.transform.Find("EndImage").GetComponent<Image>().sprite.texture);
        Assert.Equal(order, shown);
        Assert.Equal("Driver Down", GameObject.Find("ViaDeadTextScript").GetComponent<Text>().text);
        Assert.Equal("Distance : 50m", GameObject.Find("DistanceTextScript").GetComponent<Text>().text);
        Assert.Equal("+2,500 Coins", GameObject.Find("TakenGoldTextScript").GetComponent<Text>().text);
        Assert.Equal("Neck Fliped : +2,500", GameObject.Find("NeckFlipedTextScript").GetComponent<Text>().text);
        Assert.Equal("Continue", run.Restart.GetComponent<Text>().text);
        NoErrors();
    }

    [Fact]
    public void WithNoKeyLeftDeathEndsTheRunWithoutAsking()
    {
        RunScene run = StartRun(true, () => {
            // One key is saved, so the first death can still be continued.
            GameGraph.Setting.KeyCount = 1;
            GameGraph.Setting.Save();
        });
        Transform prompt = run.UseKey.transform.Find("SubPanel");
        RunScene.RunFrames(30, true, true);
        HeadDown();
        run.UseKey.Yes();
        // Spending the last key leaves 0.
        Assert.Equal(0, cSettingEntity.GetSettingEntity().KeyCount);
        Assert.False(GameGraph.IsDead);

        RunScene.RunFrames(130, true, true);
        HeadDown();
        // With no keys left, the second death skips the prompt and ends the run at once.
        Assert.False(prompt.gameObject.activeSelf);
        Assert.True(GameGraph.IsDead);
        // A late press on the hidden prompt changes nothing.
        run.UseKey.Yes();
        Assert.True(GameGraph.IsDead);
        DriveUntil(() => GameGraph.ScreenShotTaken);
        // The late Yes spent no key and counted no use.
        Assert.Equal(0, cSettingEntity.GetSettingEntity().KeyCount);
        Assert.Equal(1, cStatisticEntity.GetStatisticEntity().UsedKeyCount);
        Assert.Equal(1, cStatisticEntity.GetStatisticEntity().NeckFliped_DeadCount);
        NoErrors();
    }

    [Fact]
    public void ContinueAfterTheResultsGoesToTheUpgradePageWithRecordsSavedAndTimeRunning()
    {
        RunScene run = StartRun(true, () => {
            GameGraph.Setting.KeyCount = 0;
        });
        long gold = GameGraph.Gold.Gold;
        // 2400 is 300 units past the start, the 30 m saved as the best below.
        RunScene.MoveTo(2400);
        RunScene.RunFrames(30, true, true);
        HeadDown();
        DriveUntil(() => GameGraph.ScreenShotTaken);
        // 300 frames let the results finish, so the Restart text reads Continue.
        EngineHost.RunFrames(300);
        Assert.Equal("Continue", run.Restart.GetComponent<Text>().text);
        Assert.Equal(0f, Time.timeScale);

        // Pressing Continue loads the upgrade scene and sets timeScale back to 1.
        run.Restart.OnPointerDown(new PointerEventData());
        EngineHost.RunFrame();
        Assert.Equal("CarUpgradePage2Scene", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        // The run's GameGraph instance no longer exists after the scene change.
        Assert.False(GameGraph.SingleInstance);
        // The entrance music plays and the game music stops.
        Assert.True(EnteranceMusicController.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.False(GameMusicController.Instance.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(gold + 2500, cGoldEntity.GetGoldEntity().Gold);
        Assert.Equal(30, cCarGroundScoreEntity.GetByCarIDAndGroundID(CarIDs.Jeep.ID, GroundIDs.Land.ID).BestMeter);
        Assert.Equal(30, cGroundEntity.GetEntityByID(GroundIDs.Land.ID).BestMeter);
        NoErrors();
    }
}
