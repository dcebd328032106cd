/*
 * Drives the online side of the game end to end: a local GameServer is started per test and found
 * through the GAME_SERVER_URL variable, then sign-in goes through FB and FacebookManager, followed
 * by the rank screen, score posting on leaving a stage, the target-score panel, the photo share
 * intent and ads. Each test builds the scene objects it needs by hand, then signs in, since
 * sign-in is what sends the server commands and loads the scores. Dispose stops the server and
 * clears the variable after every test.
 */
using System;
using System.Linq;
using nActionGraph;
using nCommandGraph;
using nCommandGraph.nCommandIDs;
using nGameServer;
using nWebGraph;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The game server (the stand-in, in-process on a free loopback port), Facebook, the photo share, ads.</summary>
public class OnlineTests : TestWorld, IDisposable
{
    /// <summary>
    /// xUnit makes a new instance for each [Fact], so each test gets its own server, and Dispose
    /// runs after each one.
    /// </summary>
    readonly GameServer mServer = new GameServer();

    public void Dispose()
    {
        mServer.Stop();
        // The environment variable is process-wide, so leaving it set would point the next test at
        // a port that is no longer listening.
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
    }

    /// <summary>The game-server stand-in started on a free port; WebGraph.WebUrl reads it from the setting.</summary>
    void StartServer(string _ApiVersion)
    {
        // Port 0 lets the server take a free port, so mServer.Url is only known after Start
        // returns, which is why the variable is set second; any version other than
        // WebGraph.Version makes the client treat the server as unusable.
        mServer.Start(0, _ApiVersion);
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", mServer.Url);
    }

    /// <summary>The scene's Facebook object, signed in as the given user through its own Login.</summary>
    static FacebookManager SignIn(string _UserID, string _FirstName)
    {
        // SetLocalUser fixes who Login signs in as (ID, first name, surname); every user here gets
        // the surname Kaya, hence names such as "Ayse Kaya".
        FB.SetLocalUser(_UserID, _FirstName, "Kaya");
        FacebookManager facebook = new GameObject("FacebookManager").AddComponent<FacebookManager>();
        // The tests assert on the server and CommandGraph right after this returns, with no frame
        // run, so the sign-in is expected to complete within Login.
        facebook.Login();
        return facebook;
    }

    /// <summary>The game started, then the scene entered: the splash's objects gone, those kept across scenes left.</summary>
    static void EnterScene(string _Scene)
    {
        StartGame();
        // StartGame runs first so the objects kept across scenes exist before the load, and the
        // loaded scene gets one frame before the test adds its own objects.
        Application.LoadLevel(_Scene);
        EngineHost.RunFrame();
    }

    /// <summary>Header and text of the message box shown last (the canvas' last child).</summary>
    static string[] LastBox()
    {
        Transform canvas = UnityEngine.Object.FindObjectOfType<Canvas>().transform;
        // Assumes a single Canvas whose last child is the newest box; the result is {header,
        // body}, e.g. {"Hata!", "FBUserID is missing."}.
        Transform panel = canvas.GetChild(canvas.childCount - 1).Find("SubPanel");
        return new[] { panel.Find("Panel/Text").GetComponent<Text>().text, panel.Find("Text").GetComponent<Text>().text };
    }

    /// <summary>A script put on a new object before its Awake, with its inspector fields set, as the scene holds it.</summary>
    static T Place<T>(string _Name, Action<T> _Inspector) where T : MonoBehaviour
    {
        GameObject go = new GameObject(_Name);
        // AddComponent on an inactive object holds back Awake until SetActive(true), so the values
        // set by _Inspector are in place when the script first wakes.
        go.SetActive(false);
        _Inspector(go.AddComponent<T>());
        go.SetActive(true);
        return go.GetComponent<T>();
    }

    /// <summary>What GameGraph.Start reaches in the run scene on the road stage: the ground pool and
    /// the road's first mesh assets, the coin pool, the body in the car's prefab, the car sound.</summary>
    static void CreateRunScene()
    {
        cBaseGroundFactory road = GroundFactoryGraph.GetFactoryByID(GroundIDs.Road);
        // Stage and car are chosen before any object is made, so the pools and car prefab below
        // are the ones GameGraph will look up.
        GameGraph.InitGame(road, CarFactoryGraph.CarFactories[0]);
        // Each of the road's first four mesh assets gets an array of 200 zero vertices, so code
        // reading their vertices finds data of that size.
        for (int i = 1; i <= 4; i++)
            ((GameObject)Resources.Load("Meshes/Grounds/Road/Ground" + i + "_100Meter_5Part")).GetComponent<MeshFilter>().sharedMesh.vertices = new Vector3[200];
        GameObject freeMesh = (GameObject)Resources.Load("Prefabs/Ground/FreeMesh");
        // The script goes on the prefab asset itself, so every copy GroundPooling makes carries
        // it.
        freeMesh.AddComponent<cFreeMeshController>();
        Place<GroundPooling>("GroundPooling", p => p.FreeMesh = freeMesh);
        // The chained assignment sets all four coin pools to the same loaded Gold prefab.
        Place<GoldPooling>("GoldPooling", p => p.PooledGold_5 = p.PooledGold_25 = p.PooledGold_100 = p.PooledGold_500 = (GameObject)Resources.Load("Prefabs/Gold"));
        new GameObject("GroundCreaterManager").AddComponent<cGroundCreaterManager>();
        Transform car = ((GameObject)Resources.Load(GameGraph.PlayerFactory.GetPrefabsName())).transform;
        // Tag and cJeep go on the prefab asset, not an instance, so the car GameGraph instantiates
        // has both.
        car.Find("Body").gameObject.tag = "Body";
        car.Find("Body").gameObject.AddComponent<cJeep>();
        new GameObject("CarSound").AddComponent<CarSoundController>();
    }

    /// <summary>
    /// With a matching API version, sign-in activates the served commands except
    /// GhostDriver_SetScore, and exactly one user is registered with the signed-in ID and first
    /// name.
    /// </summary>
    [Fact]
    public void SigningInActivatesServedCommandsAndRegistersTheGhostDriverUser()
    {
        StartGame();
        StartServer(WebGraph.Version);

        SignIn("100", "Ayse");

        Assert.True(CommandGraph.Initalized);
        Assert.True(CommandGraph.ApiVersionCommand.Active);
        Assert.True(CommandGraph.UsableCommandsCommand.Active);
        Assert.True(CommandGraph.GhostDriver_CreateUserCommand.Active);
        Assert.False(CommandGraph.GhostDriver_SetScoreCommand.Active);
        GameServerUser user = Assert.Single(mServer.GetUsers());
        Assert.Equal("100", user.FBUserID);
        Assert.Equal("Ayse", user.FBUserName);
    }

    [Fact]
    public void ServerRepliesTheClientCannotUse()
    {
        StartGame();
        // Another API version: the update box, and the commands' replies are ignored.
        StartServer("2.0");
        FacebookManager facebook = SignIn("100", "Ayse");
        // A version mismatch leaves CommandGraph uninitialised and registers nobody, yet the
        // update box must still be the last box shown.
        Assert.False(CommandGraph.Initalized);
        Assert.False(CommandGraph.UsableCommandsCommand.Active);
        Assert.Empty(mServer.GetUsers());
        Assert.Equal(new[] { LanguageManager.GetWordValue("Warning"), LanguageManager.GetWordValue("PleaseUpdateGame") }, LastBox());

        // A usable-commands reply that lists a command the client lacks: that one skipped, the rest set.
        mServer.Stop();
        // The same GameServer is started again on a new free port and the variable updated; Login
        // then runs against it before the hand-fed reply.
        StartServer(WebGraph.Version);
        facebook.Login();
        // The reply stands in for the UsableCommands answer: token ID 999 matches no client
        // command and is skipped, while ID 802 turns GhostDriver_SetScore on even though sign-in
        // left it off.
        CommandGraph.InterpretCommand(new cAction(CommandIDs.UsableCommands, null, null),
            "{\"Commands\":[{\"ActionID\":{\"Name\":\"UsableCommands\",\"ID\":11},\"Data\":{\"TokenDetails\":["
            + "{\"Name\":\"Unknown\",\"Active\":true,\"ID\":999},{\"Name\":\"GhostDriver_SetScore\",\"Active\":true,\"ID\":802}]},\"IsError\":false}]}");
        Assert.True(CommandGraph.GhostDriver_SetScoreCommand.Active);

        // An error reply (a user without an ID): the box shows the server's message as its text.
        FB.SetLocalUser("", "Nobody", "");
        facebook.Login();
        // The header "Hata!" is fixed text, unlike the update box, whose words come from
        // LanguageManager.
        Assert.Equal(new[] { "Hata!", "FBUserID is missing." }, LastBox());

        // No server: nothing breaks; the failure reaches the command's error handler.
        mServer.Stop();
        // Login against the stopped server must not throw.
        facebook.Login();
        bool failed = false;
        // The second argument is the error callback (the first is left null); the delegate ignores
        // its arguments and only records that the error path ran.
        ActionGraph.GetApiVersion(null, delegate { failed = true; });
        Assert.True(failed);
        // Any logged line starting with "Exception" would mean a failed request threw instead of
        // being handled.
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
    }

    [Fact]
    public void SignInFillsTheRankScreenAndReachesShareInviteAndSignOut()
    {
        EnterScene("GroundSelectorScene");
        // Bora 300, the player 500, Cem 900: the player's own entry gives LastScore, while
        // FBFriendList leaves the player out and runs highest first.
        FB.AddUser("200", "Bora", 300);
        FB.AddUser("100", "Ayse", 500);
        FB.AddUser("300", "Cem", 900);
        // The stage selector's canvas: the stage carousel, the rank screen beside it, the rank button.
        GameGraph.PlayerFactory = CarFactoryGraph.CarFactories[0];
        ((GameObject)Resources.Load("Prefabs/GroundSelector/GroundItem")).AddComponent<GroundSelector_GroundItemScript>();
        Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        new GameObject("GroundSelector").AddComponent<GroundSelector_MenuSelectorController>().transform.SetParent(canvas);
        FacebokScoreScreen screen = new GameObject("FacebookScoreScreen").AddComponent<FacebokScoreScreen>();
        screen.transform.SetParent(canvas);
        screen.FirendScoreItemPrefab = (GameObject)Resources.Load("Prefabs/UI/FriendScoreItem");
        ScoreButton button = new GameObject("ScoreButton").AddComponent<ScoreButton>();
        // SignIn comes after the screen and button exist, and one frame runs before the asserts
        // read what it filled in.
        FacebookManager facebook = SignIn("100", "Ayse");
        EngineHost.RunFrame();

        Assert.Equal("Ayse Kaya", facebook.FBUserName + " " + facebook.FBUserSurname);
        Assert.Same(facebook.ProfileImage, button.FacebookImage.sprite.texture);
        Assert.Equal(500, facebook.LastScore);
        Assert.Equal(new[] { "Cem", "Bora" }, facebook.FBFriendList.Select(u => u.Name));

        button.OnClick();
        Assert.True(screen.IsShowing);
        Assert.Equal(LanguageManager.GetWordValue("Land") + "\n" + LanguageManager.GetWordValue("Rank"), screen.mHeaderText.text);
        Assert.Equal("Ayse Kaya", screen.transform.Find("FacebookPanel/Name").GetComponent<Text>().text);
        Transform rows = screen.transform.Find("ScoreView/ScrollContain");
        // Unlike FBFriendList, the rank rows list all three users highest first, each as name and
        // score with an "m" suffix, the player under the full name.
        Assert.Equal(new[] { "Cem 900m", "Ayse Kaya 500m", "Bora 300m" }, Enumerable.Range(0, rows.childCount).Select(i =>
            rows.GetChild(i).Find("FriendName").GetComponent<Text>().text + " " + rows.GetChild(i).Find("FriendScore").GetComponent<Text>().text));

        screen.ShareWithFriends();
        screen.InviteFriends();
        // Share and invite must each record exactly one FB call, with caption and message taken
        // from the language table.
        Assert.Equal(LanguageManager.GetWordValue("FBShareHeader"), Assert.Single(FB.Feeds)["linkCaption"]);
        Assert.Equal(LanguageManager.GetWordValue("FBInviteHeader"), Assert.Single(FB.AppRequests)["message"]);
        // Logout both signs out of FB and hides the screen.
        screen.Logout();
        Assert.False(FB.IsLoggedIn);
        Assert.False(screen.IsShowing);
    }

    [Fact]
    public void LeavingARankedStagePostsOnlyANewBest()
    {
        StartGame();
        FB.AddUser("100", "Ayse", 500);
        FacebookManager facebook = SignIn("100", "Ayse");
        cBaseGroundFactory road = GroundFactoryGraph.GetFactoryByID(GroundIDs.Road);
        GameGraph.InitGame(road, CarFactoryGraph.CarFactories[0]);
        GameGraph.CarGroundMaxScore = cCarGroundScoreEntity.GetByCarIDAndGroundID(GameGraph.PlayerFactory.CarID.ID, road.GroundID.ID);

        // Lower than the score posted last (from another stage): not posted.
        road.GroundData.BestMeter = 400;
        // Exit compares BestMeter with the score posted last: 400 < 500, so nothing is sent, and
        // ReloadScores re-reads to show the stored 500 is unchanged.
        GameGraph.Exit();
        facebook.ReloadScores();
        Assert.Equal(500, facebook.LastScore);

        // 1200 > 500, so Exit posts it; LastScore and the player's FBFullList entry show 1200 with
        // no reload, and Exit also loads CarUpgradePage2Scene.
        road.GroundData.BestMeter = 1200;
        GameGraph.Exit();
        Assert.Equal(1200, facebook.LastScore);
        Assert.Equal(1200, facebook.FBFullList.Single(u => u.UserID == "100").Score);
        Assert.Equal("CarUpgradePage2Scene", Application.loadedLevelName);
    }

    [Fact]
    public void TargetScoreShowsTheNextFriendAheadAndTheMetersLeft()
    {
        EnterScene("LoadingScene");
        FB.AddUser("200", "Bora", 300);
        FB.AddUser("300", "Cem", 900);
        SignIn("100", "Ayse");
        GameGraph.ScoreMeter = 100;
        GameObject panel = new GameObject("TargetScore");
        panel.SetActive(false);
        // TargetIncY is set while the object is inactive, so cTargetScore wakes with it already
        // set.
        panel.AddComponent<cTargetScore>().TargetIncY = 60;
        panel.SetActive(true);
        Text meters = panel.transform.Find("MeterText").GetComponent<Text>();

        // ScoreMeter 100, and the nearest friend above is Bora at 300, so the text reads 300 − 100
        // = 200m; RunUntil fails if that is not reached within 300 frames.
        Assert.True(EngineHost.RunUntil(() => meters.text == "200m", 300));
        Assert.Equal(LanguageManager.GetWordValue("TargetScore"), panel.transform.Find("InfoText").GetComponent<Text>().text);
        Assert.True(panel.GetComponent<CanvasGroup>().alpha > 0.9f);
        // Bora passed: the panel leaves and comes back with Cem.
        GameGraph.ScoreMeter = 350;
        // Now Cem is next: 900 − 350 = 550m, with more frames allowed since the panel first leaves
        // and then returns.
        Assert.True(EngineHost.RunUntil(() => meters.text == "550m", 600));
        // Cem passed too: with nobody left above, the panel leaves and stays hidden.
        GameGraph.ScoreMeter = 1000;
        // Nobody is above 1000, so after 600 frames the CanvasGroup must have faded nearly out.
        EngineHost.RunFrames(600);
        Assert.True(panel.GetComponent<CanvasGroup>().alpha < 0.1f);
    }

    [Fact]
    public void ALaterScenesFacebookManagerLoadsTheSignedInPlayersProfileAndScores()
    {
        EnterScene("GroundSelectorScene");
        FB.AddUser("200", "Bora", 300);
        FB.AddUser("100", "Ayse", 640);
        SignIn("100", "Ayse");
        Application.LoadLevel("LoadingScene");
        EngineHost.RunFrame();

        // A FacebookManager made in a later scene becomes Instance and, with FB still signed in,
        // loads the name, the player's 640 and a friend list without the player.
        FacebookManager run = new GameObject("FacebookManager").AddComponent<FacebookManager>();
        Assert.Same(run, FacebookManager.Instance);
        Assert.Equal("Ayse", run.FBUserName);
        Assert.Equal(640, run.LastScore);
        Assert.Equal(new[] { "Bora" }, run.FBFriendList.Select(u => u.Name));
    }

    [Fact]
    public void AfterASignInTheRankButtonSignsInAgainWithoutTheFirstTimePanel()
    {
        EnterScene("GroundSelectorScene");
        SignIn("100", "Ayse").Logout();
        // Reset with the same DataPath starts a new session that still finds what the first
        // sign-in saved.
        EngineHost.Reset(DataPath);
        EnterScene("GroundSelectorScene");
        FB.SetLocalUser("100", "Ayse", "Kaya");
        FacebookManager facebook = new GameObject("FacebookManager").AddComponent<FacebookManager>();
        Transform canvas = new GameObject("Canvas").AddComponent<Canvas>().transform;
        ScoreButton button = new GameObject("ScoreButton").AddComponent<ScoreButton>();
        button.FacebookPanel = (GameObject)Resources.Load("Prefabs/UI/FacebookLoginPanel");

        button.OnClick();
        // The login panel prefab is never placed on the canvas, yet FacebookManager still ends up
        // signed in.
        Assert.Equal(0, canvas.childCount);
        Assert.Equal("Ayse", facebook.FBUserName);
    }

    [Fact]
    public void SharePhotoSendsTheEndOfRunPhotoToAndroid()
    {
        SharePhoto share = new GameObject("ShareButton").AddComponent<SharePhoto>();

        // A single pointer-down runs the whole share.
        share.OnPointerDown(new UnityEngine.EventSystems.PointerEventData());

        // In recorded order, the first three calls are on the intent (action, stream extra, type),
        // and the fourth starts the activity.
        AndroidJavaCall[] calls = AndroidJavaCall.Recorded.Where(c => c.Kind == "Call").ToArray();
        AndroidJavaObject intent = (AndroidJavaObject)calls[0].Target;
        AndroidJavaCall parse = AndroidJavaCall.Recorded.Single(c => c.Method == "parse");
        Assert.Equal(new object[] { "file://" + DataPath + "/share.jpg" }, parse.Arguments);
        Assert.Equal(new[] { "setAction android.content.Intent.ACTION_SEND", "putExtra android.content.Intent.EXTRA_STREAM", "setType image/jpeg" },
            calls.Take(3).Select(c => c.Method + " " + c.Arguments[0]));
        Assert.All(calls.Take(3), c => Assert.Same(intent, c.Target));
        // The stream extra's value must be the very object that parse returned.
        Assert.Same(parse.Result, calls[1].Arguments[1]);
        Assert.Equal(new object[] { "com.unity3d.player.UnityPlayer.currentActivity", "startActivity", intent },
            new[] { calls[3].ClassName, calls[3].Method, calls[3].Arguments[0] });
    }

    [Fact]
    public void VideoScriptStartsAdsAndTheRunShowsTheLoadedInterstitial()
    {
        EnterScene("CarUpgradeScene");
        new GameObject("Video").AddComponent<VideoScript>();
        EngineHost.RunFrame();
        Assert.True(UnityEngine.Advertisements.Advertisement.isInitialized);
        GoogleMobileAds.Api.InterstitialAd interstitial = VideoScript.Instance.GoogleAds;
        // The ad is made to count as loaded, so the run scene has one to show.
        Assert.True(interstitial.SetLoaded());

        Application.LoadLevel("LoadingScene");
        EngineHost.RunFrame();
        // Pools, meshes and car are readied before GameGraph is added, because its first frame
        // reaches all of them.
        CreateRunScene();
        new GameObject("GameGraph").AddComponent<GameGraph>();
        EngineHost.RunFrame();

        // Showing uses the interstitial up: it is shown once and is no longer loaded afterwards.
        Assert.Equal(1, interstitial.ShowCount);
        Assert.False(interstitial.IsLoaded());
        Assert.NotNull(GameGraph.PlayerController);
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
    }
}
