using UnityEngine;

namespace nCommandGraph.nCommandIDs
{
	/// <summary>
	/// Bu class Commandlerin ID'lerinin tanimlandigi class'tir
	/// </summary>
	public static class CommandIDs
	{
		/// <summary>
		/// Initialize Edilecek Komutlarin ID'leri
		/// Komutlar ile ilgili cevabi almak icin 
		/// komutlarin ID'leri gerekmektedir
		/// </summary>
		public static cCommandID NoPermission = null;
		/// <summary>
		/// These stay null until Initialize runs. Command constructors read them, so this
		/// Initialize must run before CommandGraph.Initialize.
		/// </summary>
		public static cCommandID ApiVersion;
		public static cCommandID UsableCommands;
		public static cCommandID GetServerTime;

		// Ghost Driver
		public static cCommandID GhostDriver_CreateUser;
		public static cCommandID GhostDriver_SetScore;
		public static cCommandID GhostDriver_GetScore;
		public static cCommandID GhostDriver_GetFriendScores;


		/// <summary>
		/// Initialize eder componentleri
		/// </summary>
		public static void Initialize()
		{
			// The numbers must equal the IDs the server sends in ActionID and in the
			// usable-commands list. Only ID is compared, never Name.
			NoPermission = new cCommandID("NoPermission", 1);

			ApiVersion = new cCommandID("ApiVersion", 10);

			UsableCommands = new cCommandID("UsableCommands", 11);

			GetServerTime = new cCommandID("GetServerTime", 13);

			// Ghost Driver
			GhostDriver_CreateUser = new cCommandID ("GhostDriver_CreateUser", 801);
			GhostDriver_SetScore = new cCommandID ("GhostDriver_SetScore", 802);
			GhostDriver_GetScore = new cCommandID ("GhostDriver_GetScore", 803);
			GhostDriver_GetFriendScores = new cCommandID ("GhostDriver_GetFriendScores", 804);
		}
	}

	/// <summary>
	/// Komut ID'sinin sinifi
	/// </summary>
	public class cCommandID
	{
		// Komutun ismi, debug icin lazim olacak buyuk ihtimal
		public string Name;
		// Komutun ID'si bunun ile komutlar birbiri ile
		// esleseiyor
		public long ID;

		/// <summary>
		/// cCommandID class'inin constructor'i
		/// </summary>
		/// <param name="_Name">Komutun Ismi</param>
		/// <param name="_ID">Kumotunun ID'si</param>
		public cCommandID(string _Name, long _ID)
		{
			Name = _Name;
			ID = _ID;
		}
	}
}
