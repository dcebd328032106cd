/*
 * Keeps settings in the single row with ID 1 of the table marked Data2. These cover music and
 * sound switches, a language code, the last chosen car and ground, a key count with a time stored
 * as text, gift counts, and tutorial and login flags. GetSettingEntity returns that row, creating
 * it through Add when it is missing.
 */
using UnityEngine;

[DBTable("Data2")]
public class cSettingEntity : cBaseEntity
{
    [IDField]
    [DBField("ID", 0)]
    public int ID;

    [DBField("MusicEnabled", true)]
    public bool MusicEnabled;

    [DBField("SoundEnabled", true)]
    public bool SoundEnabled;

    [DBField("LanguageCode", "en")]
    public string LanguageCode;

    [DBField("LastSelectedCarID", 1)]
    public int LastSelectedCarID;

    [DBField("LastSelectedGroundID", 1)]
    public int LastSelectedGroundID;

    [DBField("KeyCount", 10)]
    public int KeyCount;

    [DBField("LastKeyTime", "0")]
    public string LastKeyTime;

    [DBField("MeterMultiply", 1D)]
    public double MeterMultiply;

    [DBField("RocketLevel", 200)]
    public int RocketLevel;

    [DBField("MaxRocketLevel", 200)]
    public int MaxRocketLevel;

    [DBField("GhostDriverGift", 5)]
    public int GhostDriverGift;

    [DBField("ThornyWheelGift", 5)]
    public int ThornyWheelGift;

    [DBField("ReplacementFuelGift", 5)]
    public int ReplacementFuelGift;

    [DBField("ShowManuelGearTutorial", true)]
    public bool ShowManuelGearTutorial;

    [DBField("FacebookAnyLogined", false)]
    public bool FacebookAnyLogined;


    public cSettingEntity(int _ID) : base(_ID)
    {
    }


    public cSettingEntity()
    {
    }


    /// <summary>
    /// Only the music and sound switches, KeyCount and LastKeyTime are assigned, the last two to
    /// the same values their attributes list. Every other field keeps the new instance's value.
    /// </summary>
    public static cSettingEntity Add(int _ID, bool _MusicEnabled, bool _SoundEnabled)
    {
        cSettingEntity result = new cSettingEntity();

        result.ID = _ID;
        result.MusicEnabled = _MusicEnabled;
        result.SoundEnabled = _SoundEnabled;
        result.KeyCount = 10;
        result.LastKeyTime = "0";

        
        result.Save();

        return result;
    }


    public static cSettingEntity GetEntityByID(int _ID)
    {
        return (cSettingEntity)GetEntityByID_ForBase(typeof(cSettingEntity), _ID);
    }


    /// <summary>
    /// In GameGraph.DebugMode the stored row is deleted on each call and recreated by Add(1, true,
    /// true), so any saved choice is lost. Otherwise Add runs only when no row exists.
    /// </summary>
    public static cSettingEntity GetSettingEntity()
    {
        cSettingEntity result = GetEntityByID(1);

        if (result != null && GameGraph.DebugMode)
        {
            result.Delete();
            result = null;
        }

        if (result == null)
        {
            result = Add(1, true, true);
        }

        return result;
    }
}
