/*
 * Declares a void delegate type for handlers that receive a list of cTokenCommand objects.
 */
using UnityEngine;
using System.Collections.Generic;
using nCommandGraph.nCommands;
using nCommandGraph;

namespace nCommandGraph.nCommands.nUsableCommands
{
    public delegate void UsableCommandsHandler( List<cTokenCommand> _Data );
}
