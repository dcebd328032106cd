/*
 * Handles the server reply for the GhostDriver_CreateUser ID: the base constructor adds each
 * instance to CommandGraph.CommandList, so CommandGraph.InterpretCommand can route a matching
 * command's Data to Interpret. Interpret parses that data in two stages and hands the user entity
 * first to every connected receiver and then to the event. CommandGraph.Initialize must have
 * created the list before construction, and receivers must call Connect before a reply arrives to
 * be told of it.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using nEntities;
using System;

namespace nCommandGraph.nCommands.nGhostDriver_CreateUser
{
	public interface IGhostDriver_CreateUserReceiver
	{
		void ReceiveGhostDriver_CreateUser(cGhostDriver_UserEntity _Data);
	}

	public delegate void OnGhostDriver_CreateUserHandler (cGhostDriver_UserEntity _Data);

	public class cGhostDriver_CreateUserCommand : cBaseCommand
	{
		private List<IGhostDriver_CreateUserReceiver> ReceiverList;

		public cGhostDriver_CreateUserCommand ()
			: base(nCommandIDs.CommandIDs.GhostDriver_CreateUser)
		{
			ReceiverList = new List<IGhostDriver_CreateUserReceiver> ();
		}

		public event OnGhostDriver_CreateUserHandler OnGhostDriver_CreateUser = delegate(cGhostDriver_UserEntity _Data) { };

		public override object Interpret (object _Data)
		{
			cGhostDriver_CreateUserData _GhostDriver_CreateUserData = JsonConvert.DeserializeObject<cGhostDriver_CreateUserData>(_Data.ToString());

			// FBUser holds a parsed JSON object, so its ToString text is deserialized a second
			// time into the entity.
			cGhostDriver_UserEntity _UserEntity = JsonConvert.DeserializeObject<cGhostDriver_UserEntity>(_GhostDriver_CreateUserData.FBUser.ToString());

			for(int _Index = 0; _Index < ReceiverList.Count; _Index++)
			{
				ReceiverList[_Index].ReceiveGhostDriver_CreateUser(_UserEntity);
			}

			OnGhostDriver_CreateUser(_UserEntity);

			// Returns the wrapper rather than the entity, so InterpretCommand's caller gets
			// cGhostDriver_CreateUserData.
			return _GhostDriver_CreateUserData;
		}

		public void Connect (IGhostDriver_CreateUserReceiver _Receiver)
		{
			ReceiverList.Add (_Receiver);
		}

		public void Disconnect (IGhostDriver_CreateUserReceiver _Receiver)
		{
			ReceiverList.Remove (_Receiver);
		}
	}

	public class cGhostDriver_CreateUserData
	{
		public System.Object FBUser;
	}
}
