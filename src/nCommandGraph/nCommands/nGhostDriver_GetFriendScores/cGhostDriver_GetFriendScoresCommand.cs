/*
 * Handles the server reply for the GhostDriver_GetFriendScores ID: the base constructor adds each
 * instance to CommandGraph.CommandList, and CommandGraph.InterpretCommand passes a matching
 * command's Data to Interpret. Interpret unwraps the FriendList array, turns each element into a
 * friend score entity, and delivers the finished list first to every connected receiver and then
 * to the event. Receivers join with Connect and leave with Disconnect; only those in the list when
 * a reply is interpreted are told.
 */
using UnityEngine;
using System.Collections.Generic;
using nEntities;
using Newtonsoft.Json;
using System;

namespace nCommandGraph.nCommands.nGhostDriver_GetFriendScores
{
	public interface IGhostDriver_GetFriendScoresReceiver
	{
		void ReceiveGhostDriver_GetFriendScores (List<cGhostDriver_FriendScoreEntity> _Data);
	}

	public delegate void OnGhostDriver_GetFriendScoresHandler (List<cGhostDriver_FriendScoreEntity> _Data);

	public class cGhostDriver_GetFriendScoresCommand : cBaseCommand
	{
		private List<IGhostDriver_GetFriendScoresReceiver> ReceiverList;

		public cGhostDriver_GetFriendScoresCommand ()
			: base(nCommandIDs.CommandIDs.GhostDriver_GetFriendScores)
		{
			ReceiverList = new List<IGhostDriver_GetFriendScoresReceiver>();
		}

		public event OnGhostDriver_GetFriendScoresHandler OnGhostDriver_GetFriendScores = delegate(List<cGhostDriver_FriendScoreEntity> _Data) { };

		public override object Interpret (object _Data)
		{
			cGhostDriver_GetFriendScoresData _GhostDriver_GetFriendScoresData = JsonConvert.DeserializeObject<cGhostDriver_GetFriendScoresData>(_Data.ToString());

			List<cGhostDriver_FriendScoreEntity> _FriendScoreEntityList = new List<cGhostDriver_FriendScoreEntity>();

			// Order is kept: two entries give a two-element list in the same order, and an empty
			// array still delivers an empty list; a missing FriendList makes Length throw.
			for (int _Index = 0; _Index < _GhostDriver_GetFriendScoresData.FriendList.Length; _Index++)
			{
				// Each element is a parsed JSON object, so its ToString text is deserialized again
				// into the entity.
				cGhostDriver_FriendScoreEntity _FriendScoreEntity = JsonConvert.DeserializeObject<cGhostDriver_FriendScoreEntity>(_GhostDriver_GetFriendScoresData.FriendList[_Index].ToString());

				_FriendScoreEntityList.Add(_FriendScoreEntity);
			}

			for(int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveGhostDriver_GetFriendScores(_FriendScoreEntityList);
			}
			
			OnGhostDriver_GetFriendScores(_FriendScoreEntityList);

			// The wrapper with raw elements is returned, not the typed list the receivers got.
			return _GhostDriver_GetFriendScoresData;
		}

		public void Connect (IGhostDriver_GetFriendScoresReceiver _Receiver)
		{
			ReceiverList.Add (_Receiver);
		}
		
		public void Disconnect (IGhostDriver_GetFriendScoresReceiver _Receiver)
		{
			ReceiverList.Remove (_Receiver);
		}
	}

	public class cGhostDriver_GetFriendScoresData
	{
		public System.Object[] FriendList;
	}
}
