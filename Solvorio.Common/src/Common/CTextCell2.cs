/*
 * Adds to the report engine's text component a set of properties that mostly forward to built-in
 * members, such as GrowToHeight, Font and TextOptions.RightToLeft, plus a per-cell decimal-digit
 * setting that falls back to a report-wide value and is used to build number format patterns.
 */
using System.Drawing;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Band = Stimulsoft.Report.Components.StiBand;
using Excel = Microsoft.Office.Interop.Excel;

namespace Solvorio.Common
{
    /// <summary>
    /// a Text cell in report structure
    /// </summary>
    public class CTextCell2 : StiText
    {
        public bool ValueIsExpression { get; set; }
        public int LineNo { get; set; }

        /// <summary>
        /// Sets Back Color of the Cell
        /// </summary>
        public void SetBackColor(Color c) => Brush = new StiSolidBrush(c);

        double right;
        public double CalrenorRight { get { return right; } set { right = value; } }
        
        public string BandName { get; set; }
        public ETextAnchor TextAnchor { get; set; }
        public Font TextFont { get { return Font; } set { Font = value; } }

        /// <summary>
        /// Alias of GrowToHeight, so setting either one changes the same underlying value.
        /// </summary>
        public bool GrowToBottom
        {
            get { return GrowToHeight; }
            set { GrowToHeight = value; }
        }

        public bool RightToLeft
        {
            get { return TextOptions.RightToLeft; }
            set { TextOptions.RightToLeft = value; }
        }

        int? _tbx_decimal_digits = null;
        /// <summary>
        /// Unset cells use CReport2.Decimal_Digits, so changing that static value changes every
        /// cell that has no own setting.
        /// </summary>
        public int DecimalDigits { get => _tbx_decimal_digits ?? CReport2.Decimal_Digits; 
                                   set => _tbx_decimal_digits = value; }


        public string DisplayFormat { get; set; }
        /// <summary>
        /// Takes the first character of xDefaultPattern, or "#" when it is Empty(), and passes it
        /// to the Repeat extension with DecimalDigits as the count. When DecimalDigits is zero or
        /// negative, xDefaultPattern is returned unchanged.
        /// </summary>
        public string GetDecimalPattern(string xDefaultPattern)
        {
            string b = xDefaultPattern.Empty() ? "#" : xDefaultPattern.Substring(0, 1);

            if (DecimalDigits <= 0) 
                return xDefaultPattern;
            return b.Repeat(DecimalDigits);
        }
    }
}
