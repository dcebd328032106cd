/*
 * Supplies Tank1's tuning values to cBasePlayer through overrides: car ID, five gears, centre of
 * mass, rocket thrust and engine pitch.
 */
using UnityEngine;

public class cTank1 : cBasePlayer {

    public override void InitCarID()
    {
        CarID = CarIDs.Tank1;
    }

    public override int GetMaxGear()
    {
        return 5;
    }

    public override Vector2 GetCenterOffMass()
    {
        // Lowers the centre of mass as the rotation level rises: level 2 of 4 gives 7.5, so y is
        // 2.5; at the max level y is -5.
        float additionofsetbycurrentrotationlevel = ((float)PlayerFactory.CarData.CurrentGroundRotationSpeed_Level / (float)PlayerFactory.CarData.MaxGroundRotationSpeed_Level) * 15f;
        return new Vector2(0f, 10f - additionofsetbycurrentrotationlevel);
    }

    public override Vector2 GetCenterOffMass_ForRocket()
    {
        return new Vector2(-12f, -12f);
    }

    public override float WheelColliderDecramentForPenatration()
    {
        return 0f;
    }

    public override Vector2 GetRocketVector()
    {
        // Thrust scales with gravity: y = -13 gives 250000, and y = -26 gives 500000.
        return new Vector2(250000f * (GameGraph.GroundFactory.GetGravity().y / -13f), 0);
    }

    public override float MaxEngineSoundPitch()
    {
        return 2f;
    }

}
