/*
 * Defines the GhostMotor player: its car ID, gear count, centres of mass, rocket push and engine
 * sound limit. The normal centre of mass depends on the car's ground rotation speed level, which
 * is read through PlayerFactory.CarData.
 */
using UnityEngine;

public class cGhostMotor : cBasePlayer
{
    public override void InitCarID()
    {
        CarID = CarIDs.GhostMotor;
    }

    public override int GetMaxGear()
    {
        return 5;
    }



    public override Vector2 GetCenterOffMass() 
	{
		// Casting to float before dividing prevents integer division. At level 10 of 20 the ratio
		// is 0.5, so y = 7 − 7.5 = −0.5; at the max level y is −8.
		float GroundRotationSpeedRatio = (float)PlayerFactory.CarData.CurrentGroundRotationSpeed_Level/ PlayerFactory.CarData.MaxGroundRotationSpeed_Level;
		return new Vector2(0, 7-(GroundRotationSpeedRatio*15));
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
        // The thrust scales with gravity relative to −13: at a gravity y of −13 it is 100000, and
        // at −26 it is 200000. A positive gravity y would turn the push negative.
        return new Vector2(100000f * (GameGraph.GroundFactory.GetGravity().y / -13), 0);
    }

    public override float MaxEngineSoundPitch()
    {
        return 2f;
    }
}
