/*
 * Describes one ground in the table marked Data4: a lock flag, a price, an image name, a BestMeter
 * value and a ranked flag. Add saves a ground built from the caller's values, and GetEntityByID
 * loads one.
 */
using UnityEngine;

[DBTable("Data4")]
public class cGroundEntity : cBaseEntity
{
    [DBField("ID", 0)]
    [IDField]
    public int ID;

    [DBField("Locked", true)]
    public bool Locked;

    [DBField("EnablePrice", 75000)]
    public int EnablePrice;

    [DBField("ImageName", "")]
    public string ImageName;

    [DBField("BestMeter", 0)]
    public int BestMeter;

    [DBField("IsRankedMap", false)]
    public bool IsRankedMap;


    public cGroundEntity(int _ID) : base(_ID)
    {
    }


    public cGroundEntity()
    {
    }


    /// <summary>
    /// The _RankedMap argument goes to IsRankedMap. BestMeter is not assigned and keeps the new
    /// instance's value.
    /// </summary>
    public static cGroundEntity Add(int _ID, bool _Locked, int _EnablePrice, string _ImageName, bool _RankedMap)
    {
        cGroundEntity result = new cGroundEntity();

        result.ID = _ID;
        result.Locked = _Locked;
        result.EnablePrice = _EnablePrice;
        result.ImageName = _ImageName;
        result.IsRankedMap = _RankedMap;

        result.Save();

        return result;
    }


    public static cGroundEntity GetEntityByID(int _ID)
    {
        return (cGroundEntity)GetEntityByID_ForBase(typeof(cGroundEntity), _ID);
    }
}
