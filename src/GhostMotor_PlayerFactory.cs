/*
 * Supplies the GhostMotor car's prefab path and its stored car data. CreateCarData runs from the
 * base constructor and looks up the stored entity under the GhostMotor ID. It then either creates
 * that entity with cCarEntity.Add or refreshes it with cCarEntity.Update, passing the same value
 * list either way. In debug mode it deletes any stored entity first, so the Add path runs and the
 * data is rebuilt from these literals.
 */
using UnityEngine;

public class GhostMotor_PlayerFactory : cBasePlayerFactory
{

    /// <summary>
    /// Passes CarIDs.GhostMotor up, so CarID is set before the base constructor calls
    /// CreateCarData. The body can stay empty because nothing has to run after that call.
    /// </summary>
    public GhostMotor_PlayerFactory()
        : base(CarIDs.GhostMotor)
    {
   
 
    }

    /// <summary>
    /// Resource path, without a file extension, that CreatePlayer passes to Resources.Load; the
    /// prefab has to sit at exactly this path under a Resources folder.
    /// </summary>
    public override string GetPrefabsName()
    {
        return "Prefabs/Player/GhostMotor";
    }

    /// <summary>
    /// Called once per factory construction, from the base constructor; the entity it returns
    /// becomes CarData.
    /// </summary>
    public override cCarEntity CreateCarData()
    {
        // Looks up by the numeric ID only, so each car's data is keyed by the value assigned in
        // CarIDs.Initialize.
        cCarEntity Entity = cCarEntity.GetEntityByID(CarID.ID);
        // Deleting the entity and clearing the reference sends debug runs into the Add branch, so
        // edits to the literals below take effect instead of the stored data being kept.
        if (Entity != null && GameGraph.DebugMode)
        {
            Entity.Delete();
            Entity = null;
        }

        if (Entity == null)
        {
			// The second argument is true outside debug mode and false inside it. The Update call
			// below passes an identical list after the entity, so a value changed here must be
			// changed there too, or newly created and already stored GhostMotor data will differ.
			Entity = cCarEntity.Add(CarID.ID, 
			                        GameGraph.DebugMode == false, 
			                        5000000, 
			                        CarID.Name, 
			                        false, 
			                        65000, 
			                        2000, 
			                        0.200000, 
			                        0.000000, 
			                        0.100000, 
			                        40.000000, 
			                        0.100000, 
			                        40.000000, 
			                        0.100000,
			                        35, 
			                        1500000, 
			                        3500, 
			                        6.000000, 
			                        1.000000, 
			                        0.700000, 
			                        100.000000, 
			                        0.180000, 
			                        90.000000, 
			                        0.200000,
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
			                        2.0000, 
			                        2.0000, 
			                        2.0000, 
			                        1.0000, 
			                        1.2000f, 
			                        1.2000, 
			                        1.2000, 
			                        2.0000, 
			                        2.0000
			                        );
        }
        else
        {
			// Reached only outside debug mode, when an entity already exists; whatever Update
			// returns replaces Entity.
			Entity = cCarEntity.Update(Entity, 
			                           GameGraph.DebugMode == false, 
			                           5000000, 
			                           CarID.Name, 
			                           false, 
			                           65000, 
			                           2000, 
			                           0.200000, 
			                           0.000000, 
			                           0.100000, 
			                           40.000000, 
			                           0.100000, 
			                           40.000000, 
			                           0.100000,
			                           35, 
			                           1500000, 
			                           3500, 
			                           6.000000, 
			                           1.000000, 
			                           0.700000, 
			                           100.000000, 
			                           0.180000, 
			                           90.000000, 
			                           0.200000,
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
			                           2.0000, 
			                           2.0000, 
			                           2.0000, 
			                           1.0000, 
			                           1.2000f, 
			                           1.2000, 
			                           1.2000, 
			                           2.0000, 
			                           2.0000
			                        );
        }
		
        // The base constructor stores this in CarData, and LoadNormalCarData and LoadGhostCarData
        // read their values from it.
        return Entity;
    }
}
