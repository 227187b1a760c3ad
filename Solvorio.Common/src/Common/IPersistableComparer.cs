/*
 * Compares IPersistable objects by ID alone and uses the ID itself as the hash code.
 */
using Solvorio.Common;
using System.Collections.Generic;

namespace Solvorio.Common
{
    public class IPersistableComparer<T> : IEqualityComparer<T> where T : IPersistable
    {
        public bool Equals(T o1, T o2)
        {
            return o1.ID == o2.ID;
        }

        public int GetHashCode(T obj)
        {
            return obj.ID;
        }
    }
}
