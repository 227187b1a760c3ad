/*
 * Holds grid columns keyed by Name: adding a column whose name already exists replaces it in
 * place, and null items are silently ignored.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Solvorio.Common
{
	public class ViewColumnCollection : Collection<ViewColumn>
	{
		public ViewColumnCollection()
			: base()
		{
		}

		public ViewColumnCollection(IEnumerable<ViewColumn> columns)
			: base()
		{
			AddRange(columns);
		}

		public ViewColumnCollection(params ViewColumn[] columns)
			: this((IEnumerable<ViewColumn>)columns)
		{
		}

		public void AddRange(IEnumerable<ViewColumn> columns)
		{
			foreach (ViewColumn column in columns)
				this.Add(column);
		}

		protected override void InsertItem(int index, ViewColumn item)
		{
			if (item == null)
				return;
			// Replace a column with the same name
			foreach (var parameter in this)
				if (parameter.Name == item.Name)
				{
					// Goes through SetItem, whose duplicate check skips the column at this index,
					// so the replacement passes.
					this[IndexOf(parameter)] = item;
					return;
				}
			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, ViewColumn item)
		{
			if (item == null)
				return;
			// Disallow multiple columns with the same name
			foreach (var column in this)
				if (column.Name != this[index].Name && column.Name == item.Name)
					return;
			// Reached only when no column at another index holds item's name; setting index 0 to a
			// column named B while B sits at index 1 does nothing.
			base.SetItem(index, item);
		}

		public ViewColumn this[string key]
		{
			get
			{
				foreach (var column in this)
					if (column.Name == key)
						return column;
				// No column matched; callers get null rather than an exception.
				return null;
			}
		}

	}
}
