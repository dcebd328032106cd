/*
 * Keeps one BestMeter value per car and ground pair in the table marked Data5, each row keyed by
 * its own generated ID. GetByCarIDAndGroundID is the entry point: it loads every row and returns
 * the first match for the pair. On a miss it creates and saves a new row through Add, which
 * numbers it with GetNewID.
 */
using UnityEngine;
using System.Collections.Generic;

[DBTable("Data5")]
public class cCarGroundScoreEntity : cBaseEntity
{
    [DBField("ID", 0)]
    [IDField]
    public int ID;

    [DBField("CarID", 0)]
    public int CarID;

    [DBField("GroundID", 0)]
    public int GroundID;

    [DBField("BestMeter", 0)]
    public int BestMeter;


    public cCarGroundScoreEntity(int _ID) : base(_ID)
    {
    }


    public cCarGroundScoreEntity()
    {
    }


    public static cCarGroundScoreEntity Add(int _CarID, int _GroundID)
    {
        cCarGroundScoreEntity result = new cCarGroundScoreEntity();

        // BestMeter is not assigned here, so a new row starts with whatever value the fresh
        // instance holds.
        result.ID = GetNewID();
        result.CarID = _CarID;
        result.GroundID = _GroundID;

        result.Save();

        return result;
    }


    public static cCarGroundScoreEntity GetEntityByID(int _ID)
    {
        return (cCarGroundScoreEntity)GetEntityByID_ForBase(typeof(cCarGroundScoreEntity), _ID);
    }


    public static List<cCarGroundScoreEntity> GetAll()
    {
        List<cCarGroundScoreEntity> AllEntity = GetAll<cCarGroundScoreEntity>();

        return AllEntity;
    }


    /// <summary>
    /// This method never returns null, because a miss ends in Add, so even a lookup can write a
    /// row. The scan is linear, and on a miss the table is loaded a second time by GetNewID. If two
    /// rows share the pair, the first in GetAll's order wins.
    /// </summary>
    public static cCarGroundScoreEntity GetByCarIDAndGroundID(int _CarID, int _GroundID)
    {
        List<cCarGroundScoreEntity> AllEntity = GetAll<cCarGroundScoreEntity>();
        cCarGroundScoreEntity CarGroundScoreEntity = null;
        
        for (int i = 0; i < AllEntity.Count; i++)
        {
            if (AllEntity[i].CarID == _CarID && AllEntity[i].GroundID == _GroundID)
            {
                CarGroundScoreEntity = AllEntity[i];
                break;
            }
        }

        if (CarGroundScoreEntity == null)
        {
            CarGroundScoreEntity = Add(_CarID, _GroundID);
        }

        return CarGroundScoreEntity;

    }


    /// <summary>
    /// Takes the highest ID in the table and adds one: a highest ID of 7 gives 8. GetAll lists the
    /// rows in the table's order, not by ID. An empty table gives 1.
    /// </summary>
    public static int GetNewID()
    {
        List<cCarGroundScoreEntity> AllEntity = GetAll();

        int MaxID = 0;
        for (int i = 0; i < AllEntity.Count; i++)
        {
            MaxID = Mathf.Max(MaxID, AllEntity[i].ID);
        }
        return MaxID + 1;
    }
}
