/*
 * Defines the Jeep player's car ID, gear count, centres of mass, rocket push and maximum engine
 * sound pitch.
 */
using UnityEngine;

public class cJeep : cBasePlayer
{
    public override void InitCarID()
    {
        CarID = CarIDs.Jeep;
    }

    public override int GetMaxGear()
    {
        return 5;
    }



    public override Vector2 GetCenterOffMass() 
	{
		// The ratio of the current ground rotation speed level to its max, computed in float. It
		// lowers the centre of mass from y = 12 at ratio 0 to y = −3 at ratio 1; halfway, at 0.5,
		// y is 4.5.
		float GroundRotationSpeedRatio = (float)PlayerFactory.CarData.CurrentGroundRotationSpeed_Level/ PlayerFactory.CarData.MaxGroundRotationSpeed_Level;
		return new Vector2(0, 12-(GroundRotationSpeedRatio*15));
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
        // Horizontal thrust proportional to gravity divided by −13, so a gravity y of −13 gives
        // exactly 100000.
        return new Vector2(100000f*(GameGraph.GroundFactory.GetGravity().y/-13), 0);
    }

    public override float MaxEngineSoundPitch()
    {
        return 2.5f;
    }
}
