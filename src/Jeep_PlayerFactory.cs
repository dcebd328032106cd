/*
 * Supplies the Jeep's prefab path and its stored car data. The base constructor calls
 * CreateCarData, which fetches the entity stored under the Jeep's ID, deletes it in debug mode,
 * and then either adds a new one or updates the existing one with one fixed list of values. Unlike
 * the other cars, the Jeep passes a constant false as the second argument instead of one derived
 * from GameGraph.DebugMode.
 */
using UnityEngine;

public class Jeep_PlayerFactory : cBasePlayerFactory
{

    /// <summary>
    /// CarID must hold CarIDs.Jeep before the base constructor calls CreateCarData, which reads
    /// CarID.ID and CarID.Name; passing it through base(...) guarantees that order.
    /// </summary>
    public Jeep_PlayerFactory()
        : base(CarIDs.Jeep)
    {
   
 
    }

    /// <summary>
    /// CreatePlayer loads this path with Resources.Load and instantiates the prefab it finds there.
    /// </summary>
    public override string GetPrefabsName()
    {
        return "Prefabs/Player/Jeep";
    }

    public override cCarEntity CreateCarData()
    {
        // Returns the entity stored under ID 1 if CarIDs.Initialize has run, otherwise the lookup
        // uses whatever the unassigned field yields.
        cCarEntity Entity = cCarEntity.GetEntityByID(CarID.ID);
        // In debug mode the stored entity is removed and the reference cleared, so the Add branch
        // always rebuilds it from the literals below.
        if (Entity != null && GameGraph.DebugMode)
        {
            Entity.Delete();
            Entity = null;
        }

        if (Entity == null)
        {
			// The second argument is the constant false and the third is 0, whatever the debug
			// mode. Where a position also takes plain double literals in other calls, an
			// f-suffixed value such as 1.3000f widens from float to double and arrives as about
			// 1.29999995 rather than exactly 1.3.
			Entity = cCarEntity.Add(CarID.ID, 
			                        false, 
			                        0, 
			                        CarID.Name, 
			                        true, 
			                        65000, 
			                        1500, 
			                        0.200000, 
			                        0.000000, 
			                        0.100000, 
			                        30.000000, 
			                        0.100000, 
			                        10.000000, 
			                        0.100000,
			                        40, 
			                        500000, 
			                        3000, 
			                        3.000000, 
			                        1.000000, 
			                        0.700000, 
			                        100.000000, 
			                        0.180000, 
			                        40.000000, 
			                        0.100000,
			                        90, 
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
			                        1.0000, 
			                        1.2000f, 
			                        1.2000, 
			                        1.2000, 
			                        1.5000, 
			                        1.5000
				);
        }
        else
        {
			// Must carry the same values as the Add call above, in the same positions; otherwise a
			// Jeep stored earlier gets different data from a newly created one.
			Entity = cCarEntity.Update(Entity, 
			                        false, 
			                        0, 
			                        CarID.Name, 
			                        true, 
			                        65000, 
			                        1500, 
			                        0.200000, 
			                        0.000000, 
			                        0.100000, 
			                        30.000000, 
			                        0.100000, 
			                        10.000000, 
			                        0.100000,
			                        40, 
			                        500000, 
			                        3000, 
			                        3.000000, 
			                        1.000000, 
			                        0.700000, 
			                        100.000000, 
			                        0.180000, 
			                        40.000000, 
			                        0.100000,
			                        90, 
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
			                        1.0000, 
			                        1.2000f, 
			                        1.2000, 
			                        1.2000, 
			                        1.5000, 
			                        1.5000
			                        );
        }
		
        // The base constructor assigns this result to CarData.
        return Entity;
    }
}
