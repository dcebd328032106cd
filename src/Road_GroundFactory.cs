/*
 * Configures the Road ground: nine mesh prefabs that all take part in the repeat cycle, its smoke
 * prefab paths, and tuning values that the builder reads. Compared with Land, it uses a larger
 * collider offset, stronger gravity, a quarter of the coin value, and fuel half as often.
 */
using UnityEngine;
public class Road_GroundFactory : cBaseGroundFactory
{
    public // Constructor Class
        Road_GroundFactory()
        : base(GroundIDs.Road)
    {
        // With UnRepeatablePrefabCount at 0, every entry repeats: index 9 maps to 9 % 9 = 0, and
        // index 13 maps to entry 4.
        Grounds = new cGroundPrefabsType[9];
        Grounds[0] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground1_100Meter_5Part", 5, false);
        Grounds[1] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground2_100Meter_5Part", 5, false);
        Grounds[2] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground3_100Meter_5Part", 5, false);
        Grounds[3] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground4_100Meter_5Part", 5, false);
        Grounds[4] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground5_100Meter_5Part", 5, false);
        Grounds[5] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground6_100Meter_5Part", 5, false);
        Grounds[6] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground7_100Meter_5Part", 5, false);
        Grounds[7] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground8_100Meter_5Part", 5, false);
        Grounds[8] = new cGroundPrefabsType(true, "Meshes/Grounds/Road/Ground9_100Meter_5Part", 5, false);
        GroundSmokePrefabNameBack = "Prefabs/Ground/Road/RoadSmokeFront";
        GroundSmokePrefabNameFront = "Prefabs/Ground/Road/RoadSmokeFront";
    }
    public override cGroundEntity CreateGroundData()
    {
        // This is the same lookup as Land; in debug mode the stored entity is replaced.
        cGroundEntity GroundEntity = cGroundEntity.GetEntityByID(GroundID.ID);
        if (GroundEntity != null && GameGraph.DebugMode)
        {
            GroundEntity.Delete();
            GroundEntity = null;
        }
        if (GroundEntity == null)
        {
            GroundEntity = cGroundEntity.Add(GroundID.ID, true, 1000000, GroundID.Name, true);
        }
        return GroundEntity;
    }

    public override float GetColliderOffset()
    {
        return 14;
    }
    /// <summary>
    /// With nine entries, heights scale by 1 for Index 0 to 8, by 1.5 for 9 to 17, and by 2 for 18
    /// to 26.
    /// </summary>
    public override float GetIncrametRatio()
    {
        return 0.5f;
    }
    public override float GroundPrefabsLength()
    {
        return 10;
    }
    /// <summary>
    /// Coin value is quartered: a computed 400 becomes 100, which is a single 100 coin.
    /// </summary>
    public override float GetGoldRatio()
    {
        return 0.25f;
    }
    /// <summary>
    /// Fuel appears when the counter plus one divides by 6, so at counters 5, 11 and 17.
    /// </summary>
    public override int GetFuelRatio()
    {
        return 6;
    }


    public override Vector2 GetGravity()
    {
        return new Vector2(0, -20);
    }
    public override string GetBackgroundSprite()
    {
        return "Images/Ground/Road/Sky";
    }
    public override int UnRepeatablePrefabCount()
    {
        return 0;
    }
    public override int GetMagnetRatio()
    {
        return 10;
    }
    public override string GetGroundMaterial()
    {
        return "Meshes/Grounds/Road/Materials/RoadMaterial";
    }
    public override Vector3 GetStartPosition()
    {
        return new Vector3(2100, 10000, 10);
    }
}
