/*
 * Defines the delivery sheet sale document: it supplies fixed type titles and looks up the invoice
 * whose generic document refers back to this sheet.
 */
using Solvorio.Common;
using NHibernate;
using Solvorio.Kernel;
using Solvorio.Market;
using Condition = Solvorio.Common.Condition;
using Solvorio.Good;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Person;

namespace Solvorio.Sale
{
    public class CDeliverySheet : CSaleDocBase
    {
        public override string DocTypeTitle
        {
            get { return CSaleMgr.DeliverySheetTitle; }
        }
        public override string PluralDocTypeTitle
        {
            get { return CSaleMgr.DeliverySheetsTitle; }
        }

        public static string DOC_TYPE
        {
            get
            {
                return "DeliverySheet";
            }
        }
        public override string LatinDocTypeTitle
        {
            get
            {
                return DOC_TYPE;
            }
        }

        /// <summary>
        /// Queries CInvoice for the ID of the invoice whose GenericDoc.RefDoc equals this sheet's
        /// ID. An unsaved sheet returns 0 without touching the database.
        /// </summary>
        public int? InvoiceID
        {
            get
            {
                if (!IsNew)
                    return Get<int?, CInvoice>(new QueryParam { Select = "{0}.ID", Condition = Condition.MakeNumeric("{0}.GenericDoc.RefDoc", ID, false) });
                else
                    return 0;
            }
        }

        /// <summary>
        /// آیا فاکتور بازاری صادر گردیده است
        /// </summary>
        public bool HasInvoice
        {
            // The nullable comparison gives false both for 0 and for a null result, so only a
            // found positive invoice ID counts.
            get
            {
                return InvoiceID > 0;
            }
        }
    }
}
