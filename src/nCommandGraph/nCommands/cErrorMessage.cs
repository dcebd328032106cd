using UnityEngine;

namespace nCommandGraph.nCommands
{
	/// <summary>
	/// Error Message Class
	/// </summary>
	public class cErrorMessage
	{
		// Gelen hata mesaji
		public string ErrorMessage;
	}
}
