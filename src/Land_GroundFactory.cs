/*
 * Configures the Land ground: a 27-entry sequence of mesh and bridge prefabs, smoke prefab paths,
 * and fixed tuning values that the builder reads. The base class picks entries by index, using the
 * first six once and then cycling through the rest. CreateGroundData returns the stored ground
 * entity for this ID, and in debug mode it recreates that entity.
 */
using UnityEngine;
public class Land_GroundFactory : cBaseGroundFactory
{
    public // Constructor Class
        Land_GroundFactory()
        : base(GroundIDs.Land)
    {
        // Order matters: GetPrefabTypeByIndex uses entries 0 to 5 once and then repeats 6 to 26,
        // where Meshes paths mostly alternate with Prefabs bridge paths.
        Grounds = new cGroundPrefabsType[27];
        Grounds[0] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh1_100m", 1, false);
        Grounds[1] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh2_100m", 1, false);
        Grounds[2] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh3_100m", 1, false);
        Grounds[3] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh", 1, false);
        Grounds[4] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh4_100m", 1, false);
        Grounds[5] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh7_100m", 1, false);
        Grounds[6] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh", 1, false);
        Grounds[7] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh5_100m", 5, false);
        Grounds[8] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh", 1, false);
        Grounds[9] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh6_100m", 5, false);
        Grounds[10] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh2", 1, false);
        Grounds[11] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh9_100m", 5, false);
        Grounds[12] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh3", 1, false);
        Grounds[13] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh10_100m", 5, false);
        Grounds[14] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh4", 1, false);
        Grounds[15] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh11_100m", 5, false);
        Grounds[16] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh5", 1, false);
        Grounds[17] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh12_100m", 5, false);
        Grounds[18] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh2", 1, false);
        Grounds[19] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh13_100m", 5, false);
        Grounds[20] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh3", 1, false);
        Grounds[21] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh14_100m", 5, false);
        Grounds[22] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh4", 1, false);
        Grounds[23] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh15_100m", 5, false);
        Grounds[24] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh16_100m", 6, false);
        Grounds[25] = new cGroundPrefabsType(false, "Prefabs/Ground/Land/BridgeMesh2", 1, false);
        Grounds[26] = new cGroundPrefabsType(true, "Meshes/Grounds/Land/Ground1_Mesh17_100m", 5, false);
        GroundSmokePrefabNameBack = "Prefabs/Ground/Land/GroundSmokeBack";
        GroundSmokePrefabNameFront = "Prefabs/Ground/Land/GroundSmokeFront";
    }
    /// <summary>
    /// This runs from the base constructor before this constructor's body, so only GroundID is
    /// available here, not Grounds.
    /// </summary>
    public override cGroundEntity CreateGroundData()
    {
        cGroundEntity GroundEntity = cGroundEntity.GetEntityByID(GroundID.ID);
        // In debug mode an existing entity is deleted, so a fresh one is added below with the
        // values passed there.
        if (GroundEntity != null && GameGraph.DebugMode)
        {
            GroundEntity.Delete();
            GroundEntity = null;
        }
        if (GroundEntity == null)
        {
            GroundEntity = cGroundEntity.Add(GroundID.ID, false, 0, GroundID.Name, true);
        }
        return GroundEntity;
    }
    public override float GetColliderOffset()
    {
        return 7;
    }
    /// <summary>
    /// The builder scales mesh heights by 0.5 times Index divided by 27, plus 1, using integer
    /// division: Index 26 gives 1, and Index 30 gives 1.5.
    /// </summary>
    public override float GetIncrametRatio()
    {
        return 0.5f;
    }
    /// <summary>
    /// The base class advances a fixed prefab's next x by 10 * 100 - 0.01 = 999.99.
    /// </summary>
    public override float GroundPrefabsLength()
    {
        return 10;
    }
    /// <summary>
    /// This multiplies the coin value that the builder computes; 1 leaves it unchanged.
    /// </summary>
    public override float GetGoldRatio()
    {
        return 1;
    }
    /// <summary>
    /// Fuel is placed on pieces whose counter plus one is a multiple of 3, so at counters 2, 5 and
    /// 8.
    /// </summary>
    public override int GetFuelRatio()
    {
        return 3;
    }
    public override Vector2 GetGravity()
    {
        return new Vector2(0, -13);
    }
    public override string GetBackgroundSprite()
    {
        return "Images/Ground/Land/ClearSky";
    }
    /// <summary>
    /// Entries 0 to 5 are not repeated: index 27 maps to 27 - 6 = 21, then 21 % 21 = 0, plus 6,
    /// which is entry 6.
    /// </summary>
    public override int UnRepeatablePrefabCount()
    {
        return 6;
    }
    public override int GetMagnetRatio()
    {
        return 10;
    }
    public override string GetGroundMaterial()
    {
        return "Meshes/Grounds/Land/Materials/Ground1Material";
    }
    public override Vector3 GetStartPosition()
    {
        return new Vector3(2100, 10050, 10);
    }
}
