/*
 * Holds the process-wide list of command sets. RegisterAll swaps in a caller-supplied list and
 * raises Ready, and Get looks a set up by exact Name, returning null when none matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Common
{
    public static class CommandSetInfo
    {
        static private IList<ICommandSet> commandSets;

        static CommandSetInfo()
        {
            commandSets = new List<ICommandSet>();
        }

        static public IList<ICommandSet> CommandSets
        {
            get { return commandSets; }
        }

        static public event EventHandler Ready;
        /// <summary>
        /// Stores the given list reference itself and notifies only handlers already attached to
        /// Ready, passing the list as sender.
        /// </summary>
        static public void RegisterAll(IList<ICommandSet> CommandSets)
        {
            commandSets = CommandSets;
            Ready?.Invoke(commandSets, EventArgs.Empty);
        }

        static public ICommandSet Get(string xName)
        {
            var I = commandSets;
            return I?.FirstOrDefault(x => x.Name == xName);
        }
    }
}
