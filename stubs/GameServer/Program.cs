// Stand-in for the game's server: a small local HTTP server that answers the requests of
// nActionGraph.ActionGraph (POST /ExternalApies). Usage: GameServer [port] [apiVersion].
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace nGameServer
{
	/// <summary>
	/// Starts the server on 127.0.0.1 and runs until Ctrl+C or a stop signal.
	/// </summary>
	public static class Program
	{
		/// <summary>
		/// Same as WebGraph's default address in the game.
		/// </summary>
		public const int DefaultPort = 5080;

		public static int Main(string[] _Args)
		{
			int _Port = DefaultPort;
			if (_Args.Length > 0 && !int.TryParse(_Args[0], out _Port))
			{
				Console.Error.WriteLine("usage: GameServer [port] [apiVersion]");
				return 2;
			}

			string _Version = _Args.Length > 1 ? _Args[1] : GameServer.DefaultApiVersion;

			GameServer _Server = new GameServer();
			_Server.Log = Console.Out;
			_Server.Start(_Port, _Version);
			Console.WriteLine("Game server stand-in on " + _Server.Url + ", API version " + _Server.ApiVersion);

			ManualResetEvent _Stopped = new ManualResetEvent(false);
			Console.CancelKeyPress += delegate(object _Sender, ConsoleCancelEventArgs _Event)
			{
				_Event.Cancel = true;
				_Stopped.Set();
			};
			PosixSignalRegistration _Term = PosixSignalRegistration.Create(PosixSignal.SIGTERM, delegate(PosixSignalContext _Context)
			{
				_Context.Cancel = true;
				_Stopped.Set();
			});

			_Stopped.WaitOne();
			_Server.Stop();
			_Term.Dispose();
			return 0;
		}
	}
}
