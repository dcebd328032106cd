using Newtonsoft.Json;
using nCommandGraph;
using nCommandGraph.nCommandIDs;
using nCommandGraph.nCommands;
using nCommandGraph.nCommands.nApiVersion;
using nCommandGraph.nCommands.nUsableCommands;
using nCommandGraph.nCommands.nGhostDriver_CreateUser;
using nEntities;
using nUtils;
using nWebGraph;

namespace nActionGraph
{
	/// <summary>
	/// Sends requests to the game server. Each call subscribes its callback to the command's event
	/// and its error handler to the command's ErrorHandler for this one request, posts, and hands
	/// the reply to CommandGraph. Callbacks may be null.
	/// </summary>
	public static class ActionGraph
	{
		/// <summary>
		/// Asks the server for its API version.
		/// </summary>
		public static void GetApiVersion(OnApiVersionHandler _Callback, OnErrorHandler _Error)
		{
			cApiVersionCommand _Command = CommandGraph.ApiVersionCommand;

			_Command.OnApiVersion += _Callback;
			_Command.ErrorHandler += _Error;

			Send(new cAction(CommandIDs.ApiVersion, null, delegate()
			{
				_Command.OnApiVersion -= _Callback;
				_Command.ErrorHandler -= _Error;
			}));
		}

		/// <summary>
		/// Asks the server which commands are usable.
		/// </summary>
		public static void GetUsableCommands(UsableCommandsHandler _Callback, OnErrorHandler _Error)
		{
			cUsableCommandsCommand _Command = CommandGraph.UsableCommandsCommand;

			_Command.UsableCommands += _Callback;
			_Command.ErrorHandler += _Error;

			Send(new cAction(CommandIDs.UsableCommands, null, delegate()
			{
				_Command.UsableCommands -= _Callback;
				_Command.ErrorHandler -= _Error;
			}));
		}

		/// <summary>
		/// Registers the Facebook user as a ghost-driver user; the server answers the stored user.
		/// </summary>
		public static void GhostDriver_CreateUser(OnGhostDriver_CreateUserHandler _Callback, OnErrorHandler _Error, string _FBUserID, string _FBUserName)
		{
			cGhostDriver_CreateUserCommand _Command = CommandGraph.GhostDriver_CreateUserCommand;

			_Command.OnGhostDriver_CreateUser += _Callback;
			_Command.ErrorHandler += _Error;

			Send(new cAction(CommandIDs.GhostDriver_CreateUser, new cUserEntity_ForSend(_FBUserID, _FBUserName), delegate()
			{
				_Command.OnGhostDriver_CreateUser -= _Callback;
				_Command.ErrorHandler -= _Error;
			}));
		}

		/// <summary>
		/// Posts the request and waits for the reply. A failed post goes to the command's error
		/// handlers, a reply to InterpretCommand. The subscriptions are dropped in every case,
		/// also when the reply held nothing for this command.
		/// </summary>
		private static void Send(cAction _Action)
		{
			try
			{
				string _Reply = HttpUtils.PostExternalApi(WebGraph.WebUrl, JsonConvert.SerializeObject(_Action));

				if (_Reply == "Error")
					CommandGraph.SendError(_Action);
				else
					CommandGraph.InterpretCommand(_Action, _Reply);
			}
			finally
			{
				_Action.Disconnect();
			}
		}
	}
}
