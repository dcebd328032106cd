/*
 * Defines the Payton player's car ID, gear count, centres of mass, rocket push and maximum engine
 * sound pitch.
 */
using UnityEngine;

public class cPayton : cBasePlayer
{
	public override void InitCarID()
	{
		CarID = CarIDs.Payton;
	}

	public override int GetMaxGear()
	{
		return 5;
	}


	
	public override Vector2 GetCenterOffMass() 
	{
		// Float division of the current ground rotation speed level by its max level;
		// PlayerFactory and its CarData must already be set when this runs.
		float GroundRotationSpeedRatio = (float)PlayerFactory.CarData.CurrentGroundRotationSpeed_Level/ PlayerFactory.CarData.MaxGroundRotationSpeed_Level;

		// Starts lower than the other cars: y is 5 at ratio 0 and 5 − 15 = −10 at the max level.
		return new Vector2(0, 5-(GroundRotationSpeedRatio*15));
	}
	
	public override Vector2 GetCenterOffMass_ForRocket() 
	{
		return new Vector2(-12, -12);
	}
	
	public override float WheelColliderDecramentForPenatration()
	{
		return 0;
	}
	
	public override Vector2 GetRocketVector()
	{
		// 250000 at a gravity y of −13, scaling linearly with gravity; the base thrust is two and
		// a half times that of the Jeep, GhostMotor and RacingCar1.
		return new Vector2(250000f*(GameGraph.GroundFactory.GetGravity().y/-13), 0);
	}

	public override float MaxEngineSoundPitch()
	{
		return 1.7f;
	}
}
