/*
 * Holds one car's row in the table marked Data1: a lock flag, a price, an image name, base and
 * maximum tuning values, how many upgrade levels each value has and which level is reached, and a
 * set of ratios with GhostDriver in their names. Add builds a car from a full argument list and
 * saves it. Update overwrites the tuning, level-count and ratio columns of an existing instance
 * and saves it. GetEntityByID reads a car back through the base class lookup.
 * GetCurrentFuelTankTime is the one method that derives a value, interpolating the fuel tank
 * seconds from the current level.
 */
using UnityEngine;

/// <summary>
/// The values written in the DBField attributes are not C# initializers. Add assigns every field
/// explicitly, so the row it saves takes its values from the arguments and not from those attribute
/// values.
/// </summary>
[DBTable("Data1")]
public class cCarEntity : cBaseEntity
{
    /// <summary>
    /// Add takes this value from the caller and does not generate it, so two Add calls with one ID
    /// build two instances with the same key.
    /// </summary>
    [DBField("ID", 0)]
    [IDField]
    public int ID;

    [DBField("Locked", true)]
    public bool Locked;

    [DBField("EnablePrice", 75000)]
    public int EnablePrice;

    [DBField("ImageName", "")]
    public string ImageName;

    [DBField("UseFourmatic", true)]
    public bool UseFourmatic;

    /// <summary>
    /// Base*, Max* and Max*_Level form one triple per setting, with a matching Current*_Level
    /// further down. In this file only the fuel triple is read, by GetCurrentFuelTankTime, where
    /// the Base value is the result at level 1.
    /// </summary>
    [DBField("BaseMotorTorque", 10000000)]
    public int BaseMotorTorque;

    [DBField("BaseMotorSpeed", 2000)]
    public int BaseMotorSpeed;

    /// <summary>
    /// Torque, speed and fuel are int while the other settings are double, so the arguments to Add
    /// and Update must keep those types in the same positions.
    /// </summary>
    [DBField("BaseWheelFriction", 2)]
    public double BaseWheelFriction;

    [DBField("BaseFourMaticFrictionRatio", 1)]
    public double BaseFourMaticFrictionRatio;

    [DBField("BaseSuspensionRatio", 1)]
    public double BaseSuspensionRatio;

    [DBField("BaseAirRotationSpeed", 80)]
    public double BaseAirRotationSpeed;

    [DBField("BaseAirRotationResponsInc", 0.2)]
    public double BaseAirRotationResponsInc;

    [DBField("BaseGroundRotationSpeed", 80)]
    public double BaseGroundRotationSpeed;

    [DBField("BaseGroundRotationResponsInc", 0.1)]
    public double BaseGroundRotationResponsInc;

    /// <summary>
    /// This is the result of GetCurrentFuelTankTime at level 1. With the listed 60 and 180, level 1
    /// gives 60 seconds.
    /// </summary>
    [DBField("BaseFuelTankSecond", 60)]
    public int BaseFuelTankSecond;

    [DBField("MaxMotorTorque", 10000000)]
    public int MaxMotorTorque;

    [DBField("MaxMotorSpeed", 2000)]
    public int MaxMotorSpeed;

    [DBField("MaxWheelFriction", 2)]
    public double MaxWheelFriction;

    [DBField("MaxFourMaticFrictionRatio", 1)]
    public double MaxFourMaticFrictionRatio;

    [DBField("MaxSuspensionRatio", 1)]
    public double MaxSuspensionRatio;

    [DBField("MaxAirRotationSpeed", 80)]
    public double MaxAirRotationSpeed;

    [DBField("MaxAirRotationResponsInc", 0.2)]
    public double MaxAirRotationResponsInc;

    [DBField("MaxGroundRotationSpeed", 80)]
    public double MaxGroundRotationSpeed;

    [DBField("MaxGroundRotationResponsInc", 0.1)]
    public double MaxGroundRotationResponsInc;

    /// <summary>
    /// This is the result when CurrentFuelTankSecond_Level equals MaxFuelTankSecond_Level. A value
    /// below BaseFuelTankSecond makes the time fall as the level rises.
    /// </summary>
    [DBField("MaxFuelTankSecond", 180)]
    public int MaxFuelTankSecond;

    [DBField("MaxMotorTorque_Level", 15)]
    public int MaxMotorTorque_Level;

    [DBField("MaxMotorSpeed_Level", 15)]
    public int MaxMotorSpeed_Level;

    [DBField("MaxWheelFriction_Level", 15)]
    public int MaxWheelFriction_Level;

    [DBField("MaxFourMaticFrictionRatio_Level", 15)]
    public int MaxFourMaticFrictionRatio_Level;

    [DBField("MaxSuspensionRatio_Level", 15)]
    public int MaxSuspensionRatio_Level;

    [DBField("MaxAirRotationSpeed_Level", 15)]
    public int MaxAirRotationSpeed_Level;

    [DBField("MaxAirRotationResponsInc_Level", 15)]
    public int MaxAirRotationResponsInc_Level;

    [DBField("MaxGroundRotationSpeed_Level", 15)]
    public int MaxGroundRotationSpeed_Level;

    [DBField("MaxGroundRotationResponsInc_Level", 15)]
    public int MaxGroundRotationResponsInc_Level;

    /// <summary>
    /// Levels count from 1, so 15 levels give 14 equal steps between BaseFuelTankSecond and
    /// MaxFuelTankSecond. With 1 the float division by zero yields infinity or NaN instead of
    /// throwing.
    /// </summary>
    [DBField("MaxFuelTankSecond_Level", 15)]
    public int MaxFuelTankSecond_Level;

    /// <summary>
    /// Add sets the Current*_Level values, but Update does not assign them, so Update leaves
    /// whatever levels the instance already holds.
    /// </summary>
    [DBField("CurrentMotorTorque_Level", 1)]
    public int CurrentMotorTorque_Level;

    [DBField("CurrentMotorSpeed_Level", 1)]
    public int CurrentMotorSpeed_Level;

    [DBField("CurrentWheelFriction_Level", 1)]
    public int CurrentWheelFriction_Level;

    [DBField("CurrentFourMaticFrictionRatio_Level", 1)]
    public int CurrentFourMaticFrictionRatio_Level;

    [DBField("CurrentSuspensionRatio_Level", 1)]
    public int CurrentSuspensionRatio_Level;

    [DBField("CurrentAirRotationSpeed_Level", 1)]
    public int CurrentAirRotationSpeed_Level;

    [DBField("CurrentAirRotationResponsInc_Level", 1)]
    public int CurrentAirRotationResponsInc_Level;

    [DBField("CurrentGroundRotationSpeed_Level", 1)]
    public int CurrentGroundRotationSpeed_Level;

    [DBField("CurrentGroundRotationResponsInc_Level", 1)]
    public int CurrentGroundRotationResponsInc_Level;

    /// <summary>
    /// GetCurrentFuelTankTime does not clamp this level. Level 16 with the listed values
    /// extrapolates to about 188.6 seconds, past MaxFuelTankSecond, and level 0 gives about 51.4,
    /// below BaseFuelTankSecond.
    /// </summary>
    [DBField("CurrentFuelTankSecond_Level", 1)]
    public int CurrentFuelTankSecond_Level;

    /// <summary>
    /// There are nine ratio fields, one for each tuning setting except the fuel tank. Nothing in
    /// this file reads them.
    /// </summary>
    [DBField("GhostDriverMotorTorque_Ratio", 1)]
    public double GhostDriverMotorTorque_Ratio;

    [DBField("GhostDriverMotorSpeed_Ratio", 1)]
    public double GhostDriverMotorSpeed_Ratio;

    [DBField("GhostDriverWheelFriction_Ratio", 1)]
    public double GhostDriverWheelFriction_Ratio;

    [DBField("GhostDriverFourMaticFrictionRatio_Ratio", 1)]
    public double GhostDriverFourMaticFrictionRatio_Ratio;

    [DBField("GhostDriverSuspensionRatio_Ratio", 1)]
    public double GhostDriverSuspensionRatio_Ratio;

    [DBField("GhostDriverAirRotationSpeed_Ratio", 1)]
    public double GhostDriverAirRotationSpeed_Ratio;

    [DBField("GhostDriverAirRotationResponsInc_Ratio", 1)]
    public double GhostDriverAirRotationResponsInc_Ratio;

    [DBField("GhostDriverGroundRotationSpeed_Ratio", 1)]
    public double GhostDriverGroundRotationSpeed_Ratio;

    [DBField("GhostDriverGroundRotationResponsInc_Ratio", 1)]
    public double GhostDriverGroundRotationResponsInc_Ratio;


    /// <summary>
    /// Hands the ID to cBaseEntity. Add uses the parameterless constructor instead and sets the ID
    /// field directly.
    /// </summary>
    public cCarEntity(int _ID) : base(_ID)
    {
    }


    public cCarEntity()
    {
    }


    /// <summary>
    /// Creates, fills and saves a car in one call. Its 54 positional arguments follow the field
    /// order, and many neighbours share a type, so two swapped ints or doubles still compile and
    /// land in the wrong columns.
    /// </summary>
    public static cCarEntity Add(int _ID, bool _Locked, int _EnablePrice, string _ImageName, bool _UseFourmatic, int _BaseMotorTorque, int _BaseMotorSpeed, double _BaseWheelFriction, double _BaseFourMaticFrictionRatio, double _BaseSuspensionRatio, double _BaseAirRotationSpeed, double _BaseAirRotationResponsInc, double _BaseGroundRotationSpeed, double _BaseGroundRotationResponsInc, int _BaseFuelTankSecond, int _MaxMotorTorque, int _MaxMotorSpeed, double _MaxWheelFriction, double _MaxFourMaticFrictionRatio, double _MaxSuspensionRatio, double _MaxAirRotationSpeed, double _MaxAirRotationResponsInc, double _MaxGroundRotationSpeed, double _MaxGroundRotationResponsInc, int _MaxFuelTankSecond, int _MaxMotorTorque_Level, int _MaxMotorSpeed_Level, int _MaxWheelFriction_Level, int _MaxFourMaticFrictionRatio_Level, int _MaxSuspensionRatio_Level, int _MaxAirRotationSpeed_Level, int _MaxAirRotationResponsInc_Level, int _MaxGroundRotationSpeed_Level, int _MaxGroundRotationResponsInc_Level, int _MaxFuelTankSecond_Level, int _CurrentMotorTorque_Level, int _CurrentMotorSpeed_Level, int _CurrentWheelFriction_Level, int _CurrentFourMaticFrictionRatio_Level, int _CurrentSuspensionRatio_Level, int _CurrentAirRotationSpeed_Level, int _CurrentAirRotationResponsInc_Level, int _CurrentGroundRotationSpeed_Level, int _CurrentGroundRotationResponsInc_Level, int _CurrentFuelTankSecond_Level, double _GhostDriverMotorTorque_Ratio, double _GhostDriverMotorSpeed_Ratio, double _GhostDriverWheelFriction_Ratio, double _GhostDriverFourMaticFrictionRatio_Ratio, double _GhostDriverSuspensionRatio_Ratio, double _GhostDriverAirRotationSpeed_Ratio, double _GhostDriverAirRotationResponsInc_Ratio, double _GhostDriverGroundRotationSpeed_Ratio, double _GhostDriverGroundRotationResponsInc_Ratio)
    {
        cCarEntity construct = new cCarEntity();
        construct.ID = _ID;
        construct.Locked = _Locked;
        construct.EnablePrice = _EnablePrice;
        construct.ImageName = _ImageName;

        construct.UseFourmatic = _UseFourmatic;
        construct.BaseMotorTorque = _BaseMotorTorque;
        construct.BaseMotorSpeed = _BaseMotorSpeed;
        construct.BaseWheelFriction = _BaseWheelFriction;
        construct.BaseFourMaticFrictionRatio = _BaseFourMaticFrictionRatio;
        construct.BaseSuspensionRatio = _BaseSuspensionRatio;
        construct.BaseAirRotationSpeed = _BaseAirRotationSpeed;
        construct.BaseAirRotationResponsInc = _BaseAirRotationResponsInc;
        construct.BaseGroundRotationSpeed = _BaseGroundRotationSpeed;
        construct.BaseGroundRotationResponsInc = _BaseGroundRotationResponsInc;
        construct.BaseFuelTankSecond = _BaseFuelTankSecond;
        construct.MaxMotorTorque = _MaxMotorTorque;
        construct.MaxMotorSpeed = _MaxMotorSpeed;
        construct.MaxWheelFriction = _MaxWheelFriction;
        construct.MaxFourMaticFrictionRatio = _MaxFourMaticFrictionRatio;
        construct.MaxSuspensionRatio = _MaxSuspensionRatio;
        construct.MaxAirRotationSpeed = _MaxAirRotationSpeed;
        construct.MaxAirRotationResponsInc = _MaxAirRotationResponsInc;
        construct.MaxGroundRotationSpeed = _MaxGroundRotationSpeed;
        construct.MaxGroundRotationResponsInc = _MaxGroundRotationResponsInc;
        construct.MaxFuelTankSecond = _MaxFuelTankSecond;
        construct.MaxMotorTorque_Level = _MaxMotorTorque_Level;
        construct.MaxMotorSpeed_Level = _MaxMotorSpeed_Level;
        construct.MaxWheelFriction_Level = _MaxWheelFriction_Level;
        construct.MaxFourMaticFrictionRatio_Level = _MaxFourMaticFrictionRatio_Level;
        construct.MaxSuspensionRatio_Level = _MaxSuspensionRatio_Level;
        construct.MaxAirRotationSpeed_Level = _MaxAirRotationSpeed_Level;
        construct.MaxAirRotationResponsInc_Level = _MaxAirRotationResponsInc_Level;
        construct.MaxGroundRotationSpeed_Level = _MaxGroundRotationSpeed_Level;
        construct.MaxGroundRotationResponsInc_Level = _MaxGroundRotationResponsInc_Level;
        construct.MaxFuelTankSecond_Level = _MaxFuelTankSecond_Level;
        construct.CurrentMotorTorque_Level = _CurrentMotorTorque_Level;
        construct.CurrentMotorSpeed_Level = _CurrentMotorSpeed_Level;
        construct.CurrentWheelFriction_Level = _CurrentWheelFriction_Level;
        construct.CurrentFourMaticFrictionRatio_Level = _CurrentFourMaticFrictionRatio_Level;
        construct.CurrentSuspensionRatio_Level = _CurrentSuspensionRatio_Level;
        construct.CurrentAirRotationSpeed_Level = _CurrentAirRotationSpeed_Level;
        construct.CurrentAirRotationResponsInc_Level = _CurrentAirRotationResponsInc_Level;
        construct.CurrentGroundRotationSpeed_Level = _CurrentGroundRotationSpeed_Level;
        construct.CurrentGroundRotationResponsInc_Level = _CurrentGroundRotationResponsInc_Level;
        construct.CurrentFuelTankSecond_Level = _CurrentFuelTankSecond_Level;
        construct.GhostDriverMotorTorque_Ratio = _GhostDriverMotorTorque_Ratio;
        construct.GhostDriverMotorSpeed_Ratio = _GhostDriverMotorSpeed_Ratio;
        construct.GhostDriverWheelFriction_Ratio = _GhostDriverWheelFriction_Ratio;
        construct.GhostDriverFourMaticFrictionRatio_Ratio = _GhostDriverFourMaticFrictionRatio_Ratio;
        construct.GhostDriverSuspensionRatio_Ratio = _GhostDriverSuspensionRatio_Ratio;
        construct.GhostDriverAirRotationSpeed_Ratio = _GhostDriverAirRotationSpeed_Ratio;
        construct.GhostDriverAirRotationResponsInc_Ratio = _GhostDriverAirRotationResponsInc_Ratio;
        construct.GhostDriverGroundRotationSpeed_Ratio = _GhostDriverGroundRotationSpeed_Ratio;
        construct.GhostDriverGroundRotationResponsInc_Ratio = _GhostDriverGroundRotationResponsInc_Ratio;

        // Save runs once, after every field is assigned, so it is given the complete row.
        construct.Save();

        return construct;
    }


    /// <summary>
    /// Overwrites UseFourmatic and every Base, Max, Max*_Level and GhostDriver ratio on the given
    /// instance, saves it and returns that same object. ID, Locked, EnablePrice, ImageName and the
    /// Current*_Level values keep what _Car already holds. A null _Car throws
    /// NullReferenceException at the first assignment, before anything is saved.
    /// </summary>
    public static cCarEntity Update(cCarEntity _Car, bool _Locked, int _EnablePrice, string _ImageName, bool _UseFourmatic, int _BaseMotorTorque, int _BaseMotorSpeed, double _BaseWheelFriction, double _BaseFourMaticFrictionRatio, double _BaseSuspensionRatio, double _BaseAirRotationSpeed, double _BaseAirRotationResponsInc, double _BaseGroundRotationSpeed, double _BaseGroundRotationResponsInc, int _BaseFuelTankSecond, int _MaxMotorTorque, int _MaxMotorSpeed, double _MaxWheelFriction, double _MaxFourMaticFrictionRatio, double _MaxSuspensionRatio, double _MaxAirRotationSpeed, double _MaxAirRotationResponsInc, double _MaxGroundRotationSpeed, double _MaxGroundRotationResponsInc, int _MaxFuelTankSecond, int _MaxMotorTorque_Level, int _MaxMotorSpeed_Level, int _MaxWheelFriction_Level, int _MaxFourMaticFrictionRatio_Level, int _MaxSuspensionRatio_Level, int _MaxAirRotationSpeed_Level, int _MaxAirRotationResponsInc_Level, int _MaxGroundRotationSpeed_Level, int _MaxGroundRotationResponsInc_Level, int _MaxFuelTankSecond_Level, int _CurrentMotorTorque_Level, int _CurrentMotorSpeed_Level, int _CurrentWheelFriction_Level, int _CurrentFourMaticFrictionRatio_Level, int _CurrentSuspensionRatio_Level, int _CurrentAirRotationSpeed_Level, int _CurrentAirRotationResponsInc_Level, int _CurrentGroundRotationSpeed_Level, int _CurrentGroundRotationResponsInc_Level, int _CurrentFuelTankSecond_Level, double _GhostDriverMotorTorque_Ratio, double _GhostDriverMotorSpeed_Ratio, double _GhostDriverWheelFriction_Ratio, double _GhostDriverFourMaticFrictionRatio_Ratio, double _GhostDriverSuspensionRatio_Ratio, double _GhostDriverAirRotationSpeed_Ratio, double _GhostDriverAirRotationResponsInc_Ratio, double _GhostDriverGroundRotationSpeed_Ratio, double _GhostDriverGroundRotationResponsInc_Ratio)
    {
        _Car.UseFourmatic = _UseFourmatic;
        _Car.BaseMotorTorque = _BaseMotorTorque;
        _Car.BaseMotorSpeed = _BaseMotorSpeed;
        _Car.BaseWheelFriction = _BaseWheelFriction;
        _Car.BaseFourMaticFrictionRatio = _BaseFourMaticFrictionRatio;
        _Car.BaseSuspensionRatio = _BaseSuspensionRatio;
        _Car.BaseAirRotationSpeed = _BaseAirRotationSpeed;
        _Car.BaseAirRotationResponsInc = _BaseAirRotationResponsInc;
        _Car.BaseGroundRotationSpeed = _BaseGroundRotationSpeed;
        _Car.BaseGroundRotationResponsInc = _BaseGroundRotationResponsInc;
        _Car.BaseFuelTankSecond = _BaseFuelTankSecond;
        _Car.MaxMotorTorque = _MaxMotorTorque;
        _Car.MaxMotorSpeed = _MaxMotorSpeed;
        _Car.MaxWheelFriction = _MaxWheelFriction;
        _Car.MaxFourMaticFrictionRatio = _MaxFourMaticFrictionRatio;
        _Car.MaxSuspensionRatio = _MaxSuspensionRatio;
        _Car.MaxAirRotationSpeed = _MaxAirRotationSpeed;
        _Car.MaxAirRotationResponsInc = _MaxAirRotationResponsInc;
        _Car.MaxGroundRotationSpeed = _MaxGroundRotationSpeed;
        _Car.MaxGroundRotationResponsInc = _MaxGroundRotationResponsInc;
        _Car.MaxFuelTankSecond = _MaxFuelTankSecond;
        _Car.MaxMotorTorque_Level = _MaxMotorTorque_Level;
        _Car.MaxMotorSpeed_Level = _MaxMotorSpeed_Level;
        _Car.MaxWheelFriction_Level = _MaxWheelFriction_Level;
        _Car.MaxFourMaticFrictionRatio_Level = _MaxFourMaticFrictionRatio_Level;
        _Car.MaxSuspensionRatio_Level = _MaxSuspensionRatio_Level;
        _Car.MaxAirRotationSpeed_Level = _MaxAirRotationSpeed_Level;
        _Car.MaxAirRotationResponsInc_Level = _MaxAirRotationResponsInc_Level;
        _Car.MaxGroundRotationSpeed_Level = _MaxGroundRotationSpeed_Level;
        _Car.MaxGroundRotationResponsInc_Level = _MaxGroundRotationResponsInc_Level;
        _Car.MaxFuelTankSecond_Level = _MaxFuelTankSecond_Level;
        _Car.GhostDriverMotorTorque_Ratio = _GhostDriverMotorTorque_Ratio;
        _Car.GhostDriverMotorSpeed_Ratio = _GhostDriverMotorSpeed_Ratio;
        _Car.GhostDriverWheelFriction_Ratio = _GhostDriverWheelFriction_Ratio;
        _Car.GhostDriverFourMaticFrictionRatio_Ratio = _GhostDriverFourMaticFrictionRatio_Ratio;
        _Car.GhostDriverSuspensionRatio_Ratio = _GhostDriverSuspensionRatio_Ratio;
        _Car.GhostDriverAirRotationSpeed_Ratio = _GhostDriverAirRotationSpeed_Ratio;
        _Car.GhostDriverAirRotationResponsInc_Ratio = _GhostDriverAirRotationResponsInc_Ratio;
        _Car.GhostDriverGroundRotationSpeed_Ratio = _GhostDriverGroundRotationSpeed_Ratio;
        _Car.GhostDriverGroundRotationResponsInc_Ratio = _GhostDriverGroundRotationResponsInc_Ratio;

        // The object is changed in place, so any other holder of this instance sees the new values
        // even before Save runs.
        _Car.Save();

        return _Car;
    }


    /// <summary>
    /// The cast throws InvalidCastException if the base lookup returns another type. A null result
    /// passes through the cast as null.
    /// </summary>
    public static cCarEntity GetEntityByID(int _ID)
    {
        return (cCarEntity)GetEntityByID_ForBase(typeof(cCarEntity), _ID);
    }


    /// <summary>
    /// With the listed 60, 180 and 15 levels, each level adds 120 / 14 ≈ 8.57 seconds: level 1
    /// gives 60, level 8 gives 120 and level 15 gives 180. Integer division would truncate the step
    /// to 8, and level 15 would then give 172.
    /// </summary>
    public float GetCurrentFuelTankTime()
    {
        // The step is a float, so the top level gives MaxFuelTankSecond. MaxFuelTankSecond_Level
        // must be greater than 1.
        return BaseFuelTankSecond + ((float)(MaxFuelTankSecond - BaseFuelTankSecond) / (MaxFuelTankSecond_Level - 1)) * (CurrentFuelTankSecond_Level - 1);
    }
}
