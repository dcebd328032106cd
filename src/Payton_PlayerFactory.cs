/*
 * Supplies the Payton car's prefab path and its stored car data. CreateCarData, called from the
 * base constructor, reads the entity stored under the Payton ID, discards it in debug mode, and
 * passes one fixed value list either to cCarEntity.Add for a missing entity or to
 * cCarEntity.Update for an existing one.
 */
using UnityEngine;

public class Payton_PlayerFactory : cBasePlayerFactory
{

	/// <summary>
	/// The base call sets CarID to CarIDs.Payton before CreateCarData runs inside the base
	/// constructor; the empty body runs only afterwards.
	/// </summary>
	public Payton_PlayerFactory()
		: base(CarIDs.Payton)
	{



	}

	/// <summary>
	/// Must match the prefab's location under a Resources folder, because CreatePlayer loads it by
	/// this string.
	/// </summary>
	public override string GetPrefabsName()
	{
		return "Prefabs/Player/Payton";
	}

	public override cCarEntity CreateCarData()
	{
		cCarEntity Entity = cCarEntity.GetEntityByID(CarID.ID);

		// In debug mode the stored entity is deleted and the reference set to null, so the next
		// check picks Add and the literals below are used as they stand.
		if (Entity != null && GameGraph.DebugMode)
		{
			Entity.Delete();
			Entity = null;
		}

		if (Entity == null)
		{
			// The second argument becomes false in debug mode and true otherwise. The Update
			// branch below repeats these values in the same order, so the two lists have to be
			// edited together.
			Entity = cCarEntity.Add(
				CarID.ID, 
				GameGraph.DebugMode == false, 
				4000000, 
				CarID.Name, 
				false, 
				300000, 
				1000, 
				1.000000, 
				0.300000f, 
				0.100000, 
				20.000000, 
				0.100000, 
				20.000000, 
				0.100000,
				60, 
				3500000, 
				3500, 
				10.000000, 
				1.000000, 
				1.000000, 
				50.000000, 
				0.180000, 
				50.000000, 
				0.120000,
				110, 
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
				1.4000f, 
				1.4000f, 
				1.4000, 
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
			// Outside debug mode an existing entity is refreshed in place with the same values;
			// the returned entity replaces the local reference.
			Entity = cCarEntity.Update(Entity, 
			                           GameGraph.DebugMode == false, 
			                           4000000, 
			                           CarID.Name, 
			                           false, 
			                           300000, 
			                           1000, 
			                           1.000000, 
			                           0.300000f, 
			                           0.100000, 
			                           20.000000, 
			                           0.100000, 
			                           20.000000, 
			                           0.100000,
			                           60, 
			                           3500000, 
			                           3500, 
			                           10.000000, 
			                           1.000000, 
			                           1.000000, 
			                           50.000000, 
			                           0.180000, 
			                           50.000000, 
			                           0.120000,
			                           110, 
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
			                           1.4000f, 
			                           1.4000f, 
			                           1.4000, 
			                           1.0000, 
			                           1.2000f, 
			                           1.2000, 
			                           1.2000,
			                           1.5000,
			                           1.5000
				);
		}
		
		// The base constructor stores the result as CarData for the Load methods to read.
		return Entity;
	}
}
