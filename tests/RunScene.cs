using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the run scene holds, and the car, pickup and ground prefabs as their assets would hold
/// them. Objects are made inactive, given their inspector values, then opened in order, as a scene
/// loads: the pools and the ground manager before GameGraph, whose Start lays the ground on them.
/// </summary>
public class RunScene
{
    public GameObject Canvas;
    public cFuelProgressBar FuelBar;
    public UseKeyScript UseKey;
    public GasPedal Gas;
    public BrakePedal Brake;
    public cRocketButton Rocket;
    public cThornyWheelButton Thorny;
    public FlameWatchController FlameWatch;
    public RestartTextScript Restart;
    public GhostEffect Ghost;
    public GameObject EndPanel;

    readonly List<GameObject> mObjects = new List<GameObject>();

    public static GameObject Body { get { return GameGraph.Player; } }
    public static Transform Car { get { return GameGraph.Player.transform.parent; } }

    /// <summary>The car and stage as the selectors leave them (NextButton, GroundSelector_NextButton).</summary>
    public static void Choose(cTypeID _Car, cTypeID _Ground, bool _AutomaticGear)
    {
        GameGraph.AutomaticGear = _AutomaticGear;
        GameGraph.PlayerFactory = CarFactoryGraph.GetFactoryByID(_Car);
        GameGraph.CarGroundMaxScore = cCarGroundScoreEntity.GetByCarIDAndGroundID(_Car.ID, _Ground.ID);
        GameGraph.GroundFactory = GroundFactoryGraph.GetFactoryByID(_Ground);
    }

    /// <summary>Leaves the menus for the run scene with a Jeep on Land; no frame is run.</summary>
    public static RunScene Open(bool _AutomaticGear)
    {
        Application.LoadLevel("LoadingScene");
        EngineHost.RunFrame();
        Choose(CarIDs.Jeep, GroundIDs.Land, _AutomaticGear);
        RunScene scene = new RunScene();
        scene.Build();
        return scene;
    }

    void Build()
    {
        BuildPrefabs();
        foreach (Type sound in new[] { typeof(CarSoundController), typeof(FlashTextSoundController), typeof(CameraSoundController),
                typeof(GearSoundController), typeof(FuelPickedUpSoundController), typeof(GoldPickedUpSoundController),
                typeof(NeckFlipedSoundController), typeof(GhostEffectSoundController), typeof(RocketSoundController) })
            Add(sound.Name, typeof(AudioSource), sound);
        Add("VideoScript", typeof(VideoScript));
        Add("FacebookManager", typeof(FacebookManager));
        Canvas = Add("Canvas", typeof(Canvas));
        EndPanel = Add("EndGamePanel");
        EndPanel.tag = "EndGamePanel";

        FuelBar = Add("FuelProgressBar", typeof(cFuelProgressBar)).GetComponent<cFuelProgressBar>();
        ((RectTransform)FuelBar.transform.Find("Bar")).sizeDelta = new Vector2(300, 30);
        UseKey = Add("UseKeyPanel", typeof(UseKeyScript)).GetComponent<UseKeyScript>();

        Add("GameTextPooling", typeof(GameTextPooling));
        Add("AirTimeText", typeof(AirTimeTextControllerScript));
        Add("FlipText", typeof(FlipTextControllerScript));
        foreach (Type line in new[] { typeof(ViaDeadTextScript), typeof(DistanceTextScript), typeof(TakenGoldTextScript),
                typeof(AirTimeTextScript), typeof(BackFlipTextScript), typeof(FlipTextScript), typeof(NeckFlipedTextScript) }) {
            BaseTextAnimation text = (BaseTextAnimation)Add(line.Name, line).GetComponent(line);
            text.StartDegre = 10;
            text.EndDegre = 60;
        }
        Restart = Add("RestartText", typeof(RestartTextScript)).GetComponent<RestartTextScript>();
        Restart.StartDegre = 10;
        Restart.EndDegre = 60;
        Ghost = Add("GhostEffect", typeof(GhostEffect)).GetComponent<GhostEffect>();

        Gas = Add("GasPedal", typeof(GasPedal)).GetComponent<GasPedal>();
        Gas.GearChangePositionValue = 50;
        Gas.TutorialPanel = (GameObject)Resources.Load("Prefabs/UI/ManuelGearTutorialPanel");
        Brake = Add("BrakePedal", typeof(BrakePedal)).GetComponent<BrakePedal>();
        Rocket = Add("RocketButton", typeof(cRocketButton)).GetComponent<cRocketButton>();
        Thorny = Add("ThornyWheelButton", typeof(cThornyWheelButton)).GetComponent<cThornyWheelButton>();
        FlameWatch = Add("FlameWatch", typeof(FlameWatchController)).GetComponent<FlameWatchController>();
        FlameWatch.FullTime = 20;

        Add("GroundPooling", typeof(GroundPooling)).GetComponent<GroundPooling>().FreeMesh = (GameObject)Resources.Load("Prefabs/Ground/FreeMesh");
        Add("NoModifiedGroundPooling", typeof(NoModifiedGroundPooling));
        GoldPooling golds = Add("GoldPooling", typeof(GoldPooling)).GetComponent<GoldPooling>();
        golds.PooledGold_5 = (GameObject)Resources.Load(GoldTypes.Gold_5.Prefab);
        golds.PooledGold_25 = (GameObject)Resources.Load(GoldTypes.Gold_25.Prefab);
        golds.PooledGold_100 = (GameObject)Resources.Load(GoldTypes.Gold_100.Prefab);
        golds.PooledGold_500 = (GameObject)Resources.Load(GoldTypes.Gold_500.Prefab);
        Add("FuelPooling", typeof(FuelPooling)).GetComponent<FuelPooling>().Pooled_FuelObject = (GameObject)Resources.Load("Prefabs/Fuel/Fuel");
        Add("MagnetPooling", typeof(MagnetPooling)).GetComponent<MagnetPooling>().Pooled_MagnetObject = (GameObject)Resources.Load("Prefabs/Magnet/Magnet");
        Add("GroundCreaterManager", typeof(cGroundCreaterManager));
        Add("GameGraph", typeof(GameGraph));

        foreach (GameObject go in mObjects) go.SetActive(true);
    }

    GameObject Add(string _Name, params Type[] _Types)
    {
        GameObject go = new GameObject(_Name);
        go.SetActive(false);
        foreach (Type t in _Types) go.AddComponent(t);
        mObjects.Add(go);
        return go;
    }

    /// <summary>An asset from Resources given the parts its prefab holds; its scripts wake only in copies.</summary>
    static GameObject Part(GameObject _Prefab, string _Path, params Type[] _Types)
    {
        GameObject go = _Path == null ? _Prefab : _Prefab.transform.Find(_Path).gameObject;
        foreach (Type t in _Types) go.AddComponent(t);
        return go;
    }

    static void BuildPrefabs()
    {
        // The car: a body tagged Body with the car's script and its two wheel joints, the wheels,
        // the driver whose head meets the ground on a neck flip, and the magnet it carries.
        GameObject car = (GameObject)Resources.Load(GameGraph.PlayerFactory.GetPrefabsName());
        GameObject body = Part(car, "Body", typeof(cJeep), typeof(Rigidbody2D), typeof(ConstantForce2D), typeof(IsOnGroundTrigger));
        body.tag = "Body";
        Part(body, "Magnet", typeof(SpriteRenderer), typeof(cRigidDestroyer));
        Type[] wheelTriggers = { typeof(IsFirstWheelOnGroundTrigger), typeof(IsSecondWheelOnGroundTrigger) };
        string[] wheels = { "FirstWheel", "SecondWheel" };
        for (int i = 0; i < 2; i++) {
            GameObject wheel = Part(car, wheels[i], typeof(Rigidbody2D), wheelTriggers[i]);
            wheel.GetComponent<CircleCollider2D>().sharedMaterial = new PhysicsMaterial2D();
            cStuddedWheelManager studs = Part(wheel, "Studs", typeof(cStuddedWheelManager)).GetComponent<cStuddedWheelManager>();
            studs.OpenScale = 1;
            studs.CloseScale = 0.5f;
            body.AddComponent<WheelJoint2D>().connectedBody = wheel.GetComponent<Rigidbody2D>();
        }
        Part(car, "Human/Head", typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(NeckFlipedDetector));
        Part(car, "Human/HumanBody", typeof(SpringJoint2D));

        // Pickups: a script and the sprite child it fades.
        long[] values = { 5, 25, 100, 500 };
        string[] paths = { GoldTypes.Gold_5.Prefab, GoldTypes.Gold_25.Prefab, GoldTypes.Gold_100.Prefab, GoldTypes.Gold_500.Prefab };
        for (int i = 0; i < 4; i++) {
            GameObject gold = Part((GameObject)Resources.Load(paths[i]), null, typeof(cGoldPickedUp));
            gold.GetComponent<cGoldPickedUp>().Gold = values[i];
            Part(gold, "Coin", typeof(SpriteRenderer));
        }
        Part(Part((GameObject)Resources.Load("Prefabs/Fuel/Fuel"), null, typeof(cFuelPickedUp)), "Can", typeof(SpriteRenderer));
        Part(Part((GameObject)Resources.Load("Prefabs/Magnet/Magnet"), null, typeof(cMagnetPickedUp)), "Icon", typeof(SpriteRenderer));

        // The pooled ground piece, tagged and layered as ground, and the meshes of the stage's
        // prefabs: parts "loftedSurface"+n of 100 vertex pairs, flat, 1000 units long, the far end
        // at vertex 1 (x -1000), as the manager joins them.
        GameObject freeMesh = Part((GameObject)Resources.Load("Prefabs/Ground/FreeMesh"), null, typeof(MeshFilter), typeof(MeshRenderer), typeof(cFreeMeshController));
        freeMesh.tag = "Ground_HasSmoke";
        freeMesh.layer = 8;
        for (int n = 1; n <= 17; n++) {
            GameObject prefab = (GameObject)Resources.Load("Meshes/Grounds/Land/Ground1_Mesh" + n + "_100m");
            for (int k = 1; k <= 6; k++) {
                Vector3[] vertices = new Vector3[200];
                for (int p = 0; p < 100; p++) {
                    vertices[2 * p] = new Vector3(-1000f + p * 1000f / 99f, -50, 0);
                    vertices[2 * p + 1] = new Vector3(-1000f + p * 1000f / 99f, 0, 0);
                }
                Part(prefab, "loftedSurface" + k, typeof(MeshFilter)).GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = vertices };
            }
        }
    }

    /// <summary>A pooled object of the given script that is out on the track.</summary>
    public static List<T> Active<T>() where T : Component
    {
        return new List<T>(UnityEngine.Object.FindObjectsOfType<T>());
    }

    public Text Hud(string _Path) { return Canvas.transform.Find(_Path).GetComponent<Text>(); }

    /// <summary>The physics engine's part for a frame: the wheels and the body touching the ground or not.</summary>
    public static void Touch(bool _Wheels, bool _Body)
    {
        GameObject ground = UnityEngine.Object.FindObjectOfType<cFreeMeshController>().gameObject;
        if (_Wheels) {
            EngineHost.Send(Car.Find("FirstWheel").gameObject, "OnCollisionStay2D", new Collision2D(ground));
            EngineHost.Send(Car.Find("SecondWheel").gameObject, "OnCollisionStay2D", new Collision2D(ground));
        }
        if (_Body) EngineHost.Send(Body, "OnTriggerStay2D", ground.GetComponent<EdgeCollider2D>());
    }

    /// <summary>Runs frames with the car touching the ground as given.</summary>
    public static void RunFrames(int _Count, bool _Wheels, bool _Body)
    {
        for (int i = 0; i < _Count; i++) {
            Touch(_Wheels, _Body);
            EngineHost.RunFrame();
        }
    }

    /// <summary>Moves the car's body in world x, as the physics engine would drive it.</summary>
    public static void MoveTo(float _X)
    {
        Vector3 p = Body.transform.position;
        Body.transform.position = new Vector3(_X, p.y, p.z);
    }

    /// <summary>Turns the body to the given z angle; the car prefab stands turned 180 about y.</summary>
    public static void Turn(float _Z) { Body.transform.localEulerAngles = new Vector3(0, 0, _Z); }
}
