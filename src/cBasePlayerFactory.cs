/*
 * Base for every player car factory: it binds a car ID to that car's stored data and spawns the
 * car's prefab. The constructor first sets CarID and then calls the subclass's CreateCarData,
 * which has to read CarID; the resulting entity is kept in CarData. LoadNormalCarData and
 * LoadGhostCarData turn that entity into a player's driving values by interpolating each stat
 * between its base and maximum according to its current level, and the ghost version then scales
 * each result by a per-stat ratio.
 */
using UnityEngine;

/// <summary>
/// Object here resolves to UnityEngine.Object, which is what lets CreatePlayer call Instantiate
/// without qualifying it.
/// </summary>
public abstract class cBasePlayerFactory : Object
{
    /// <summary>
    /// Set once in the constructor from CreateCarData and read by GetCarData and both Load methods.
    /// </summary>
    public cCarEntity CarData;

    public cTypeID CarID;

    /// <summary>
    /// The assignment order matters: CreateCarData is a virtual call made from the base
    /// constructor, and the overrides read CarID. Subclass constructor bodies have not run yet at
    /// that point, so an override must not depend on anything they set.
    /// </summary>
    public cBasePlayerFactory(cTypeID _CarID)
    {
        CarID = _CarID;
        CarData = CreateCarData();
    }

    public abstract cCarEntity CreateCarData();

    public cCarEntity GetCarData()
    {
        return CarData;
    }

    public abstract string GetPrefabsName();

    /// <summary>
    /// Loads the prefab named by GetPrefabsName and instantiates it at the given position, turned
    /// 180 degrees about the Y axis. If nothing is found at that path, Resources.Load returns null
    /// and Instantiate throws.
    /// </summary>
    public GameObject CreatePlayer(Vector3 _Coordinate)
    {
        var PrefabValue = Resources.Load(GetPrefabsName());

        var NewPlayerObj = (GameObject)Instantiate(PrefabValue, _Coordinate, Quaternion.Euler(new Vector3(0, 180, 0)));

        return NewPlayerObj;
    }

    /// <summary>
    /// Each stat moves linearly from its base value at level 1 to its max value at its max level.
    /// For example, base 100, max 200, max level 5 and current level 3 give 100 + 100 / 4 × 2 =
    /// 150. Every max level must be above 1, because the step divides by max level minus 1.
    /// </summary>
    public void LoadNormalCarData(cBasePlayer _Player)
    {
        cCarEntity CarData = GetCarData();

        // The division happens before the multiplication, and only the increment is truncated to
        // int. With base 0, max 10, max level 4 and current level 2, the increment is 10 / 3 × 1 =
        // 3.33, which becomes 3. Motor speed on the next line is truncated the same way.
        _Player.Pure_MaxMotorTorque = CarData.BaseMotorTorque + (int)((float)(CarData.MaxMotorTorque - CarData.BaseMotorTorque) / (float)(CarData.MaxMotorTorque_Level - 1) * (CarData.CurrentMotorTorque_Level - 1));
        _Player.Pure_MaxMotorSpeed = CarData.BaseMotorSpeed + (int)((float)(CarData.MaxMotorSpeed - CarData.BaseMotorSpeed) / (float)(CarData.MaxMotorSpeed_Level - 1) * (CarData.CurrentMotorSpeed_Level - 1));
        // The friction and ratio stats are computed entirely in float, so unlike torque and speed
        // they keep their fractional part.
        _Player.Pure_WheelFriction = (float)CarData.BaseWheelFriction + ((float)(CarData.MaxWheelFriction - CarData.BaseWheelFriction) / (float)(CarData.MaxWheelFriction_Level - 1) * (float)(CarData.CurrentWheelFriction_Level - 1));

			// Without the four-matic option the four-matic friction simply copies the wheel
			// friction just computed, so the friction line has to stay above this one.
			if (CarData.UseFourmatic) {
            _Player.Pure_FourMaticFrictionRatio = (float)CarData.BaseFourMaticFrictionRatio + ((float)(CarData.MaxFourMaticFrictionRatio - CarData.BaseFourMaticFrictionRatio) / (float)(CarData.MaxFourMaticFrictionRatio_Level - 1) * (float)(CarData.CurrentFourMaticFrictionRatio_Level - 1));
			} else {
				_Player.Pure_FourMaticFrictionRatio = _Player.Pure_WheelFriction;
			}
		
        _Player.Pure_SuspensionRatio = (float)CarData.BaseSuspensionRatio + ((float)(CarData.MaxSuspensionRatio - CarData.BaseSuspensionRatio) / (float)(CarData.MaxSuspensionRatio_Level - 1) * (float)(CarData.CurrentSuspensionRatio_Level - 1));

	


        _Player.Pure_AirRotationSpeed = (float)CarData.BaseAirRotationSpeed + ((float)(CarData.MaxAirRotationSpeed - CarData.BaseAirRotationSpeed) / (float)(CarData.MaxAirRotationSpeed_Level - 1) * (float)(CarData.CurrentAirRotationSpeed_Level - 1));
        // Response increase takes its level pair from the air rotation speed, so it rises in step
        // with AirRotationSpeed rather than with levels of its own; the ground pair below works
        // the same way.
        _Player.Pure_AirRotationResponsInc = (float)CarData.BaseAirRotationResponsInc + ((float)(CarData.MaxAirRotationResponsInc - CarData.BaseAirRotationResponsInc) / (float)(CarData.MaxAirRotationSpeed_Level - 1) * (float)(CarData.CurrentAirRotationSpeed_Level - 1));
       
		 _Player.Pure_GroundRotationSpeed = (float)CarData.BaseGroundRotationSpeed + ((float)(CarData.MaxGroundRotationSpeed - CarData.BaseGroundRotationSpeed) / (float)(CarData.MaxGroundRotationSpeed_Level - 1) * (float)(CarData.CurrentGroundRotationSpeed_Level - 1));
		_Player.Pure_GroundRotationResponsInc = (float)CarData.BaseGroundRotationResponsInc + ((float)(CarData.MaxGroundRotationResponsInc - CarData.BaseGroundRotationResponsInc) / (float)(CarData.MaxGroundRotationSpeed_Level - 1) * (float)(CarData.CurrentGroundRotationSpeed_Level - 1));
       
    }

    /// <summary>
    /// Computes every stat exactly as LoadNormalCarData does, then multiplies each one by its
    /// GhostDriver ratio. For example, a computed torque of 150 with a ratio of 2.0 ends up as 300.
    /// </summary>
    public void LoadGhostCarData(cBasePlayer _Player)
    {
        cCarEntity CarData = GetCarData();

        _Player.Pure_MaxMotorTorque = CarData.BaseMotorTorque + (int)((float)(CarData.MaxMotorTorque - CarData.BaseMotorTorque) / (float)(CarData.MaxMotorTorque_Level - 1) * (CarData.CurrentMotorTorque_Level - 1));
		// The ratio is applied after the int-truncated interpolation, so the product can have a
		// fraction even though the interpolated value did not.
		_Player.Pure_MaxMotorTorque *= (float) CarData.GhostDriverMotorTorque_Ratio;

		_Player.Pure_MaxMotorSpeed = CarData.BaseMotorSpeed + (int)((float)(CarData.MaxMotorSpeed - CarData.BaseMotorSpeed) / (float)(CarData.MaxMotorSpeed_Level - 1) * (CarData.CurrentMotorSpeed_Level - 1));
		_Player.Pure_MaxMotorSpeed *= (float) CarData.GhostDriverMotorSpeed_Ratio;
		
        _Player.Pure_WheelFriction = (float)CarData.BaseWheelFriction + ((float)(CarData.MaxWheelFriction - CarData.BaseWheelFriction) / (float)(CarData.MaxWheelFriction_Level - 1) * (float)(CarData.CurrentWheelFriction_Level - 1));
		_Player.Pure_WheelFriction *= (float) CarData.GhostDriverWheelFriction_Ratio;
		
		
		if (CarData.UseFourmatic) {
			_Player.Pure_FourMaticFrictionRatio = (float)CarData.BaseFourMaticFrictionRatio + ((float)(CarData.MaxFourMaticFrictionRatio - CarData.BaseFourMaticFrictionRatio) / (float)(CarData.MaxFourMaticFrictionRatio_Level - 1) * (float)(CarData.CurrentFourMaticFrictionRatio_Level - 1));
			_Player.Pure_FourMaticFrictionRatio *= (float) CarData.GhostDriverFourMaticFrictionRatio_Ratio;

		} else {
			// This copies wheel friction that has already been multiplied by its ghost ratio, so
			// without the four-matic option the four-matic ghost ratio is never applied.
			_Player.Pure_FourMaticFrictionRatio = _Player.Pure_WheelFriction;
		}
		
        _Player.Pure_SuspensionRatio = (float)CarData.BaseSuspensionRatio + ((float)(CarData.MaxSuspensionRatio - CarData.BaseSuspensionRatio) / (float)(CarData.MaxSuspensionRatio_Level - 1) * (float)(CarData.CurrentSuspensionRatio_Level - 1));
		_Player.Pure_SuspensionRatio *= (float) CarData.GhostDriverSuspensionRatio_Ratio;

        _Player.Pure_AirRotationSpeed = (float)CarData.BaseAirRotationSpeed + ((float)(CarData.MaxAirRotationSpeed - CarData.BaseAirRotationSpeed) / (float)(CarData.MaxAirRotationSpeed_Level - 1) * (float)(CarData.CurrentAirRotationSpeed_Level - 1));
		_Player.Pure_AirRotationSpeed *= (float) CarData.GhostDriverAirRotationSpeed_Ratio;
		
        _Player.Pure_AirRotationResponsInc = (float)CarData.BaseAirRotationResponsInc + ((float)(CarData.MaxAirRotationResponsInc - CarData.BaseAirRotationResponsInc) / (float)(CarData.MaxAirRotationSpeed_Level - 1) * (float)(CarData.CurrentAirRotationSpeed_Level - 1));
		_Player.Pure_AirRotationResponsInc *= (float) CarData.GhostDriverAirRotationResponsInc_Ratio;

        _Player.Pure_GroundRotationSpeed = (float)CarData.BaseGroundRotationSpeed + ((float)(CarData.MaxGroundRotationSpeed - CarData.BaseGroundRotationSpeed) / (float)(CarData.MaxGroundRotationSpeed_Level - 1) * (float)(CarData.CurrentGroundRotationSpeed_Level - 1));
		 _Player.Pure_GroundRotationSpeed *= (float) CarData.GhostDriverGroundRotationSpeed_Ratio;
		
       _Player.Pure_GroundRotationResponsInc = (float)CarData.BaseGroundRotationResponsInc + ((float)(CarData.MaxGroundRotationResponsInc - CarData.BaseGroundRotationResponsInc) / (float)(CarData.MaxGroundRotationSpeed_Level - 1) * (float)(CarData.CurrentGroundRotationSpeed_Level - 1));
		_Player.Pure_GroundRotationResponsInc *= (float) CarData.GhostDriverGroundRotationResponsInc_Ratio;

    }
}
