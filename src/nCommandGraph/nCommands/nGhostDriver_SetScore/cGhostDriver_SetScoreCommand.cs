/*
 * Handles the server reply for the GhostDriver_SetScore ID: the base constructor adds each
 * instance to CommandGraph.CommandList, so CommandGraph.InterpretCommand can route a matching
 * command's Data to Interpret. Interpret parses the reply in two stages and hands the score entity
 * to each connected receiver, then to the event. CommandGraph.Initialize must have created the
 * list before construction.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using nEntities;
using System;

namespace nCommandGraph.nCommands.nGhostDriver_SetScore
{
	public interface IGhostDriver_SetScoreReceiver
	{
		void ReceiveGhostDriver_SetScore (cGhostDriver_ScoreEntity _Data);
	}
	
	public delegate void OnGhostDriver_SetScoreHandler (cGhostDriver_ScoreEntity _Data);

	public class cGhostDriver_SetScoreCommand : cBaseCommand
	{
		private List<IGhostDriver_SetScoreReceiver> ReceiverList;
		
		public cGhostDriver_SetScoreCommand ()
			: base(nCommandIDs.CommandIDs.GhostDriver_SetScore)
		{
			ReceiverList = new List<IGhostDriver_SetScoreReceiver>();
		}

		public event OnGhostDriver_SetScoreHandler OnGhostDriver_SetScore = delegate(cGhostDriver_ScoreEntity _Data) { };

		public override object Interpret (object _Data)
		{
			cGhostDriver_SetScoreData _GhostDriver_SetScoreData = JsonConvert.DeserializeObject<cGhostDriver_SetScoreData>(_Data.ToString());

			// FBUserScore holds a parsed JSON object, so its ToString text is deserialized a
			// second time into the entity.
			cGhostDriver_ScoreEntity _ScoreEntity = JsonConvert.DeserializeObject<cGhostDriver_ScoreEntity>(_GhostDriver_SetScoreData.FBUserScore.ToString());

			for(int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveGhostDriver_SetScore(_ScoreEntity);
			}
			
			OnGhostDriver_SetScore(_ScoreEntity);
			
			// Returns the wrapper rather than the score entity.
			return _GhostDriver_SetScoreData;
		}
		
		public void Connect (IGhostDriver_SetScoreReceiver _Receiver)
		{
			ReceiverList.Add (_Receiver);
		}
		
		public void Disconnect (IGhostDriver_SetScoreReceiver _Receiver)
		{
			ReceiverList.Remove (_Receiver);
		}
	}

	public class cGhostDriver_SetScoreData
	{
		public System.Object FBUserScore;
	}
}
