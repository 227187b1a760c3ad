/*
 * Holds a pool of available fields and an ordered selection of chosen ones, as used for a report's
 * columns, groups and orders. Items move between the two lists by index. Add clones a pool item
 * into the selection, and Remove sends a selected item back to the pool unless it is custom. The
 * Move methods reorder the selection by adjacent swaps and return the item's new index. A selected
 * item whose Freezed value is true cannot be removed and is not moved when it is the item at the
 * given index. Both lists are null unless New creates them or they are set directly, as a JSON
 * load does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using System.ComponentModel;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Report
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class DoubleList<T> where T : AbstractField
    {
        public static DoubleList<T> New()
        {
            return new DoubleList<T>() { unselected = new BindingList<T>(), selected = new BindingList<T>() };
        }

        public DoubleList() { }

        BindingList<T> unselected;
        [Newtonsoft.Json.JsonProperty]
        public BindingList<T> Unselected
        {
            get { return unselected; }
            set { unselected = value; }
        }

        BindingList<T> selected;
        [Newtonsoft.Json.JsonProperty]
        public BindingList<T> Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        /// <summary>
        /// Selected items come first, in order, then the pool; a null list is skipped, so the
        /// result is never null.
        /// </summary>
        [XmlIgnore]
        public T[] All
        {
            get
            {
                List<T> all = new List<T>();
                if (selected != null)
                {
                    all.AddRange(selected);
                }
                if (unselected != null)
                {
                    all.AddRange(unselected);
                }
                return all.ToArray();
            }
        }

        /// <summary>
        /// Matches by Name and searches the selection before the pool, so a name found in both
        /// returns the selected one.
        /// </summary>
        public T Find(string key)
        {
            if (selected != null)
            {
                foreach (T item in Selected)
                {
                    if (item.Name == key)
                        return item;
                }
            }
            if (unselected != null)
            {
                foreach (T item in Unselected)
                {
                    if (item.Name == key)
                        return item;
                }
            }
            return null;
        }

        /// <summary>
        /// A missing pool or an out-of-range index is ignored, and Selected must already exist. The
        /// selection gets a clone under the original name, while the pool item is renamed by
        /// appending its index. With isCustom the renamed item stays in the pool, so "Amount" at
        /// index 3 puts "Amount" in the selection and leaves "Amount3" in the pool.
        /// </summary>
        public void Add(int index, bool isCustom = false)
        {
            if (unselected == null || index < 0 || index > unselected.Count - 1)
            {
                return;
            }

            T column = unselected[index];
            object si = CalrenorOther.Clone(column);
            column.Name = column.Name + index.ToString();
            selected.Add((T)si);
            if (!isCustom)
            {
                unselected.RemoveAt(index);
            }
        }

        public void AddAll()
        {
            if (unselected == null)
            {
                return;
            }

            // Takes a snapshot because each Add removes from the pool, and looks up the index
            // again for each item because removals shift the positions.
            foreach (T si in this.Unselected.Where(c => !c.IsCustom).ToList())
            {
                if (!si.IsCustom)
                {
                    Add(unselected.IndexOf(si));
                }
            }
        }

        /// <summary>
        /// Freezed is read through Convert.ToBoolean, so a null counts as not frozen. An item
        /// marked IsCustom is dropped rather than returned to the pool.
        /// </summary>
        public void Remove(int index)
        {
            if (unselected == null || index < 0 || index > selected.Count - 1)
            {
                return;
            }

            T column = selected[index];
            if (Convert.ToBoolean(column.Freezed))
            {
                return;
            }
            selected.RemoveAt(index);
            if (!column.IsCustom)
            {
                unselected.Add(column);
            }
        }

        public void RemoveAll()
        {
            if (unselected == null)
            {
                return;
            }

            // The index advances only past frozen items, because each removal shifts the next item
            // into the same slot: [F, a, b] becomes [F, b] and then [F].
            int index = 0;
            while (selected.Count > index)
            {
                if (Convert.ToBoolean(selected[index].Freezed))
                {
                    index++;
                    continue;
                }
                Remove(index);
            }
        }

        /// <summary>
        /// Swaps the item with its predecessor and returns where it now sits. Index 0 returns 0,
        /// and a frozen item returns its own index unchanged.
        /// </summary>
        public int MoveBack(int index)
        {
            if (index <= 0)
            {
                return 0;
            }
            if (Convert.ToBoolean(selected[index].Freezed))
            {
                return index;
            }

            T temp = selected[index - 1];
            selected[index - 1] = selected[index];
            selected[index] = temp;
            return index - 1;
        }

        /// <summary>
        /// An index at or past the last slot returns Count - 1, which is -1 for an empty selection.
        /// </summary>
        public int MoveNext(int index)
        {
            if (index >= selected.Count - 1)
            {
                return selected.Count - 1;
            }
            if (Convert.ToBoolean(selected[index].Freezed))
            {
                return index;
            }

            T temp = selected[index + 1];
            selected[index + 1] = selected[index];
            selected[index] = temp;
            return index + 1;
        }

        /// <summary>
        /// Repeats MoveBack on the same item. That item was just checked as not frozen, so every
        /// step moves it and the loop ends at 0: 3, then 2, 1, 0.
        /// </summary>
        public int MoveFirst(int index)
        {
            if (index <= 0)
            {
                return 0;
            }
            if (Convert.ToBoolean(selected[index].Freezed))
            {
                return index;
            }

            int nextIndex;
            do
            {
                nextIndex = MoveBack(index);
                index = nextIndex;
            } while (nextIndex > 0);
            return index;
        }

        /// <summary>
        /// Mirror of MoveFirst built on MoveNext; it ends at Count - 1.
        /// </summary>
        public int MoveLast(int index)
        {
            if (index >= selected.Count - 1)
            {
                return selected.Count - 1;
            }
            if (Convert.ToBoolean(selected[index].Freezed))
            {
                return index;
            }

            int nextIndex;
            do
            {
                nextIndex = MoveNext(index);
                index = nextIndex;
            } while (nextIndex < selected.Count - 1);
            return index;
        }
    }
}
