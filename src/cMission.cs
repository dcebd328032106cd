using System.Collections.Generic;

/// <summary>
/// One mission: a cMissionsEntity row whose non-zero fields are its targets. Each target is met
/// by the last run's value of the same name in GameGraph.
/// </summary>
public class cMission
{
    public cMissionsEntity MissionsEntity;

    /// <summary>
    /// The meter multiplier that completing this mission sets.
    /// </summary>
    public double SetMultiplierOnComplete;

    public cMission(cMissionsEntity _MissionsEntity, double _SetMultiplierOnComplete)
    {
        MissionsEntity = _MissionsEntity;
        SetMultiplierOnComplete = _SetMultiplierOnComplete;
    }

    /// <summary>
    /// Lists the targets against the last run. When all are met the mission is saved as complete
    /// and the multiplier is set and saved; it stays GameGraph.CurrentMission until the next check,
    /// so the caller still reads its multiplier beside its lines. The GameGraph values are per run,
    /// so this is meant for after a run.
    /// </summary>
    public List<tMissionString> ControlMission()
    {
        // A mission completed at an earlier check gives way to the next one here. The last one
        // stays current until the next MissionManager.Initialize, which finds none left.
        cMission __Next = MissionsEntity.MissionComplete ? MissionManager.GetFirstNotComplete() : null;
        if (__Next != null)
        {
            GameGraph.CurrentMission = __Next;
            return __Next.ControlMission();
        }

        cMissionsEntity E = MissionsEntity;
        List<tMissionString> result = new List<tMissionString>();

        AddTarget(result, "Mission_ScoreMeter", E.ScoreMeter, GameGraph.ScoreMeter);
        AddTarget(result, "Mission_Gold", E.TakenGold, GameGraph.TakenGold);
        AddTarget(result, "Mission_TotalAirTimeCount", E.TotalAirTimeCount, GameGraph.TotalAirTimeCount);
        AddTarget(result, "Mission_TotalBackFlipCount", E.TotalBackFlipCount, GameGraph.TotalBackFlipCount);
        AddTarget(result, "Mission_TotalFlipCount", E.TotalFlipCount, GameGraph.TotalFlipCount);
        AddTarget(result, "Mission_FlipSameTime", E.MaxFlipSameTime, GameGraph.MaxFlipSameTime);
        AddTarget(result, "Mission_BackFlipSameTime", E.MaxBackFlipSameTime, GameGraph.MaxBackFlipSameTime);
        AddTarget(result, "Mission_TotalAirPrice", E.TotalAirPrice, GameGraph.TotalAirPrice);
        AddTarget(result, "Mission_AirPrice", E.MaxAirPrice, GameGraph.MaxAirPrice);

        AddTarget(result, "Mission_NoGhostDriverTotalFlip", E.NoGhostDriverTotalFlip, GameGraph.NoGhostDriverTotalFlip);
        AddTarget(result, "Mission_NoGhostDriverMaxFlipCountSameTime", E.NoGhostDriverMaxFlipCountSameTime, GameGraph.NoGhostDriverMaxFlipCountSameTime);
        AddTarget(result, "Mission_NoGhostDriverMaxBackFlipCountSameTime", E.NoGhostDriverMaxBackFlipCountSameTime, GameGraph.NoGhostDriverMaxBackFlipCountSameTime);
        AddTarget(result, "Mission_NoGhostDriverTotalBackFlip", E.NoGhostDriverTotalBackFlip, GameGraph.NoGhostDriverTotalBackFlip);
        AddTarget(result, "Mission_NoGhostDriverTotalAirPrice", E.NoGhostDriverTotalAirPrice, GameGraph.NoGhostDriverTotalAirPrice);
        AddTarget(result, "Mission_NoGhostDriverMaxAirPrice", E.NoGhostDriverMaxAirPrice, GameGraph.NoGhostDriverMaxAirPrice);

        AddTarget(result, "Mission_InGhostDriverTotalFlip", E.InGhostDriverTotalFlip, GameGraph.InGhostDriverTotalFlip);
        AddTarget(result, "Mission_InGhostDriverMaxFlipCountSameTime", E.InGhostDriverMaxFlipCountSameTime, GameGraph.InGhostDriverMaxFlipCountSameTime);
        AddTarget(result, "Mission_InGhostDriverMaxBackFlipCountSameTime", E.InGhostDriverMaxBackFlipCountSameTime, GameGraph.InGhostDriverMaxBackFlipCountSameTime);
        AddTarget(result, "Mission_InGhostDriverTotalBackFlip", E.InGhostDriverTotalBackFlip, GameGraph.InGhostDriverTotalBackFlip);
        AddTarget(result, "Mission_InGhostDriverTotalAirPrice", E.InGhostDriverTotalAirPrice, GameGraph.InGhostDriverTotalAirPrice);
        AddTarget(result, "Mission_InGhostDriverMaxAirPrice", E.InGhostDriverMaxAirPrice, GameGraph.InGhostDriverMaxAirPrice);

        AddTarget(result, "Mission_AirMeter", E.MaxAirMeter, GameGraph.MaxAirMeter);
        // OutOfFuel_DeadCount and NeckFliped_DeadCount have no Mission_ word and no per-run count
        // in GameGraph, so they are not targets.

        if (!E.MissionComplete)
        {
            bool __AllComplate = true;
            for (int i = 0; i < result.Count; i++)
            {
                if (!result[i].Complate)
                {
                    __AllComplate = false;
                }
            }

            if (__AllComplate)
            {
                E.MissionComplete = true;
                E.Save();

                GameGraph.Setting.MeterMultiply = SetMultiplierOnComplete;
                GameGraph.Setting.Save();
            }
        }

        return result;
    }

    /// <summary>
    /// A target of 0 is not part of the mission.
    /// </summary>
    private void AddTarget(List<tMissionString> _List, string _WordCode, long _Target, long _Value)
    {
        if (_Target > 0)
        {
            _List.Add(new tMissionString(_WordCode, _Target, _Value));
        }
    }
}
