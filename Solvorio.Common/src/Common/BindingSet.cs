/*
 * Keeps a BindingList<T> free of duplicates by pairing it with a private HashSet<T>. Every insert,
 * replace, remove and clear goes through the overridden item hooks, which change the hash set
 * first and touch the list only when the set actually changed, keeping both in step. When an
 * NHibernate PersistentGenericSet has been registered as parent, each hook first calls read() and
 * then dirty() on it, so lazy contents are read before a change and the owner is flagged as
 * modified. Sorting reorders the underlying List<T> in place with a reflection-based property
 * comparer and raises a Reset for bound views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
namespace Solvorio.Common
{
    [Serializable]
    public class BindingSet<T> : BindingList<T>, IBindingSet<T>
    {
        /// <summary>
        /// Mirror of the list's contents, used for fast duplicate checks; it is what rejects
        /// duplicates in InsertItem and SetItem.
        /// </summary>
        private readonly ISet<T> set;

        /// <summary>
        /// Sort state is NonSerialized, so it is not carried in a serialized copy; supportsSorting
        /// starts as true for new instances.
        /// </summary>
        [NonSerialized]
        private bool supportsSorting = true;
        [NonSerialized]
        private bool isSorted;
        [NonSerialized]
        private PropertyDescriptor property;
        [NonSerialized]
        private ListSortDirection direction;

        //Clone
        public Object Clone()
        {
            read();   // ensure data are in memory
            // The copy is filled through AddAll, so it has no registered parent and no sort state.
            var result = new BindingSet<T>();
            result.AddAll(this);
            return result;
        }

        //Convert ISet<T> to BindingSet<T>
        public static BindingSet<T> ConvertFrom(ISet<T> set)
        {
            try
            {
                // Entries() of a persistent wrapper is cast only after Count has loaded it; any
                // other ISet must already be a BindingSet<T>.
                if (set is PersistentBindingSet<T> bSet)
                {
                    var count = bSet.Count; // ensure data are in memory
                    return (BindingSet<T>)bSet.Entries();
                }
                else
                {
                    return (BindingSet<T>)set;
                }
            }
            catch (Exception e)
            {
                // Any failure, such as an InvalidCastException, is rethrown wrapped with the
                // source and target type names.
                throw new Exception("Cannot convert from " + set.GetType() + " to " + typeof(BindingSet<T>), e);
            }
        }

        //Constructor with initial values
        public BindingSet(ICollection<T> initialValues)
            : this()
        {
            // Duplicates in initialValues collapse to one entry, since AddAll goes through Add.
            AddAll(initialValues);
        }

        //constructor
        public BindingSet()
        {
            set = new HashSet<T>();
        }

        //constructor with sorting
        public BindingSet(string xSortingProperty) : this()
        {
            // SortDirectionCore reads the still-default direction field, which is
            // ListSortDirection.Ascending, so this constructor sorts ascending.
            ApplySort(xSortingProperty, SortDirectionCore);
        }

        //constructor with sorting, ascending/descending
        public BindingSet(string xSortingProperty, ListSortDirection xSortDirection) : this()
        {
            ApplySort(xSortingProperty, xSortDirection);
        }
        /// <summary>
        /// Hides BindingList.Add so it can report whether the item was new; new items are appended
        /// at the end, even when the list is sorted.
        /// </summary>
        public bool Add(T o)
        {
            if (Contains(o)) return false;
            InsertItem(Count, o);
            return true;
        }

        public bool Remove(T o)
        {
            return base.Remove(o);
        }

        public bool Contains(T o)
        {
            return base.Contains(o);
        }

        public bool AddAll(ICollection<T> c)
        {
            // Non-short-circuit | makes every item get added even after one succeeds; e.g. adding
            // [a, b] to {a} gives false | true = true.
            return c.Aggregate(false, (changed, o) => changed |
                Add(o));
        }

        public bool ContainsAll(ICollection<T> c)
        {
            // Stops at the first missing item; an empty collection gives true.
            return c.All(Contains);
        }

        public bool IsEmpty
        {
            get
            {
                read();
                return Count == 0;
            }
        }

        public bool RemoveAll(ICollection<T> c)
        {
            // Same non-short-circuit pattern as AddAll: every listed item is removed, and true
            // means at least one was present.
            return c.Aggregate(false, (changed, o) => changed |
                Remove(o));
        }

        public bool RetainAll(ICollection<T> c)
        {
            read();
            // Items to drop are collected first because removing while enumerating this list would
            // break the enumeration; e.g. {a, b, c} retaining [b] collects {a, c}, removes both
            // and returns true.
            ISet<T> toBeRemoved = new HashSet<T>(c);
            ISet<T> all = new HashSet<T>();
            foreach (var o in this)
                if (!toBeRemoved.Contains(o)) all.Add(o);

            if (RemoveAll(all))
            {
                dirty();
                return true;
            }

            return false;
        }

        protected override void InsertItem(int index, T item)
        {
            read();
            // A duplicate makes set.Add return false, so the insert is skipped with no list change
            // and no ListChanged event; dirty() runs before the list changes.
            if (set.Add(item))
            {
                dirty();
                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            read();
            // The item at index is removed from the list only when the hash set held it.
            if (set.Remove(this[index]))
            {
                dirty();
                base.RemoveItem(index);
            }
        }

        protected override void SetItem(int index, T item)
        {
            read();
            // Rejects a replacement that would duplicate an item held in another slot: with [a,
            // b], SetItem(0, b) is ignored, while SetItem(0, a) removes and re-adds a and still
            // raises the change.
            if (set.Contains(item) && !EqualityComparer<T>.Default.Equals(this[index], item)) return;
            var removed = set.Remove(this[index]);
            var added = set.Add(item);
            if (removed || added)
            {
                dirty();
                base.SetItem(index, item);
            }
        }

        protected override void ClearItems()
        {
            read();
            // Clearing an already empty set does nothing, so there is no Reset event and no dirty
            // flag.
            if (set.Count > 0)
            {
                set.Clear();
                dirty();
                base.ClearItems();
            }
        }

        

        /// <summary>
        /// Owning NHibernate collection, set through RegisterParentSet; while it is null, read()
        /// and dirty() do nothing.
        /// </summary>
        private NHibernate.Collection.Generic.PersistentGenericSet<T> internalSet;

        internal void RegisterParentSet(NHibernate.Collection.Generic.PersistentGenericSet<T> xSet)
        {
            this.internalSet = xSet;
        }

        private void read()
        {
            // Both helpers act only when a parent exists and reports WasInitialized.
            if (internalSet != null && internalSet.WasInitialized)
            {
                internalSet.Read();
            }
        }

        private void dirty()
        {
            if (internalSet != null && internalSet.WasInitialized)
            {
                internalSet.Dirty();
            }
        }
        protected override bool SupportsSortingCore => supportsSorting;
        protected override bool IsSortedCore => isSorted;
        protected override ListSortDirection SortDirectionCore => direction;
        protected override PropertyDescriptor SortPropertyCore => property;

        /// <summary>
        /// Compares two items by the value of the sort property, read through reflection; direction
        /// is applied by swapping the arguments.
        /// </summary>
        public class PropertyComparer<T1> : IComparer<T1>
        {
            private readonly ListSortDirection direction;
            private readonly PropertyDescriptor property;

            public PropertyComparer(PropertyDescriptor xProperty, ListSortDirection xDirection)
            {
                property = xProperty;
                direction = xDirection;
            }

            #region IComparer<T> Members

            public int Compare(T1 x, T1 y)
            {
                // The property is looked up on the runtime type of each item, so a subtype's own property
                // of the same name wins; the value must implement IComparable.
                var propertyInfo = x.GetType().GetProperty(property.Name);
                var x1 = (IComparable)propertyInfo.GetValue(x, null);
                var y1 = (IComparable)y.GetType().GetProperty(property.Name).GetValue(y, null);
                return direction == ListSortDirection.Ascending ? compareObject(x1, y1) : compareObject(y1, x1);
            }

            #endregion

            /// <summary>
            /// Null sorts before any value: (null, 5) gives -1, (5, null) gives 1 and (null, null)
            /// gives 0; descending swaps the arguments, so nulls go last.
            /// </summary>
            private int compareObject(IComparable x, IComparable y)
            {
                if (x != null && y != null) return x.CompareTo(y);
                if (x != null) return 1;
                return y != null ? -1 : 0;
            }
        }

        /// <summary>
        /// Setting false only changes what SupportsSortingCore reports to bound views; ApplySort
        /// does not check this flag.
        /// </summary>
        public bool AllowSorting
        {
            get => SupportsSortingCore;
            set => supportsSorting = value;
        }

        public ListSortDirection SortDirection => direction;
        public string SortProperty => property.Name;
        public bool IsSorted => isSorted;

        protected override void ApplySortCore(PropertyDescriptor xProperty, ListSortDirection xDirection)
        {
            // Property and direction are stored before the check, so they reflect the request even
            // when the list cannot be sorted.
            property = xProperty;
            direction = xDirection;

            // Only a List<T> backing store is sorted in place; List.Sort is not stable, so items
            // with equal keys may change order. The hash set is unordered and needs no update.
            if (Items is List<T> list)
            {

                var comparer = new PropertyComparer<T>(xProperty, xDirection);

                list.Sort(comparer);

                isSorted = true;
            }
            else
            {
                isSorted = false;
            }
            // Reset makes bound controls re-read the whole list; it is raised whether or not
            // sorting happened.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the flag is cleared; the items keep their current order.
            isSorted = false;
        }

        public void ApplySort(string xPropertyName, ListSortDirection xDirection)
        {
            // Properties come from typeof(T), not from the runtime types of the items, and an
            // unknown name throws ArgumentException.
            var xProperty = TypeDescriptor.GetProperties(typeof(T))[xPropertyName];

            if (xProperty == null)
            {
                throw new ArgumentException(xPropertyName + " is not a valid property for type:" + typeof(T).Name);
            }
            ApplySortCore(xProperty, xDirection);
        }

        public void RemoveSort()
        {
            try
            {
                // Clears the sort state through RemoveSortCore; any exception is swallowed.
                RemoveSortCore();
            }
            catch (Exception)
            {
            }
        }

        #region ISet Members

        /// <summary>
        /// The object overloads cast to T, so an argument of another type throws
        /// InvalidCastException; Add goes through the ISet&lt;T&gt; interface.
        /// </summary>
        public bool Add(Object o)
        {
            return ((ISet<T>)this).Add((T)o);
        }

        public bool Contains(Object o)
        {
            // Goes through ICollection<T>, which scans the list instead of using the hash set.
            return ((ICollection<T>)this).Contains((T)o);
        }

        public bool ContainsAll(ICollection c)
        {
            // Stops at the first element not found; each element reaches Contains(Object), which
            // casts it to T.
            foreach (var o in c)
                if (!Contains(o)) return false;
            return true;
        }

        public void IntersectWith(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool Remove(Object o)
        {
            return ((ICollection<T>)this).Remove((T)o);
        }

        private bool RemoveAll(ICollection c)
        {
            var result = false;
            foreach (var o in c)
                result |= Remove(o);
            return result;
        }

        #endregion

        public void UnionWith(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public void ExceptWith(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public void SymmetricExceptWith(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool IsSubsetOf(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool IsSupersetOf(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool IsProperSupersetOf(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool IsProperSubsetOf(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool Overlaps(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }

        public bool SetEquals(System.Collections.Generic.IEnumerable<T> other)
        {
            throw new NotImplementedException();
        }
    }
}
