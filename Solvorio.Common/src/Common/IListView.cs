/*
 * Declares what a searchable, sortable list control exposes to the rest of the program. It covers
 * search text and mode, column and member bindings, and single or multiple selection read as
 * items, values or top nodes. It also declares events for checking, selecting, searching, closing
 * and item caching. CacheItems is the only event that carries typed arguments, ItemsEventArgs; the
 * others use plain EventHandler.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

namespace Solvorio.Common
{
    public interface IListView : IDataView
    {
        string SearchText { get; set; }
        SearchMode SearchMode { get; set; }
        ListSortOrder Sorting { get; set; }
        ViewColumnCollection Columns { get; set; }
        string DisplayMember { get; set; }
        bool MultiSelect { get; set; }
        object SelectedItem { get; set; }
        /// <summary>
        /// The three selection lists are get-only, so a multiple selection is never replaced by
        /// assignment; only SelectedItem and SelectedValue are settable.
        /// </summary>
        IList SelectedTopNodes { get; }
        IList SelectedItems { get; }
        object SelectedValue { get; set; }
        IList SelectedValues { get; }
        string ValueMember { get; set; }
        string BriefMember { get; set; }
        Size DropDownSize { get; set; }
        bool HeaderVisible { get; set; }
        bool QueryOnSearch { get; set; }
        bool AllowRefresh { get; set; }

        void Refresh();
        event EventHandler CheckItem;
        event EventHandler Close;
        event EventHandler ItemSelected;
        event EventHandler SelectedItemChanged;
        event EventHandler SelectedItemCollectionChanged;
        event EventHandler SelectedValueChanged;
        event EventHandler SelectItem;
        event EventHandler SearchTextChanged;
        event System.EventHandler<ItemsEventArgs> CacheItems;
    }
}
