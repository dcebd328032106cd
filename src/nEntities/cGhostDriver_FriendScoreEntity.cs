/*
 * Per-friend score record built from each FriendList entry's JSON.
 */
using UnityEngine;

namespace nEntities
{
	public class cGhostDriver_FriendScoreEntity
	{
		public string FBUserID;
		public string FBUserName;
		public int CarID;
		public int GroundID;
		public long ScoreMeter;
	}
}
