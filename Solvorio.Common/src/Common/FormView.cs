// FormView: a named column layout that a form field container shows its query results in.
using System;
using System.Collections.Generic;

namespace Solvorio.Common
{
    /// <summary>
    /// The Add methods return the view itself so that columns can be chained; a null column is
    /// skipped, so optional columns can be passed as null.
    /// </summary>
    public class FormView : IFormView
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public bool IsDefault { get; set; }
        public EViewType ViewType { get; set; }
        public object UI { get; set; }
        public List<ViewColumn> Columns { get; } = new List<ViewColumn>();

        public IFormView AddColumn(ViewColumn column)
        {
            if (column != null)
                Columns.Add(column);
            return this;
        }

        public IFormView AddColumnIF(bool condition, ViewColumn column) => condition ? AddColumn(column) : this;

        public IFormView AddColumnIF(Func<bool> ifFunc, ViewColumn column) => AddColumnIF(ifFunc(), column);
    }
}
