/*
 * Holds a user ID and name, both filled in by its constructor.
 */
using UnityEngine;

namespace nEntities
{
	public class cUserEntity_ForSend
	{
		public string FBUserID;
		public string FBUserName;

		public cUserEntity_ForSend (string _FBUserID, string _FBUserName)
		{
			FBUserID = _FBUserID;
			FBUserName = _FBUserName;
		}
	}
}
