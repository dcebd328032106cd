/*
 * Raw token entries, each later reparsed from its ToString text.
 */
using UnityEngine;

namespace nCommandGraph.nCommands.UsableCommands
{
	public class cUsableCommandsData
	{
		public System.Object[] TokenDetails;
	}
}
