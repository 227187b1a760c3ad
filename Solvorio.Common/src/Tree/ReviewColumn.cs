// ReviewColumn: a column of a review report.
using System;
using Solvorio.Common;

namespace Solvorio.Tree
{
    /// <summary>
    /// The flags after the width are fillWidth and sum, then visible for a formatted column. A
    /// column without a type shows text.
    /// </summary>
    public class ReviewColumn : ViewColumn
    {
        /// <summary>
        /// showInReport false keeps the column off the printed report.
        /// </summary>
        public ReviewColumn(string name, string text, Type type = null, int width = 100, bool fillWidth = false, bool sumable = false,
            bool showInReport = true)
            : base(name, text, type ?? typeof(string), null, width, fillWidth, sumable: sumable)
        {
            ShowInReport = showInReport;
        }

        public ReviewColumn(string name, string text, Type type, string format, int width = 100, bool fillWidth = false, bool sumable = false,
            bool visible = true)
            : base(name, text, type, format, width, fillWidth, visible, sumable)
        {
        }

        public bool ShowInReport { get; set; } = true;
    }
}
