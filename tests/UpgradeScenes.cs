using UnityEngine;
using UnityEngine.UI;

/// <summary>What the pages before the run hold: their canvas, the gold label, the game's scripts, the dialogs.</summary>
public abstract class UpgradeScenes : TestWorld
{
    protected GameObject Canvas;

    /// <summary>The scene loaded with its canvas and the gold label that purchases refresh.</summary>
    protected void LoadScene(string _Scene)
    {
        Application.LoadLevel(_Scene);
        EngineHost.RunFrame();
        Canvas = new GameObject("Canvas");
        Canvas.AddComponent<Canvas>();
        Add<GoldTextInEnterance>("GoldText");
    }

    /// <summary>A scene object under the canvas holding the script.</summary>
    protected T Add<T>(string _Name) where T : Component { return (T)Add(_Name, typeof(T)); }
    protected Component Add(string _Name, System.Type _Script)
    {
        GameObject go = new GameObject(_Name);
        go.transform.SetParent(Canvas.transform);
        return go.AddComponent(_Script);
    }

    protected static GameObject Prefab(string _Path) { return (GameObject)Resources.Load(_Path); }

    protected static string TextOf(Transform _Parent, string _Path) { return _Parent.Find(_Path).GetComponent<Text>().text; }

    /// <summary>The box on top of the canvas, as MessageBox.Show puts it there; null when none.</summary>
    protected Transform Box()
    {
        Transform top = Canvas.transform.GetChild(Canvas.transform.childCount - 1);
        return top.name.StartsWith("MessagePanel") ? top.Find("SubPanel") : null;
    }

    /// <summary>Yes on the yes/no box, then the frame that takes the box away.</summary>
    protected void PressYes()
    {
        Box().Find("Yes").GetComponent<Button>().onClick.Invoke();
        EngineHost.RunFrame();
    }

    /// <summary>A saved game whose missions of these IDs are done; the next start reads it.</summary>
    protected void MissionsDoneInAnEarlierGame(params int[] _IDs)
    {
        StartGame();
        foreach (int id in _IDs) {
            cMissionsEntity mission = cMissionsEntity.GetEntityByID(id);
            mission.MissionComplete = true;
            mission.Save();
        }
        EngineHost.Reset(DataPath);
    }

    /// <summary>The awards screen of the upgrade page with its row prefabs, and the button that opens it.</summary>
    protected MissionsButton AwardScreen(out CarUpgrade_AwardScreen _Screen)
    {
        _Screen = Add<CarUpgrade_AwardScreen>("AwardScreen");
        _Screen.AwardItemPrefab = Prefab("Prefabs/UI/AwardItem");
        _Screen.MissionItemPrefab = Prefab("Prefabs/UI/MissionItem");
        MissionsButton button = Add<MissionsButton>("MissionsButton");
        EngineHost.RunFrame();
        return button;
    }

    protected static string[] MissionLines(CarUpgrade_AwardScreen _Screen)
    {
        Transform rows = _Screen.transform.Find("MissionsView/ScrollContain");
        string[] lines = new string[rows.childCount];
        for (int i = 0; i < lines.Length; i++) lines[i] = TextOf(rows.GetChild(i), "MissionText");
        return lines;
    }

    protected static void SaveGold(long _Gold)
    {
        GameGraph.Gold.Gold = _Gold;
        GameGraph.Gold.Save();
    }
}
