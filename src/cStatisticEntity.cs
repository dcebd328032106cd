using UnityEngine;

/// <summary>
/// Lifetime statistics of every run, in the single row with ID 1. Total* fields are sums and Max*
/// fields the best single run; the NoGhostDriver and InGhostDriver fields count outside and inside
/// fire mode apart.
/// </summary>
[DBTable("Data6")]
public class cStatisticEntity : cBaseEntity
{
    [IDField]
    [DBField("ID", 0)]
    public int ID;

    [DBField("ScoreMeter", 0)]
    public int ScoreMeter;

    [DBField("TotalAirTimeCount", 0)]
    public int TotalAirTimeCount;

    [DBField("TotalBackFlipCount", 0)]
    public int TotalBackFlipCount;

    [DBField("TotalFlipCount", 0)]
    public int TotalFlipCount;

    [DBField("MaxFlipSameTime", 0)]
    public int MaxFlipSameTime;

    [DBField("MaxBackFlipSameTime", 0)]
    public int MaxBackFlipSameTime;

    [DBField("MaxAirMeter", 0)]
    public int MaxAirMeter;

    [DBField("OutOfFuel_DeadCount", 0)]
    public int OutOfFuel_DeadCount;

    [DBField("NeckFliped_DeadCount", 0)]
    public int NeckFliped_DeadCount;

    [DBField("UsedKeyCount", 0)]
    public int UsedKeyCount;

    [DBField("TakenGold", 0L)]
    public long TakenGold;

    [DBField("TotalAirPrice", 0L)]
    public long TotalAirPrice;

    [DBField("MaxAirPrice", 0L)]
    public long MaxAirPrice;

    [DBField("NoGhostDriverTotalFlipCount", 0)]
    public int NoGhostDriverTotalFlipCount;

    [DBField("NoGhostDriverMaxFlipCountSameTime", 0)]
    public int NoGhostDriverMaxFlipCountSameTime;

    [DBField("NoGhostDriverMaxBackFlipCountSameTime", 0)]
    public int NoGhostDriverMaxBackFlipCountSameTime;

    [DBField("NoGhostDriverTotalBackFlip", 0)]
    public int NoGhostDriverTotalBackFlip;

    [DBField("NoGhostDriverTotalAirPrice", 0L)]
    public long NoGhostDriverTotalAirPrice;

    [DBField("NoGhostDriverMaxAirPrice", 0L)]
    public long NoGhostDriverMaxAirPrice;

    [DBField("InGhostDriverTotalFlipCount", 0)]
    public int InGhostDriverTotalFlipCount;

    [DBField("InGhostDriverMaxFlipCountSameTime", 0)]
    public int InGhostDriverMaxFlipCountSameTime;

    [DBField("InGhostDriverMaxBackFlipCountSameTime", 0)]
    public int InGhostDriverMaxBackFlipCountSameTime;

    [DBField("InGhostDriverTotalBackFlip", 0)]
    public int InGhostDriverTotalBackFlip;

    [DBField("InGhostDriverTotalAirPrice", 0L)]
    public long InGhostDriverTotalAirPrice;

    [DBField("InGhostDriverMaxAirPrice", 0L)]
    public long InGhostDriverMaxAirPrice;


    public cStatisticEntity(int _ID) : base(_ID)
    {
    }


    public cStatisticEntity()
    {
    }


    /// <summary>
    /// Returns the stored row, or creates it with every counter at 0. In DebugMode the stored row
    /// is deleted first, so the statistics start again from 0.
    /// </summary>
    public static cStatisticEntity GetStatisticEntity()
    {
        cStatisticEntity result = (cStatisticEntity)GetEntityByID_ForBase(typeof(cStatisticEntity), 1);

        if (result != null && GameGraph.DebugMode)
        {
            result.Delete();
            result = null;
        }

        if (result == null)
        {
            result = new cStatisticEntity();
            result.ID = 1;
            result.Save();
        }

        return result;
    }
}
