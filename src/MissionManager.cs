using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the missions in ID order and points GameGraph.CurrentMission at the first one not yet
/// complete. The targets are the cMissionsEntity rows (table Data7), written on the first start.
/// </summary>
public static class MissionManager
{
    public static List<cMission> MissionList = null;

    /// <summary>
    /// Needs GameGraph.Setting loaded; it reads no words, so it may run before the languages.
    /// </summary>
    public static void Initialize()
    {
        List<cMissionsEntity> __Entities = cBaseEntity.GetAll<cMissionsEntity>();

        #region DebugMode
        // As with the awards, debug mode starts the missions again from the first one.
        if (GameGraph.DebugMode)
        {
            for (int i = 0; i < __Entities.Count; i++)
            {
                __Entities[i].Delete();
            }
            __Entities.Clear();
        }
        #endregion

        if (__Entities.Count == 0)
        {
            CreateMissions();
            __Entities = cBaseEntity.GetAll<cMissionsEntity>();
        }

        // GetAll lists the rows in the table's order, not by ID.
        __Entities.Sort(delegate(cMissionsEntity _A, cMissionsEntity _B) { return _A.ID.CompareTo(_B.ID); });

        MissionList = new List<cMission>();
        for (int i = 0; i < __Entities.Count; i++)
        {
            MissionList.Add(new cMission(__Entities[i], GetMultiplier(__Entities[i].ID)));
        }

        SetCurrentMission();
    }

    /// <summary>
    /// The first mission not complete, or null when all are done.
    /// </summary>
    public static void SetCurrentMission()
    {
        GameGraph.CurrentMission = GetFirstNotComplete();
    }

    /// <summary>
    /// Also read by cMission, which moves on from a mission completed at an earlier check.
    /// </summary>
    public static cMission GetFirstNotComplete()
    {
        for (int i = 0; i < MissionList.Count; i++)
        {
            if (!MissionList[i].MissionsEntity.MissionComplete)
            {
                return MissionList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Each mission raises the meter multiplier by half: 1.5 for mission 1, 2 for mission 2.
    /// </summary>
    public static double GetMultiplier(int _ID)
    {
        return 1 + (_ID * 0.5);
    }

    /// <summary>
    /// The first-start set: a few missions, each a little harder. A field left at 0 is not a
    /// target.
    /// </summary>
    private static void CreateMissions()
    {
        cMissionsEntity __Mission = new cMissionsEntity();
        __Mission.ID = 1;
        __Mission.ScoreMeter = 300;
        __Mission.Save();

        __Mission = new cMissionsEntity();
        __Mission.ID = 2;
        __Mission.TakenGold = 500;
        __Mission.Save();

        __Mission = new cMissionsEntity();
        __Mission.ID = 3;
        __Mission.TotalAirTimeCount = 5;
        __Mission.TotalFlipCount = 1;
        __Mission.Save();

        __Mission = new cMissionsEntity();
        __Mission.ID = 4;
        __Mission.ScoreMeter = 1000;
        __Mission.TotalBackFlipCount = 2;
        __Mission.Save();

        __Mission = new cMissionsEntity();
        __Mission.ID = 5;
        __Mission.MaxAirMeter = 30;
        __Mission.InGhostDriverTotalFlip = 1;
        __Mission.Save();
    }
}
