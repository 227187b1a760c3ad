/*
 * Process-wide registry of ISystem objects: it starts with an empty list, RegisterAll replaces it
 * with the caller's list, and Get returns the first entry whose Name equals the given one, or
 * null.
 */
using System;
using System.Collections.Generic;

namespace Solvorio.Common
{
    public static class SystemInfo
    {
        static private IList<ISystem> systems;
        static SystemInfo()
        {
            systems = new List<ISystem>();
        }

        static public IList<ISystem> Systems
        {
            get { return systems; }
        }

        static public void RegisterAll(IList<ISystem> Systems)
        {
            systems = Systems;
        }

        static public ISystem Get(String Name)
        {
            foreach (ISystem sy in systems)
                if (sy.Name == Name)
                    return sy;

            return null;
        }
    }
}
