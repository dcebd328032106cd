/*
 * Supplies the RacingCar1 prefab path and its stored car data. When the base constructor calls
 * CreateCarData, it fetches the entity stored under the RacingCar1 ID and deletes it in debug
 * mode. It then creates the entity with cCarEntity.Add if there is none, or else refreshes it
 * through cCarEntity.Update with an identical value list.
 */
using UnityEngine;

public class RacingCar1_PlayerFactory : cBasePlayerFactory
{

	/// <summary>
	/// base(CarIDs.RacingCar1) makes CarID available to CreateCarData, which the base constructor
	/// calls before this empty body runs.
	/// </summary>
	public RacingCar1_PlayerFactory()
		: base(CarIDs.RacingCar1)
	{
		
		
	}
	
	/// <summary>
	/// CreatePlayer passes this string to Resources.Load, so renaming or moving the prefab requires
	/// the same change here.
	/// </summary>
	public override string GetPrefabsName()
	{
		return "Prefabs/Player/RacingCar1";
	}
	
	public override cCarEntity CreateCarData()
	{
		// Keyed by CarID.ID, so this finds the data stored under ID 3 once CarIDs.Initialize has
		// run.
		cCarEntity Entity = cCarEntity.GetEntityByID(CarID.ID);
		// Debug runs drop the stored entity so the Add branch rebuilds it; otherwise the
		// previously stored entity is kept and passed to Update.
		if (Entity != null && GameGraph.DebugMode)
		{
			Entity.Delete();
			Entity = null;
		}
		
		if (Entity == null)
		{
			// 000.000000f and 000000f are both float literals equal to zero; C# has no octal
			// literals, so the leading zeros change nothing. Every value after the first argument
			// is repeated in the Update call below and must stay in step with it.
			Entity = cCarEntity.Add(CarID.ID, 
			                        GameGraph.DebugMode == false, 
			                        2000000, 
			                        CarID.Name, 
			                        true, 
			                        65000, 
			                        2000, 
			                        0.15, 
			                        0.000000, 
			                        0.050000, 
			                        20.000000, 
			                        0.100000, 
			                        000.000000f, 
			                        000000f,
			                        35, 
			                        500000, 
			                        4000, 
			                        2.000000, 
			                        1.000000, 
			                        1.000000, 
			                        60.000000, 
			                        0.100000, 
			                        60.000000, 
			                        0.200000,
			                        60, 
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
			                        1.2000, 
			                        1.5000, 
			                        1.3000, 
			                        1.2000, 
			                        1.2000, 
			                        1.2000, 
			                        1.2000,
			                        1.4000,
			                        1.4000
				);
		}
		else
		{
			// Receives the existing entity plus the same list as Add; the entity it returns
			// becomes the one kept in CarData.
			Entity = cCarEntity.Update(Entity, 
			                           GameGraph.DebugMode == false, 
			                        2000000, 
			                        CarID.Name, 
			                        true, 
			                        65000, 
			                        2000, 
			                        0.15, 
			                        0.000000, 
			                        0.050000, 
			                        20.000000, 
			                        0.100000, 
			                        000.000000f, 
			                        000000f,
			                        35, 
			                        500000, 
			                        4000, 
			                        2.000000, 
			                        1.000000, 
			                        1.000000, 
			                        60.000000, 
			                        0.100000, 
			                        60.000000, 
			                        0.200000,
			                        60, 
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
			                        1.2000, 
			                        1.5000, 
			                        1.3000, 
			                        1.2000, 
			                        1.2000, 
			                        1.2000, 
			                        1.2000,
			                        1.4000,
			                        1.4000
			                        );
		}
		
		// The base constructor stores this as CarData.
		return Entity;
	}
}
