/*
 * Stores a gold amount as a long in the single row with ID 1 of the table marked Data3.
 * GetGoldEntity returns that row, creating it with zero gold when it is missing.
 */
using UnityEngine;

[DBTable("Data3")]
public class cGoldEntity : cBaseEntity
{
    [IDField]
    [DBField("ID", 0)]
    public int ID;

    [DBField("Gold", 0)]
    public long Gold;


    public cGoldEntity(int _ID) : base(_ID) { }
    public cGoldEntity() { }


    public string GoldToString()
    {
        return UIUtils.GoldToString(Gold);
    }
    

    public static cGoldEntity Add(int _ID, long _Gold)
    {
        cGoldEntity result = new cGoldEntity();

        result.ID = _ID;
        result.Gold = _Gold;

        result.Save();

        return result;
    }


    public static cGoldEntity GetEntityByID(int _ID)
    {
        return (cGoldEntity)GetEntityByID_ForBase(typeof(cGoldEntity), _ID);
    }


    /// <summary>
    /// In GameGraph.DebugMode an existing row is deleted and replaced by Add(1, 0) on every call,
    /// so gold always reads 0. Outside debug mode a row is created only when none exists.
    /// </summary>
    public static cGoldEntity GetGoldEntity()
    {
        cGoldEntity result = GetEntityByID(1);

        if (result != null && GameGraph.DebugMode)
        {
            result.Delete();
            result = null;
        }

        if (result == null && GameGraph.DebugMode)
        {
            result = Add(1, 0);
        }

        else if (result == null)
        {
            result = Add(1, 0);
        }

        return result;
    }
}
