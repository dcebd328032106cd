// Stand-in for the game's server: answers the game's requests in memory, over HTTP on 127.0.0.1.
// Usable in-process by tests: new GameServer(), Start(port, version), GetUsers(), Stop().
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace nGameServer
{
	/// <summary>
	/// Serves POST /ExternalApies. The request body is the game's serialized cAction,
	/// {"Command":{"Name":..,"CID":..},"Data":..}; the answer is
	/// {"Commands":[{"ActionID":{"Name":..,"ID":..},"Data":{..},"IsError":false}]}.
	/// ApiVersion (10) answers the version given to Start, UsableCommands (11) the commands served
	/// here, GhostDriver_CreateUser (801) stores the user and answers it; anything else is an
	/// error reply with an ErrorMessage.
	/// </summary>
	public class GameServer
	{
		/// <summary>
		/// Same as WebGraph.Version in the game.
		/// </summary>
		public const string DefaultApiVersion = "1.0";

		public const long ApiVersionID = 10;
		public const long UsableCommandsID = 11;
		public const long GhostDriver_CreateUserID = 801;

		/// <summary>
		/// The commands served, by ID, as UsableCommands lists them.
		/// </summary>
		private static readonly KeyValuePair<long, string>[] ServedCommands = new KeyValuePair<long, string>[]
		{
			new KeyValuePair<long, string>(ApiVersionID, "ApiVersion"),
			new KeyValuePair<long, string>(UsableCommandsID, "UsableCommands"),
			new KeyValuePair<long, string>(GhostDriver_CreateUserID, "GhostDriver_CreateUser"),
		};

		private HttpListener m_Listener;
		private Thread m_Thread;
		private readonly List<GameServerUser> m_Users = new List<GameServerUser>();
		private readonly object m_Lock = new object();

		/// <summary>
		/// The port listened on; the one Start picked when it was given 0.
		/// </summary>
		public int Port { get; private set; }

		/// <summary>
		/// The version ApiVersion answers.
		/// </summary>
		public string ApiVersion { get; private set; }

		/// <summary>
		/// The address to give the game (GAME_SERVER_URL), without a trailing "/".
		/// </summary>
		public string Url { get { return "http://127.0.0.1:" + Port; } }

		/// <summary>
		/// When set, one line per request is written here.
		/// </summary>
		public TextWriter Log;

		/// <summary>
		/// Starts listening on 127.0.0.1:_Port (0 picks a free port) in a background thread.
		/// </summary>
		public void Start(int _Port, string _ApiVersion = DefaultApiVersion)
		{
			if (m_Listener != null)
				throw new InvalidOperationException("The game server is already started.");

			if (_Port == 0)
				_Port = FreePort();

			Port = _Port;
			ApiVersion = _ApiVersion;

			m_Listener = new HttpListener();
			m_Listener.Prefixes.Add(Url + "/");
			m_Listener.Start();

			HttpListener _Listener = m_Listener;
			m_Thread = new Thread(delegate() { Serve(_Listener); });
			m_Thread.IsBackground = true;
			m_Thread.Name = "GameServer";
			m_Thread.Start();
		}

		/// <summary>
		/// Stops listening. The stored users are kept until the object is dropped.
		/// </summary>
		public void Stop()
		{
			if (m_Listener == null)
				return;

			m_Listener.Close();
			m_Listener = null;
			m_Thread.Join(5000);
			m_Thread = null;
		}

		/// <summary>
		/// Copies of the users stored so far, in the order they were created.
		/// </summary>
		public List<GameServerUser> GetUsers()
		{
			lock (m_Lock)
			{
				List<GameServerUser> _Users = new List<GameServerUser>();
				foreach (GameServerUser _User in m_Users)
					_Users.Add(_User.Copy());
				return _Users;
			}
		}

		private static int FreePort()
		{
			TcpListener _Probe = new TcpListener(IPAddress.Loopback, 0);
			_Probe.Start();
			int _Port = ((IPEndPoint)_Probe.LocalEndpoint).Port;
			_Probe.Stop();
			return _Port;
		}

		private void Serve(HttpListener _Listener)
		{
			while (true)
			{
				HttpListenerContext _Context;
				try
				{
					_Context = _Listener.GetContext();
				}
				catch (Exception)
				{
					// Closed by Stop.
					return;
				}

				try
				{
					HandleRequest(_Context);
				}
				catch (Exception _Exception)
				{
					WriteLog("failed: " + _Exception.Message);
					try { _Context.Response.Abort(); } catch (Exception) { }
				}
			}
		}

		private void HandleRequest(HttpListenerContext _Context)
		{
			HttpListenerRequest _Request = _Context.Request;

			if (_Request.HttpMethod != "POST" || _Request.Url.AbsolutePath.TrimEnd('/') != "/ExternalApies")
			{
				WriteLog(_Request.HttpMethod + " " + _Request.Url.AbsolutePath + " -> 404");
				Answer(_Context, 404, "Not found");
				return;
			}

			string _Body;
			using (StreamReader _Reader = new StreamReader(_Request.InputStream, Encoding.UTF8))
				_Body = _Reader.ReadToEnd();

			Answer(_Context, 200, Reply(_Body));
		}

		/// <summary>
		/// The JSON answer to one request body.
		/// </summary>
		public string Reply(string _Body)
		{
			JsonObject _Command;
			long _CID;
			string _Name;
			JsonNode _Data;
			try
			{
				JsonObject _Request = JsonNode.Parse(_Body).AsObject();
				_Command = _Request["Command"].AsObject();
				_CID = _Command["CID"].GetValue<long>();
				_Name = _Command["Name"] == null ? null : _Command["Name"].GetValue<string>();
				_Data = _Request["Data"];
			}
			catch (Exception)
			{
				WriteLog("bad request -> error");
				return Error(0, "Unknown", "Bad request: expected {\"Command\":{\"Name\":..,\"CID\":..},\"Data\":..}");
			}

			switch (_CID)
			{
			case ApiVersionID:
				WriteLog("ApiVersion -> " + ApiVersion);
				return Answer(_CID, "ApiVersion", new JsonObject { ["ApiVersion"] = ApiVersion });

			case UsableCommandsID:
				JsonArray _Tokens = new JsonArray();
				foreach (KeyValuePair<long, string> _Served in ServedCommands)
				{
					_Tokens.Add(new JsonObject
					{
						["Name"] = _Served.Value,
						["Active"] = true,
						["ID"] = _Served.Key,
						["CommandText"] = _Served.Value,
					});
				}
				WriteLog("UsableCommands -> " + _Tokens.Count + " commands");
				return Answer(_CID, "UsableCommands", new JsonObject { ["TokenDetails"] = _Tokens });

			case GhostDriver_CreateUserID:
				string _FBUserID = ReadString(_Data, "FBUserID");
				string _FBUserName = ReadString(_Data, "FBUserName");
				if (string.IsNullOrEmpty(_FBUserID))
				{
					WriteLog("GhostDriver_CreateUser without FBUserID -> error");
					return Error(_CID, "GhostDriver_CreateUser", "FBUserID is missing.");
				}
				GameServerUser _User = CreateUser(_FBUserID, _FBUserName);
				WriteLog("GhostDriver_CreateUser " + _FBUserID + " -> user " + _User.ID);
				return Answer(_CID, "GhostDriver_CreateUser", new JsonObject { ["FBUser"] = _User.ToJson() });

			default:
				WriteLog((_Name ?? "?") + " (" + _CID + ") -> not served");
				return Error(_CID, _Name ?? "Unknown", "Command " + (_Name ?? "") + " (" + _CID + ") is not served.");
			}
		}

		/// <summary>
		/// Stores a new user, or gives back the one with this Facebook ID with its name and
		/// update date renewed.
		/// </summary>
		private GameServerUser CreateUser(string _FBUserID, string _FBUserName)
		{
			long _Now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			lock (m_Lock)
			{
				foreach (GameServerUser _Stored in m_Users)
				{
					if (_Stored.FBUserID == _FBUserID)
					{
						_Stored.FBUserName = _FBUserName;
						_Stored.UpdateDate = _Now;
						return _Stored.Copy();
					}
				}

				GameServerUser _User = new GameServerUser();
				_User.ID = m_Users.Count + 1;
				_User.CreateDate = _Now;
				_User.UpdateDate = _Now;
				_User.FBUserID = _FBUserID;
				_User.FBUserName = _FBUserName;
				m_Users.Add(_User);
				return _User.Copy();
			}
		}

		private static string ReadString(JsonNode _Data, string _Field)
		{
			if (_Data is JsonObject && _Data[_Field] is JsonValue)
				return _Data[_Field].ToString();
			return null;
		}

		private static string Answer(long _CID, string _Name, JsonObject _Data)
		{
			return Wrap(_CID, _Name, _Data, false);
		}

		private static string Error(long _CID, string _Name, string _Message)
		{
			return Wrap(_CID, _Name, new JsonObject { ["ErrorMessage"] = _Message }, true);
		}

		private static string Wrap(long _CID, string _Name, JsonObject _Data, bool _IsError)
		{
			JsonObject _Command = new JsonObject
			{
				["ActionID"] = new JsonObject { ["Name"] = _Name, ["ID"] = _CID },
				["Data"] = _Data,
				["IsError"] = _IsError,
			};
			return new JsonObject { ["Commands"] = new JsonArray(_Command) }.ToJsonString();
		}

		private static void Answer(HttpListenerContext _Context, int _Status, string _Text)
		{
			byte[] _Bytes = Encoding.UTF8.GetBytes(_Text);
			_Context.Response.StatusCode = _Status;
			_Context.Response.ContentType = _Status == 200 ? "application/json; charset=utf-8" : "text/plain; charset=utf-8";
			_Context.Response.ContentLength64 = _Bytes.Length;
			_Context.Response.OutputStream.Write(_Bytes, 0, _Bytes.Length);
			_Context.Response.OutputStream.Close();
		}

		private void WriteLog(string _Line)
		{
			TextWriter _Log = Log;
			if (_Log != null)
			{
				lock (_Log)
					_Log.WriteLine("[GameServer] " + _Line);
			}
		}
	}

	/// <summary>
	/// A stored ghost-driver user; the fields of the game's cGhostDriver_UserEntity.
	/// </summary>
	public class GameServerUser
	{
		public long ID;
		public long UpdateDate;
		public long CreateDate;
		public string FBUserID;
		public string FBUserName;

		public GameServerUser Copy()
		{
			return (GameServerUser)MemberwiseClone();
		}

		public JsonObject ToJson()
		{
			return new JsonObject
			{
				["ID"] = ID,
				["UpdateDate"] = UpdateDate,
				["CreateDate"] = CreateDate,
				["FBUserID"] = FBUserID,
				["FBUserName"] = FBUserName,
			};
		}
	}
}
