/*
 * Supplies the Tank1 prefab path and its stored car data. Its CreateCarData follows the same path
 * as the other player factories: look up the stored entity by the Tank1 ID, delete it in debug
 * mode, then call Add for a missing entity or Update for an existing one. Both calls use one fixed
 * list of values, and in this list the last six entries are all float literals.
 */
using UnityEngine;

public class Tank1_PlayerFactory : cBasePlayerFactory
{
    /// <summary>
    /// The base call stores CarIDs.Tank1 in CarID before the base constructor calls CreateCarData,
    /// which depends on it.
    /// </summary>
    public Tank1_PlayerFactory()
        : base(CarIDs.Tank1)
    {
   
 
    }

    /// <summary>
    /// The prefab path CreatePlayer loads through Resources.Load.
    /// </summary>
    public override string GetPrefabsName()
    {
        return "Prefabs/Player/Tank1";
    }

    public override cCarEntity CreateCarData()
    {
        // Uses the numeric ID only; with CarIDs initialised this is ID 2.
        cCarEntity Entity = cCarEntity.GetEntityByID(CarID.ID);
        // In debug mode the stored Tank1 entity is deleted, so edited literals below replace it
        // rather than leaving older stored values in place.
        if (Entity != null && GameGraph.DebugMode)
        {
            Entity.Delete();
            Entity = null;
        }

        if (Entity == null)
        {
			// The second argument is false in debug mode and true otherwise. Every later value is
			// duplicated in the Update call, so the two calls must be changed together or stored
			// and newly created tanks will disagree.
			Entity = cCarEntity.Add(CarID.ID, 
			                        GameGraph.DebugMode == false, 
			                        1000000, 
			                        CarID.Name, 
			                        true, 
			                        400000, 
			                        500, 
			                        0.500000, 
			                        0.200000, 
			                        0.200000, 
			                        20.000000, 
			                        0.050000, 
			                        20.000000, 
			                        0.100000,
			                        60, 
			                        5000000, 
			                        1500, 
			                        5.000000, 
			                        1.000000, 
			                        0.700000, 
			                        60.000000, 
			                        0.160000, 
			                        40.000000, 
			                        0.200000,
			                        180, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        1,
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1,
			                        1.5000, 
			                        1.3000f, 
			                        2.0000, 
			                        1.2000f, 
			                        1.2000f, 
			                        1.2000f, 
			                        1.2000f, 
			                        1.2000f,
			                        1.2000f
				);
        }
        else
        {
			// Runs only outside debug mode, for an entity that already existed; the value Update
			// returns replaces Entity.
			Entity = cCarEntity.Update(Entity, 
			                           GameGraph.DebugMode == false, 
			                        1000000, 
			                        CarID.Name, 
			                        true, 
			                        400000, 
			                        500, 
			                        0.500000, 
			                        0.200000, 
			                        0.200000, 
			                        20.000000, 
			                        0.050000, 
			                        20.000000, 
			                        0.100000,
			                        60, 
			                        5000000, 
			                        1500, 
			                        5.000000, 
			                        1.000000, 
			                        0.700000, 
			                        60.000000, 
			                        0.160000, 
			                        40.000000, 
			                        0.200000,
			                        180, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        20, 
			                        1,
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1, 
			                        1,
			                        1.5000, 
			                        1.3000f, 
			                        2.0000, 
			                        1.2000f, 
			                        1.2000f, 
			                        1.2000f, 
			                        1.2000f, 
			                        1.2000f,
			                        1.2000f
			                        );
        }
		
        // Becomes CarData once the base constructor finishes.
        return Entity;
    }
}
