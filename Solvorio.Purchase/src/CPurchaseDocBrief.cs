/*
 * Holds a flattened, display-oriented summary of a purchase document and turns either a full
 * purchase document or such a summary into a dynamic ViewModel with the same set of fields. Both
 * conversions compute the remaining balance as payable minus paid, optionally negated, and both
 * set Amount to zero.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Treasury;

namespace Solvorio.Purchase
{
    public class CPurchaseDocBrief
    {
        /// <summary>
        /// Raw stored currency; the CurrentCurrency getter resolves it before anyone reads it.
        /// </summary>
        private ECurrency currentCurrency;

        public int ID { get; set; }
        public int ObjVer { get; set; }
        public bool IsIdle { get; set; }
        public bool IsActive { get; set; }
        public int DocNo { get; set; }
        public AccessControl.EDocKind DocKind { get; set; }
        public string DocDate { get; set; }
        public string Comments { get; set; }
        public int PlaceID { get; set; }
        public string PlaceName { get; set; }
        public int SubSbID { get; set; }
        public string SubSbName { get; set; }
        public int VendorID { get; set; }
        public string VendorName { get; set; }
        public int PurchaseAgentID { get; set; }
        public string PurchaseAgentName { get; set; }
        public double CreditPayable { get; set; }
        public double Paid { get; set; }
        /// <summary>
        /// When true, Remained flips its sign.
        /// </summary>
        public bool RemainedReverse { get; set; } = false;
        /// <summary>
        /// Example: CreditPayable 100 and Paid 30 give 70, or -70 when RemainedReverse is set.
        /// </summary>
        public double Remained { get => (CreditPayable - Paid) * (RemainedReverse ? -1 : 1); }
        public ECurrency CurrentCurrency
        {
            get
            {
                // With multi-currency off, the getter always returns None, whatever was stored;
                // otherwise a stored value of None or lower falls back to the kernel's base
                // currency.
                if (!CKernelMgr.Instance().UseMultiCurrency)
                    return ECurrency.None;
                else
                    return currentCurrency <= ECurrency.None ? CKernelMgr.Instance().BaseCurrencyType : currentCurrency;
            }
            set => currentCurrency = value;
        }

        /// <summary>
        /// Follows the resolved CurrentCurrency, so it also reflects the None and base-currency
        /// fallbacks.
        /// </summary>
        public string CurrentCurrencySymbol => CurrencyUtility.GetSymbolCurrency(CurrentCurrency);

        /// <summary>
        /// A missing Place yields PlaceID 0 and a null PlaceName.
        /// </summary>
        public static ViewModel ToBriefViewModel(CAbstractPurchaseDoc doc, bool xRemainedReverse = false)
        {
            dynamic vm = new ViewModel();
            vm.ID = doc.ID;
            vm.IsIdle = doc.IsIdle;
            vm.IsActive = doc.IsActive;
            vm.DocNo = doc.DocNo;
            vm.DocKind = doc.DocKind;
            vm.DocDate = doc.DocDate;
            vm.Comments = doc.Comments;
            vm.PlaceID = doc.Place?.ID ?? 0;
            vm.PlaceName = doc.Place?.Name;
            vm.VendorID = doc.VendorID;
            vm.VendorName = doc.VendorName;
            vm.PurchaseAgentID = doc.PurchaseAgentID;
            vm.PurchaseAgentName = doc.PurchaseAgentName;
            vm.SubSbID = doc.CreditedSubSb.ID;
            vm.SubSbName = doc.CreditedSubSb.Name;
            // Invoices report their own CreditPayable; every other document kind uses
            // PersistPayableAmount.
            vm.CreditPayable = (doc is CPurchaseInvoice ? (doc as CPurchaseInvoice).CreditPayable : doc.PersistPayableAmount);
            vm.Paid = doc.Paid;
            vm.CurrentCurrency = doc.CurrentCurrency;
            vm.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;
            // Same formula as the Remained property, but the sign flag comes from the
            // xRemainedReverse argument instead of a stored field.
            vm.Remained = (vm.CreditPayable - vm.Paid) * (xRemainedReverse ? -1 : 1);
            vm.Amount = 0.0;
            return vm;
        }

        /// <summary>
        /// Remained and CurrentCurrency are copied through their getters, so the summary's
        /// RemainedReverse flag and currency fallback are already applied.
        /// </summary>
        public static ViewModel ToBriefViewModel(CPurchaseDocBrief doc)
        {
            dynamic vm = new ViewModel();
            vm.ID = doc.ID;
            vm.IsIdle = doc.IsIdle;
            vm.IsActive = doc.IsActive;
            vm.DocNo = doc.DocNo;
            vm.DocKind = doc.DocKind;
            vm.DocDate = doc.DocDate;
            vm.Comments = doc.Comments;
            vm.PlaceID = doc.PlaceID;
            vm.PlaceName = doc.PlaceName;
            vm.VendorID = doc.VendorID;
            vm.VendorName = doc.VendorName;
            vm.PurchaseAgentID = doc.PurchaseAgentID;
            vm.PurchaseAgentName = doc.PurchaseAgentName;
            vm.SubSbID = doc.SubSbID;
            vm.SubSbName = doc.SubSbName;
            vm.CreditPayable = doc.CreditPayable;
            vm.Paid = doc.Paid;
            vm.CurrentCurrency = doc.CurrentCurrency;
            vm.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;
            vm.Remained = doc.Remained;
            vm.Amount = 0.0;
            return vm;
        }
    }
}
