using UnityEngine;
using Newtonsoft.Json;

namespace nCommandGraph.nCommands.nUsableCommands
{
	/// <summary>
	/// Token Bilgileri
	/// </summary>
	public class cTokenCommand
	{
		// Token Ismi
		public string Name;
		/// <summary>
		/// Copied into the matching command's Active flag.
		/// </summary>
		public bool Active;
		/// <summary>
		/// Matched against cCommandID.ID.
		/// </summary>
		public long ID;
		public string CommandText;
	}
}
