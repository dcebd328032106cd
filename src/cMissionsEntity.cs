/*
 * Holds mission counters in the table marked Data7, one row per ID. It keeps totals and best
 * single values for flips, back flips and air price, first overall and again in separate
 * NoGhostDriver and InGhostDriver sets. It also holds air time, air distance, score, gold taken
 * and two death counts. In this file no method changes a counter after creation; Add saves a row
 * from a full argument list and GetEntityByID reads one back.
 */
using UnityEngine;

[DBTable("Data7")]
public class cMissionsEntity : cBaseEntity
{
    [IDField]
    [DBField("ID", 0)]
    public int ID;

    [DBField("MissionComplete", false)]
    public bool MissionComplete;

    [DBField("ScoreMeter", 0)]
    public int ScoreMeter;

    /// <summary>
    /// The gold and air price fields are long while the counts are int, the same long type used by
    /// cGoldEntity.Gold.
    /// </summary>
    [DBField("TakenGold", 0)]
    public long TakenGold;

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


    [DBField("TotalAirPrice", 0)]
    public long TotalAirPrice;


    [DBField("MaxAirPrice", 0)]
    public long MaxAirPrice;


    /// <summary>
    /// The NoGhostDriver and InGhostDriver sets repeat the same six measures. Their flip totals are
    /// named TotalFlip, while the matching Add parameters end in TotalFlipCount.
    /// </summary>
    [DBField("NoGhostDriverTotalFlip", 0)]
    public int NoGhostDriverTotalFlip;


    [DBField("NoGhostDriverMaxFlipCountSameTime", 0)]
    public int NoGhostDriverMaxFlipCountSameTime;


    [DBField("NoGhostDriverMaxBackFlipCountSameTime", 0)]
    public int NoGhostDriverMaxBackFlipCountSameTime;


    [DBField("NoGhostDriverTotalBackFlip", 0)]
    public int NoGhostDriverTotalBackFlip;


    [DBField("NoGhostDriverTotalAirPrice", 0)]
    public long NoGhostDriverTotalAirPrice;


    [DBField("NoGhostDriverMaxAirPrice", 0)]
    public long NoGhostDriverMaxAirPrice;


    [DBField("InGhostDriverTotalFlip", 0)]
    public int InGhostDriverTotalFlip;


    [DBField("InGhostDriverMaxFlipCountSameTime", 0)]
    public int InGhostDriverMaxFlipCountSameTime;


    [DBField("InGhostDriverMaxBackFlipCountSameTime", 0)]
    public int InGhostDriverMaxBackFlipCountSameTime;


    [DBField("InGhostDriverTotalBackFlip", 0)]
    public int InGhostDriverTotalBackFlip;


    [DBField("InGhostDriverTotalAirPrice", 0)]
    public long InGhostDriverTotalAirPrice;


    [DBField("InGhostDriverMaxAirPrice", 0)]
    public long InGhostDriverMaxAirPrice;

    
    [DBField("MaxAirMeter", 0)]
    public int MaxAirMeter;


    [DBField("OutOfFuel_DeadCount", 0)]
    public int OutOfFuel_DeadCount;

    
    [DBField("NeckFliped_DeadCount", 0)]
    public int NeckFliped_DeadCount;


    public cMissionsEntity(int _ID) : base(_ID)
    {
    }


    public cMissionsEntity()
    {
    }


    /// <summary>
    /// Takes 26 positional arguments. Each ghost-driver set lists total flips, max flips, max back
    /// flips, total back flips, total air price and max air price. That order differs from the
    /// overall set above, which starts with total back flips. Arguments therefore cannot be copied
    /// from one set to the other in the same order, and swapped neighbours of the same type compile
    /// without error.
    /// </summary>
    public static cMissionsEntity Add(int _ID, bool _MissionComplate, int _ScoreMeter, long _TakenGold, int _TotalAirTimeCount, int _TotalBackFlipCount, int _TotalFlipCount, int _MaxFlipSameTime, int _MaxBackFlipSameTime, long _TotalAirPrice, long _MaxAirPrice, int _NoGhostDriverTotalFlipCount, int _NoGhostDriverMaxFlipCountSameTime, int _NoGhostDriverMaxBackFlipCountSameTime, int _NoGhostDriverTotalBackFlip, long _NoGhostDriverTotalAirPrice, long _NoGhostDriverMaxAirPrice, int _InGhostDriverTotalFlipCount, int _InGhostDriverMaxFlipCountSameTime, int _InGhostDriverMaxBackFlipCountSameTime, int _InGhostDriverTotalBackFlip, long _InGhostDriverTotalAirPrice, long _InGhostDriverMaxAirPrice, int _MaxAirMeter, int _OutOfFuel_DeadCount, int _NeckFliped_DeadCount)
    {
        cMissionsEntity result = new cMissionsEntity();

        result.ID = _ID;
        // The parameter is spelled _MissionComplate, but it fills MissionComplete.
        result.MissionComplete = _MissionComplate;
        result.ScoreMeter = _ScoreMeter;
        result.TakenGold = _TakenGold;
        result.TotalAirTimeCount = _TotalAirTimeCount;
        result.TotalBackFlipCount = _TotalBackFlipCount;
        result.TotalFlipCount = _TotalFlipCount;
        result.MaxFlipSameTime = _MaxFlipSameTime;
        result.MaxBackFlipSameTime = _MaxBackFlipSameTime;
        result.TotalAirPrice = _TotalAirPrice;
        result.MaxAirPrice = _MaxAirPrice;
        result.NoGhostDriverTotalFlip = _NoGhostDriverTotalFlipCount;
        result.NoGhostDriverMaxFlipCountSameTime = _NoGhostDriverMaxFlipCountSameTime;
        result.NoGhostDriverMaxBackFlipCountSameTime = _NoGhostDriverMaxBackFlipCountSameTime;
        result.NoGhostDriverTotalBackFlip = _NoGhostDriverTotalBackFlip;
        result.NoGhostDriverTotalAirPrice = _NoGhostDriverTotalAirPrice;
        result.NoGhostDriverMaxAirPrice = _NoGhostDriverMaxAirPrice;
        result.InGhostDriverTotalFlip = _InGhostDriverTotalFlipCount;
        result.InGhostDriverMaxFlipCountSameTime = _InGhostDriverMaxFlipCountSameTime;
        result.InGhostDriverMaxBackFlipCountSameTime = _InGhostDriverMaxBackFlipCountSameTime;
        result.InGhostDriverTotalBackFlip = _InGhostDriverTotalBackFlip;
        result.InGhostDriverTotalAirPrice = _InGhostDriverTotalAirPrice;
        result.InGhostDriverMaxAirPrice = _InGhostDriverMaxAirPrice;
        result.MaxAirMeter = _MaxAirMeter;
        result.OutOfFuel_DeadCount = _OutOfFuel_DeadCount;
        result.NeckFliped_DeadCount = _NeckFliped_DeadCount;
        result.Save();

        return result;
    }


    /// <summary>
    /// A null result from the base lookup passes through the cast as null, and a row of another
    /// type throws InvalidCastException.
    /// </summary>
    public static cMissionsEntity GetEntityByID(int _ID)
    {
        return (cMissionsEntity)GetEntityByID_ForBase(typeof(cMissionsEntity), _ID);
    }
}
