using nCommandGraph;
using nCommandGraph.nCommandIDs;

namespace nWebGraph
{
	/// <summary>
	/// Where the game server is and which API version the client speaks; starts the commands.
	/// </summary>
	public static class WebGraph
	{
		/// <summary>
		/// Environment variable holding the game server's address, e.g. "http://127.0.0.1:5080".
		/// </summary>
		private const string WebUrlSetting = "GAME_SERVER_URL";

		/// <summary>
		/// Used when the setting is not given.
		/// </summary>
		private const string DefaultWebUrl = "http://127.0.0.1:5080";

		/// <summary>
		/// Must equal the ApiVersion the server answers, or every reply is ignored.
		/// </summary>
		public const string Version = "1.0";

		/// <summary>
		/// The server's address without a trailing "/", read from the setting each time.
		/// </summary>
		public static string WebUrl
		{
			get
			{
				string _Url = System.Environment.GetEnvironmentVariable(WebUrlSetting);
				if (string.IsNullOrEmpty(_Url))
					_Url = DefaultWebUrl;

				return _Url.TrimEnd('/');
			}
		}

		/// <summary>
		/// IDs first, since each command copies its ID; then the commands, which ask the
		/// server for its version and usable commands.
		/// </summary>
		public static void Initialize()
		{
			CommandIDs.Initialize();
			CommandGraph.Initialize();
		}
	}
}
