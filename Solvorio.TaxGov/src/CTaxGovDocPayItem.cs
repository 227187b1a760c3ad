/*
 * Stores one payment row of a tax document and builds its log text from the row number and Pv,
 * chained after the parent document's full log text.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.TaxGov;
using NHibernate;

namespace Solvorio.TaxGov
{
    public class CTaxGovDocPayItem : CPersistable
    {
        public CTaxGovDoc TaxGovDoc { get; set; }
        public int RowNo { get; set; }
        public string Pid { get; set; } // شماره تسویه
        public long Pdt { get; set; } //زمان
        public int Pmt { get; set; } // روش پرداخت
        public long Pv { get; set; } // مبلغ
                                     
        public override string LogDescription
        {
            get
            {
                // Pv is formatted with the invariant culture, so the log text does not depend on
                // the user's number settings.
                return "سطر پرداختي".Translate() + this.RowNo.ToString() + " " + " مبلغ ".Translate() + this.Pv.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
        }
        public override string FullLogDescription
        {
            get
            {
                return this.TaxGovDoc.FullLogDescription + " » " + this.LogDescription;
            }
        }
    }
}
