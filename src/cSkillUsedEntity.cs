using UnityEngine;

/// <summary>
/// Which skills are bought and which are used, in the single row with ID 1. GameGraph copies these
/// flags at start-up and after each run; the Buy*Button scripts write them back.
/// </summary>
[DBTable("Data9")]
public class cSkillUsedEntity : cBaseEntity
{
    [IDField]
    [DBField("ID", 0)]
    public int ID;

    [DBField("IsBought_ReplacementFuel", false)]
    public bool IsBought_ReplacementFuel;

    [DBField("IsBought_FreeGhostDriver", false)]
    public bool IsBought_FreeGhostDriver;

    [DBField("IsBought_Rocket", false)]
    public bool IsBought_Rocket;

    [DBField("IsBought_ThornyWheel", false)]
    public bool IsBought_ThornyWheel;

    [DBField("IsUsed_ReplacementFuel", false)]
    public bool IsUsed_ReplacementFuel;

    [DBField("IsUsed_FreeGhostDriver", false)]
    public bool IsUsed_FreeGhostDriver;

    [DBField("IsUsed_Rocket", false)]
    public bool IsUsed_Rocket;

    [DBField("IsUsed_ThornyWheel", false)]
    public bool IsUsed_ThornyWheel;


    public cSkillUsedEntity(int _ID) : base(_ID)
    {
    }


    public cSkillUsedEntity()
    {
    }


    /// <summary>
    /// Returns the stored row, or creates it with no skill bought or used. In DebugMode the stored
    /// row is deleted first, so every skill is reset.
    /// </summary>
    public static cSkillUsedEntity GetSkillUsedEntity()
    {
        cSkillUsedEntity result = (cSkillUsedEntity)GetEntityByID_ForBase(typeof(cSkillUsedEntity), 1);

        if (result != null && GameGraph.DebugMode)
        {
            result.Delete();
            result = null;
        }

        if (result == null)
        {
            result = new cSkillUsedEntity();
            result.ID = 1;
            result.Save();
        }

        return result;
    }
}
