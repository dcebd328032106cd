// The start: does the engine's part for the first scene and no more. It sets the data folder,
// creates what the first scene holds (the splash screen with its progress bar, and the music and
// sound controllers that live across scenes), runs frames until "CarSelectorScene" is loaded,
// and prints what happened.
using System.IO;
using UnityEngine;

static class Program
{
    static int Main(string[] _Args)
    {
        string dataPath = _Args.Length > 0 ? Path.GetFullPath(_Args[0]) : Application.persistentDataPath;
        Directory.CreateDirectory(dataPath);
        EngineHost.Reset(dataPath);
        Database.Root = dataPath + "/";
        EngineHost.EchoLog = true;
        System.Console.WriteLine("Data folder: " + dataPath);
        System.Console.WriteLine("Records from an earlier start: " + Directory.GetFiles(dataPath, "Data*").Length + " tables");

        GameObject canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        ((RectTransform)canvas.transform.Find("LoadingProgressContainer")).sizeDelta = new Vector2(400, 20);
        new GameObject("SplashScreen").AddComponent<SplashScreen>();
        foreach (System.Type controller in new[] { typeof(EnteranceMusicController), typeof(GameMusicController),
                typeof(GhostDriverMusicController), typeof(ButtonClickSoundController), typeof(PurchaseSoundController),
                typeof(SwordSound2Controller) }) {
            GameObject go = new GameObject(controller.Name);
            go.AddComponent<AudioSource>();
            go.AddComponent(controller);
        }

        bool loaded = EngineHost.RunUntil(() => Application.loadedLevelName == "CarSelectorScene", 600);
        EngineHost.RunFrame();
        System.Console.WriteLine("Gold: " + GameGraph.Gold.Gold + ", keys: " + GameGraph.Setting.KeyCount
            + ", language: " + GameGraph.Setting.LanguageCode + ", last car: " + GameGraph.Setting.LastSelectedCarID);
        System.Console.WriteLine("Records on disk: " + string.Join(", ", System.Array.ConvertAll(Directory.GetFiles(dataPath, "Data*"), Path.GetFileName)));
        System.Console.WriteLine(loaded ? "Loaded scene: " + Application.loadedLevelName : "CarSelectorScene was not loaded");
        return loaded ? 0 : 1;
    }
}
