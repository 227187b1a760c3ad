// ViewColumn: one column of a list view or lookup, as the hosts lay it out.
using System;

namespace Solvorio.Common
{
    /// <summary>
    /// A grid column: the row member it shows (Name), its header (Text), value type, display format
    /// and layout flags. The positional flags after the width are fillWidth, visible, sum and
    /// frozen, in that order.
    /// </summary>
    public class ViewColumn
    {
        /// <summary>
        /// hidden turns visible off; sumable and isTotalize both ask for a sum.
        /// </summary>
        public ViewColumn(string name, string text, Type type, string format, int width = 100, bool fillWidth = false,
            bool visible = true, bool sumable = false, bool frozen = false, bool hidden = false, bool isSortable = true,
            bool isTotalize = false, bool isNumeric = false)
        {
            Name = name;
            Text = text;
            Type = type;
            Format = format;
            Width = width;
            FillWidth = fillWidth;
            Visible = visible && !hidden;
            HasSum = sumable || isTotalize;
            Frozen = frozen;
            IsSortable = isSortable;
            IsNumeric = isNumeric;
        }

        public ViewColumn(string name, string text, Type type, int width = 100, bool fillWidth = false, bool visible = true,
            bool sumable = false, bool frozen = false, bool hidden = false, bool redundant = false, bool isSortable = true,
            bool canDrag = false)
            : this(name, text, type, null, width, fillWidth, visible, sumable, frozen, hidden, isSortable)
        {
            Redundant = redundant;
            CanDrag = canDrag;
        }

        /// <summary>
        /// A column without a width keeps the default one.
        /// </summary>
        public ViewColumn(string name, string text, Type type, bool fillWidth, bool visible = true, bool sumable = false, bool frozen = false)
            : this(name, text, type, null, 100, fillWidth, visible, sumable, frozen)
        {
        }

        /// <summary>
        /// The leading flag marks the column the lookup searches in.
        /// </summary>
        public ViewColumn(string name, string text, Type type, bool searchable, int width, bool fillWidth = false, bool visible = true,
            bool sumable = false, bool frozen = false)
            : this(name, text, type, null, width, fillWidth, visible, sumable, frozen)
        {
            Searchable = searchable;
        }

        /// <summary>
        /// toolTipMember names the row member shown as the cell's tooltip.
        /// </summary>
        public ViewColumn(string name, string toolTipMember, string text, Type type, int width = 100, bool fillWidth = false, bool isSortable = true)
            : this(name, text, type, null, width, fillWidth, isSortable: isSortable)
        {
            ToolTipMember = toolTipMember;
        }

        public ViewColumn(string name, string text)
            : this(name, text, typeof(string))
        {
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public Type Type { get; set; }
        public string Format { get; set; }
        public int Width { get; set; }
        public bool FillWidth { get; set; }
        public bool Visible { get; set; }
        public bool HasSum { get; set; }
        public bool Frozen { get; set; }
        public bool Searchable { get; set; }
        public string ToolTipMember { get; set; }
        public bool IsSortable { get; set; }
        public bool IsNumeric { get; set; }
        public bool Redundant { get; set; }
        public bool CanDrag { get; set; }
    }
}
