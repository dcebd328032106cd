using nCommandGraph.nCommandIDs;

namespace nActionGraph
{
	/// <summary>
	/// One request to the game server: the command asked for and its data. Serialized as it is,
	/// it is the body that is posted, e.g. {"Command":{"Name":"ApiVersion","CID":10},"Data":null}.
	/// </summary>
	public class cAction
	{
		/// <summary>
		/// The command asked for; CID is matched against the reply's ActionID.ID.
		/// </summary>
		public cActionCommand Command;

		/// <summary>
		/// The command's body, or null when it needs none.
		/// </summary>
		public object Data;

		/// <summary>
		/// Drops the callbacks this request subscribed; not posted.
		/// </summary>
		private System.Action m_Disconnect;

		public cAction(cCommandID _CommandID, object _Data, System.Action _Disconnect)
		{
			Command = new cActionCommand();
			Command.Name = _CommandID.Name;
			Command.CID = _CommandID.ID;
			Data = _Data;
			m_Disconnect = _Disconnect;
		}

		/// <summary>
		/// Unsubscribes the request's callback and error handler; later calls do nothing.
		/// </summary>
		public void Disconnect()
		{
			if (m_Disconnect != null)
			{
				System.Action _Disconnect = m_Disconnect;
				m_Disconnect = null;
				_Disconnect();
			}
		}

		/// <summary>
		/// Name and ID of the command a request asks for.
		/// </summary>
		public class cActionCommand
		{
			public string Name;
			public long CID;
		}
	}
}
