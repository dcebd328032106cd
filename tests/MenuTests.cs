using System.Globalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : MenuScenes
{
    static cSettingEntity SavedSetting { get { return cSettingEntity.GetEntityByID(1); } }
    static long SavedGold { get { return cGoldEntity.GetEntityByID(1).Gold; } }

    [Fact]
    public void CarCarouselSnapsToTheLastCarDragsToAnotherAndATapGoesOn()
    {
        StartInCarSelector(0);
        GameGraph.Setting.LastSelectedCarID = CarIDs.Tank1.ID;
        CreateCarSelectorScene();
        EngineHost.RunFrames(60);

        // One tile a car in the catalogue's order, then the ten fillers.
        Assert.Equal(CarFactoryGraph.CarFactories.Count + 10, CarSelector.transform.childCount);
        Transform jeep = CarSelector.transform.GetChild(0), tank = CarSelector.transform.GetChild(1);
        Assert.Equal(CarIDs.Jeep.ID, jeep.GetComponent<CarItemScript>().PlayerFactoryID);
        Assert.Equal("Jeep", TextOf(jeep, "CarText"));
        Assert.False(jeep.Find("LockPanel").gameObject.activeSelf);
        Assert.Equal("Tank", TextOf(tank, "CarText"));
        Assert.True(tank.Find("LockPanel").gameObject.activeSelf);
        Assert.Equal("1,000,000", TextOf(tank, "LockPanel/UnlockPanel/UnlockPriceText"));
        Assert.Same(Resources.Load("Images/CarSelectorProfileImages/Tank1", typeof(Sprite)), tank.Find("CarImage").GetComponent<Image>().sprite);
        Assert.True(IsCentred(tank.gameObject));

        Drag(CarSelector, TileDistance);
        Assert.True(IsCentred(jeep.gameObject));

        Tap(CarSelector, Screen.width / 2f);
        Assert.Equal("GroundSelectorScene", Application.loadedLevelName);
        Assert.Same(CarFactoryGraph.GetFactoryByID(CarIDs.Jeep), GameGraph.PlayerFactory);
    }

    [Fact]
    public void UnlockingTheCentredLockedCarSpendsItsPriceAfterYes()
    {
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
        Assert.Equal(1500000, SavedGold);

        box.Find("SubPanel/Yes").GetComponent<Button>().onClick.Invoke();
        EngineHost.RunFrame();
        Assert.False(cCarEntity.GetEntityByID(CarIDs.Tank1.ID).Locked);
        Assert.Equal(500000, SavedGold);
        Assert.Equal("500,000", TextOf(Canvas.transform, "GoldText"));
        Assert.False(box);
        Assert.False(CarSelector.transform.GetChild(1).Find("LockPanel").gameObject.activeSelf);
    }

    [Fact]
    public void UnlockNeedsGoldAtLeastThePrice()
    {
        StartInCarSelector(999999);
        GameGraph.Setting.LastSelectedCarID = CarIDs.Tank1.ID;
        CreateCarSelectorScene();
        EngineHost.RunFrames(60);
        cBasePlayerFactory tank = CarFactoryGraph.GetFactoryByID(CarIDs.Tank1);

        CarItemScript.OpenCar(CarIDs.Tank1.ID, tank);
        Assert.Equal("You cant unlock this car!", TextOf(TopPanel, "SubPanel/Panel/Text"));
        Assert.Equal(999999, SavedGold);
        Assert.True(cCarEntity.GetEntityByID(CarIDs.Tank1.ID).Locked);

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
        Assert.Same(SpriteOf("AutoGear_EN"), Gear.GetComponent<Image>().sprite);

        Gear.OnPointerDown(null);
        Assert.Same(SpriteOf("ManuelGear_EN"), Gear.GetComponent<Image>().sprite);

        Next.Next();
        Assert.Equal("Car is locked!", TextOf(TopPanel, "SubPanel/Panel/Text"));
        Assert.Equal("CarSelectorScene", Application.loadedLevelName);
        Assert.Equal(CarIDs.Tank1.ID, SavedSetting.LastSelectedCarID);

        // A tap on the tile left of centre brings the Jeep to the centre.
        Tap(CarSelector, Screen.width / 2f - TileDistance);
        EngineHost.RunFrames(60);
        Next.Next();
        Assert.Equal("GroundSelectorScene", Application.loadedLevelName);
        Assert.Same(CarFactoryGraph.GetFactoryByID(CarIDs.Jeep), GameGraph.PlayerFactory);
        Assert.False(GameGraph.AutomaticGear);
        Assert.Equal(CarIDs.Jeep.ID, SavedSetting.LastSelectedCarID);
    }
}
