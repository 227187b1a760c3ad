/*
 * Describes one report column. Its SQL expression, aggregate type, width and sum flag feed
 * AbstractReport's query and layout, and ReportCellType decides how the cell is rendered. The
 * constructors chain toward the simpler ones, so title defaults and row-number handling always run
 * first, and later constructors overwrite width, flags and delegates. GetCellValueArgs carries the
 * running value, row index and row to a column's runtime delegate during AbstractReport.Execute.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using System;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ColumnField : AbstractField
    {
        private int width;
        [JsonProperty]
        public int Width { get => width; set => width = value; }

        private bool fillWidth;
        [JsonProperty]
        public bool FillWidth { get => fillWidth; set => fillWidth = value; }

        private bool hasSum;
        [JsonProperty]
        public bool HasSum { get => hasSum; set => hasSum = value; }

        [JsonProperty]
        public AggregateType AggregateType { get; set; }

        [JsonProperty]
        public string SqlExpression { get; set; }

        public ColumnField()
        {
            this.Width = 20;
        }

        /// <summary>
        /// Title defaults to Name, or to a fixed row-number caption when the name marks a
        /// row-number column. Such columns become 8 wide and frozen, so group reconciliation in
        /// GenerateReport never hides them. Constructors that take a width overwrite the 8.
        /// </summary>
        public ColumnField(string name, string sqlexpression, string title = null) : this()
        {
            Name = name;
            SqlExpression = sqlexpression;
            if (title == null)
                Title = IsRowNo ? "رديف" : Name;
            else
                Title = title;

            if (IsRowNo)
            {
                Width = 8;
                Freezed = true;
            }
        }
        public ColumnField(string name, string sqlexpression, string title, EFieldType type) : this(name, sqlexpression, title)
        {
            Type = type;
        }
        public ColumnField(string name, string sqlexpression, string title, EFieldType type, int width = 100) : this(name, sqlexpression, title, type, width, false, false, null, AggregateType.None, false)
        {
        }
        public ColumnField(string name, string sqlexpression, string title, EFieldType type, int width, bool fillWidth = false) : this(name, sqlexpression, title, type)
        {
            Width = width;
            FillWidth = fillWidth;
        }
        public ColumnField(string name, string sqlexpression, string title, EFieldType type, GetValueDelegate<ColumnField, GetCellValueArgs> getRuntimeValue = null) : this(name, sqlexpression, title, type)
        {
            GetRuntimeValue = getRuntimeValue;
        }
        public ColumnField(string name, string sqlexpression, string title, EFieldType type, int width, bool fillWidth = false, GetValueDelegate<ColumnField, GetCellValueArgs> getRuntimeValue = null, bool iscustom = false) : this(name, sqlexpression, title, type, width, fillWidth, false, null, AggregateType.None, false)
        {
            this.GetRuntimeValue = getRuntimeValue;
            this.IsCustom = iscustom;
        }
        /// <summary>
        /// Chains through the width constructor, so Title, row-number defaults and Type are already
        /// set before these values are applied.
        /// </summary>
        public ColumnField(string name, string sqlexpression, string title, EFieldType type, int width, bool fillWidth, bool hasSum = false, GetValueDelegate<ColumnField, GetCellValueArgs> getRuntimeValue = null, AggregateType aggregateType = AggregateType.None, bool iscustom = false) : this(name, sqlexpression, title, type, width, fillWidth)
        {
            this.HasSum = hasSum;
            this.GetRuntimeValue = getRuntimeValue;
            AggregateType = aggregateType;
            this.SqlExpression = sqlexpression;
            IsCustom = iscustom;
        }

        /// <summary>
        /// Custom columns ignore Type: they render as Currency when HasSum is set and as Text
        /// otherwise. Other columns map Numeric to Number and Currency to Currency, and every
        /// remaining type, including Date, maps to Text.
        /// </summary>
        [XmlIgnore]
        public EReportCellType ReportCellType
        {
            get
            {
                if (this.IsCustom)
                    return HasSum ? EReportCellType.Currency : EReportCellType.Text;
                switch (this.Type)
                {
                    case EFieldType.Numeric:
                        return EReportCellType.Number;
                    case EFieldType.Currency:
                        return EReportCellType.Currency;
                    default:
                        return EReportCellType.Text;
                }
            }
        }

        /// <summary>
        /// Case-insensitive match of Name against the three row-number markers, so "{RowNo}" also
        /// matches. Name must be non-null.
        /// </summary>
        [XmlIgnore]
        public bool IsRowNo => Name.ToLower() == "{linenumber}" || Name.ToLower() == "{lineno}" || Name.ToLower() == "{rowno}";
    }

    /// <summary>
    /// Per-row arguments for a column's runtime delegate: Value is the delegate's result for the
    /// previous row (null on the first), Index is the zero-based row position and Row is the row
    /// being filled.
    /// </summary>
    public class GetCellValueArgs : EventArgs
    {
        public object  Value { get; set; }
        public int Index { get; set; }
        public ViewModel Row { get; set; }
    }
}
