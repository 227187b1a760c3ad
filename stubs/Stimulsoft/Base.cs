// Plain stand-in for the Stimulsoft report engine: the list base of its collections and the licence key holder.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Base
{
    /// <summary>
    /// A typed list on CollectionBase, as the callers cast the engine's collections to CollectionBase.
    /// </summary>
    public class StiCollection<T> : CollectionBase
    {
        public T this[int index]
        {
            get { return (T)List[index]; }
            set { List[index] = value; }
        }

        /// <summary>
        /// A copy of the items in order.
        /// </summary>
        public List<T> Items => InnerList.Cast<T>().ToList();

        public int Add(T item) => List.Add(item);

        public void Insert(int index, T item) => List.Insert(index, item);

        public void Remove(T item) => List.Remove(item);

        public int IndexOf(T item) => List.IndexOf(item);

        public bool Contains(T item) => List.Contains(item);
    }

    /// <summary>
    /// Holds the key the program sets; the stand-in checks no licence and draws nothing.
    /// </summary>
    public static class StiLicense
    {
        public static string Key { get; set; }
    }
}
