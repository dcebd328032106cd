using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test begins here: the engine reset on a new data folder, as a fresh start of the game.</summary>
public abstract class TestWorld
{
    protected readonly string DataPath;

    protected TestWorld()
    {
        DataPath = Path.Combine(Path.GetTempPath(), "hillracer-test-" + System.Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataPath);
        EngineHost.Reset(DataPath);
        Database.Root = DataPath + "/";
    }

    /// <summary>What the first scene holds: the splash screen's canvas and the controllers that live across scenes.</summary>
    protected static SplashScreen CreateSplashScene()
    {
        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        ((RectTransform)canvas.transform.Find("LoadingProgressContainer")).sizeDelta = new Vector2(400, 20);
        foreach (System.Type controller in new[] { typeof(EnteranceMusicController), typeof(GameMusicController),
                typeof(GhostDriverMusicController), typeof(ButtonClickSoundController), typeof(PurchaseSoundController) }) {
            GameObject go = new GameObject(controller.Name);
            go.AddComponent<AudioSource>();
            go.AddComponent(controller);
        }
        return new GameObject("SplashScreen").AddComponent<SplashScreen>();
    }

    /// <summary>The game started as the first scene starts it, with its records loaded.</summary>
    protected static void StartGame()
    {
        CreateSplashScene();
        EngineHost.RunFrame();
    }
}
