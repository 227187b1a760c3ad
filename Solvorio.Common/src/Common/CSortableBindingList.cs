/*
 * Supplies a BindingList of untyped objects that bound views can sort by clicking a column, or
 * that code can sort by property name. Sorting reorders the backing list in place using
 * PropertyComparer and then raises a Reset event so bound controls reload. The comparer reads the
 * named property from each item through TypeDescriptor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Solvorio.Common
{
    public class CSortableBindingList : BindingList<object>
    {
        private bool isSorted;
        private PropertyDescriptor property;
        private ListSortDirection direction;
        public CSortableBindingList()
        {
        }
        /// <summary>
        /// Any enumerable argument is copied item by item. Any other argument, including null,
        /// leaves the list empty.
        /// </summary>
        public CSortableBindingList(object list)
        {
            if (list is System.Collections.IEnumerable li)
                foreach (var item in li)
                {
                    this.Add(item);
                }
        }
        protected override bool SupportsSortingCore
        {
            get
            {
                return true;
            }
        }

        protected override bool IsSortedCore
        {
            get
            {
                return isSorted;
            }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return direction;
            }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return property;
            }
        }

        /// <summary>
        /// The sort only happens when the backing store is a List&lt;object&gt;. Otherwise the
        /// property and direction are still recorded but IsSortedCore reports false.
        /// </summary>
        protected override void ApplySortCore(PropertyDescriptor xProperty, ListSortDirection xDirection)
        {
            property = xProperty;
            direction = xDirection;
            List<object> itemsList = Items as List<object>;
            if (itemsList != null)
            {
                PropertyComparer<object> pc = new PropertyComparer<object>(xProperty, xDirection);
                itemsList.Sort(pc);
                isSorted = true;
            }
            else
            {
                isSorted = false;
            }

            // Reset with index -1 tells bound controls the whole list changed, since every
            // position may have moved.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
        /// <summary>
        /// The property is resolved from the first item's type, so every item should expose it. An
        /// empty list returns at once without recording any sort. A name the first item lacks
        /// throws ArgumentException.
        /// </summary>
        public void ApplySort(string xPropertyName, ListSortDirection xDirection)
        {

            if (!Items.Any())
                return;

            var pd = TypeDescriptor.GetProperties(Items.First().GetType())[xPropertyName];

            if (pd == null)
            {
                throw new ArgumentException(xPropertyName + " is not a valid property for type:" + Items.First().GetType().Name);
            }


            this.ApplySortCore(pd, xDirection);
        }
        /// <summary>
        /// Only clears the flag. Items keep their sorted order.
        /// </summary>
        protected override void RemoveSortCore()
        {
            isSorted = false;
        }
    }

    /// <summary>
    /// Looks the property up by name on each object, so items of different types that share a
    /// property name can be compared.
    /// </summary>
    public class PropertyComparer<Object> : IComparer<object>
    {
        private PropertyDescriptor property;
        private ListSortDirection direction;

        public PropertyComparer(PropertyDescriptor xProperty, ListSortDirection xDirection)
        {
            property = xProperty;
            direction = xDirection;
        }

        public int Compare(object x, object y)
        {
            try
            {
                // Both values must implement IComparable. Any exception here, such as a missing
                // property, a non-comparable value or mismatched types inside CompareTo, makes the
                // pair count as equal.
                IComparable obj1 = (IComparable)TypeDescriptor.GetProperties(x)[property.Name].GetValue(x);
                IComparable obj2 = (IComparable)TypeDescriptor.GetProperties(y)[property.Name].GetValue(y);
                if (direction == ListSortDirection.Ascending)
                {
                    return compareObject(obj1, obj2);
                }
                else
                {
                    // Descending order swaps the arguments instead of negating the result.
                    return compareObject(obj2, obj1);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }
        /// <summary>
        /// Null sorts before any value, and two nulls are equal. Ascending 3, null, 1 becomes null,
        /// 1, 3.
        /// </summary>
        private int compareObject(IComparable x, IComparable y)
        {
            if (x != null)
            {
                if (y != null)
                {
                    return x.CompareTo(y);
                }
                else
                {
                    return 1;
                }
            }
            else if (y != null)
            {
                return -1;
            }
            else
                return 0;
        }
    }
}
