using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// What the menu scenes hold, set up as the scenes and their prefabs would: the canvas, the car and
/// stage carousels with their tile prefabs, the buttons, labels and the settings panel.
/// </summary>
public abstract class MenuScenes : TestWorld, System.IDisposable
{
    protected GameObject Canvas;
    protected MenuSelectorController CarSelector;
    protected NextButton Next;
    protected GearButton Gear;
    protected GroundSelector_MenuSelectorController GroundSelector;

    /// <summary>The statics these scenes change are set back, so that other tests start from the game's own values.</summary>
    public void Dispose()
    {
        GameGraph.AutomaticGear = true;
        ExitDialog.Opened = false;
    }

    /// <summary>The game started from its first scene with the gold saved so far, the splash gone and the car selector scene loaded.</summary>
    protected static void StartInCarSelector(long _Gold)
    {
        if (_Gold > 0) cGoldEntity.Add(1, _Gold);
        StartGame();
        Assert.True(EngineHost.RunUntil(() => Application.loadedLevelName == "CarSelectorScene", 600));
        EngineHost.RunFrame();
    }

    protected static T Add<T>(GameObject _Parent, string _Name) where T : Component
    {
        GameObject go = new GameObject(_Name);
        go.transform.SetParent(_Parent.transform);
        return go.AddComponent<T>();
    }

    /// <summary>The sprite the asset names; one path, one sprite.</summary>
    protected static Sprite SpriteOf(string _Name) { return (Sprite)Resources.Load("Images/" + _Name, typeof(Sprite)); }

    protected void CreateCanvas()
    {
        Canvas = new GameObject("Canvas");
        Canvas.AddComponent<Canvas>();
        Add<GoldTextInEnterance>(Canvas, "GoldText");
    }

    /// <summary>CarSelectorScene: header, the carousel named "CarSelector" beside the Next and gear buttons.</summary>
    protected void CreateCarSelectorScene()
    {
        ((GameObject)Resources.Load("Prefabs/CarSelector/CarItem")).AddComponent<CarItemScript>();
        CreateCanvas();
        Add<HeaderText>(Canvas, "HeaderText");
        CarSelector = Add<MenuSelectorController>(Canvas, "CarSelector");
        Next = Add<NextButton>(Canvas, "NextButton");
        Gear = Add<GearButton>(Canvas, "GearButton");
        Gear.AutoGear_EN = SpriteOf("AutoGear_EN");
        Gear.AutoGear_TR = SpriteOf("AutoGear_TR");
        Gear.ManuelGear_EN = SpriteOf("ManuelGear_EN");
        Gear.ManuelGear_TR = SpriteOf("ManuelGear_TR");
    }

    /// <summary>GroundSelectorScene: the carousel named "GroundSelector" beside its Next and Back buttons.</summary>
    protected void CreateGroundSelectorScene()
    {
        ((GameObject)Resources.Load("Prefabs/GroundSelector/GroundItem")).AddComponent<GroundSelector_GroundItemScript>();
        if (Canvas == null) CreateCanvas();
        GroundSelector = Add<GroundSelector_MenuSelectorController>(Canvas, "GroundSelector");
        Add<GroundSelector_NextButton>(Canvas, "GroundNextButton");
    }

    /// <summary>The settings panel with its three buttons, each holding a SettingController with the sprites of the asset.</summary>
    protected GameObject CreateSettingPanel()
    {
        SettingController panel = Add<SettingController>(Canvas, "SettingPanel");
        SetSprites(panel);
        foreach (string button in new[] { "SoundButton", "MusicButton", "LanguageButton" })
            SetSprites(Add<SettingController>(panel.gameObject, button));
        return panel.gameObject;
    }

    static void SetSprites(SettingController _Controller)
    {
        _Controller.TRSprite = SpriteOf("TR");
        _Controller.ENSprite = SpriteOf("EN");
        _Controller.SoundEnabled = SpriteOf("SoundOn");
        _Controller.SoundDisabled = SpriteOf("SoundOff");
        _Controller.MusicEnabled = SpriteOf("MusicOn");
        _Controller.MusicDisabled = SpriteOf("MusicOff");
    }

    /// <summary>A press and a release at once at the same point.</summary>
    protected static void Tap(IPointerDownHandler _Target, float _X)
    {
        Vector2 point = new Vector2(_X, Screen.height / 2);
        EngineHost.MousePosition = point;
        _Target.OnPointerDown(new PointerEventData { position = point, pressPosition = point });
        ((IPointerUpHandler)_Target).OnPointerUp(new PointerEventData { position = point, pressPosition = point });
    }

    /// <summary>A press at the centre, the pointer moved by the distance over a frame, held a frame, released, then frames to settle.</summary>
    protected static void Drag(IPointerDownHandler _Target, float _Distance)
    {
        Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2), to = new Vector2(from.x + _Distance, from.y);
        EngineHost.MousePosition = from;
        _Target.OnPointerDown(new PointerEventData { position = from, pressPosition = from });
        EngineHost.RunFrame();
        EngineHost.MousePosition = to;
        EngineHost.RunFrames(2);
        ((IPointerUpHandler)_Target).OnPointerUp(new PointerEventData { position = to, pressPosition = from });
        EngineHost.RunFrames(60);
    }

    /// <summary>A press at the centre, the pointer moved by the step each frame for four frames,
    /// released; the last frame before the release and the one after it are shorter than the physics step.</summary>
    protected static void Flick(IPointerDownHandler _Target, float _Step)
    {
        Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2), at = from;
        EngineHost.MousePosition = from;
        _Target.OnPointerDown(new PointerEventData { position = from, pressPosition = from });
        EngineHost.RunFrame();
        for (int i = 1; i <= 4; i++) {
            at.x += _Step;
            EngineHost.MousePosition = at;
            EngineHost.RunFrame(i < 4 ? 1 : 0);
        }
        ((IPointerUpHandler)_Target).OnPointerUp(new PointerEventData { position = at, pressPosition = from });
        EngineHost.RunFrame(0);
        EngineHost.RunFrames(60);
    }

    /// <summary>The spacing of the tiles, as the carousels work it out from the screen height.</summary>
    protected static float TileDistance { get { return (int)(500 * Screen.height / 800f); } }

    protected static string TextOf(Transform _Root, string _Path) { return _Root.Find(_Path).GetComponent<Text>().text; }
    protected static string TextOf(Component _Component) { return _Component.GetComponent<Text>().text; }

    /// <summary>The last thing put on the canvas: a message box or the exit panel.</summary>
    protected Transform TopPanel { get { return Canvas.transform.GetChild(Canvas.transform.childCount - 1); } }

    protected static bool IsCentred(GameObject _Tile) { return Mathf.Abs(_Tile.transform.position.x - Screen.width / 2f) < 1; }
}
