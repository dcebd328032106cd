/*
 * Score record deserialized from FBUserScore; both dates are raw long values.
 */
using UnityEngine;

namespace nEntities
{
	public class cGhostDriver_ScoreEntity
	{
		public long ID;
		public long UpdateDate;						// Update Date
		public long CreateDate;						// Create Date
		public string FBUserID;
		public int CarID;
		public int GroundID;
		public long ScoreMeter;
	}
}
