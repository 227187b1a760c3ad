using Solvorio.Common;
using Solvorio.Kernel;

namespace Solvorio.Sale
{
    /// <summary>
    /// Flat summary of a sale document for lists and receipt selection (CSaleMgr.GetPriceRemained).
    /// </summary>
    public class CSaleDocBrief
    {
        private ECurrency currentCurrency;

        public int ID { get; set; }
        public bool IsIdle { get; set; }
        public bool IsActive { get; set; } = true;
        public int DocNo { get; set; }
        public AccessControl.EDocKind DocKind { get; set; }
        public string DocType { get; set; }
        public string DocDate { get; set; }
        public string Comments { get; set; }
        public int PlaceID { get; set; }
        public string PlaceName { get; set; }
        public int SubSbID { get; set; }
        public string SubSbName { get; set; }
        public int CustomerID { get; set; }
        public string CustomerName { get; set; }
        public int AgentID { get; set; }
        public string AgentName { get; set; }
        public double DebitPayable { get; set; }
        public double Paid { get; set; }
        public bool RemainedReverse { get; set; } = false;
        /// <summary>
        /// Sign flips when RemainedReverse is set: payable 100, paid 130 gives -30, or 30 when reversed.
        /// </summary>
        public double Remained { get => (DebitPayable - Paid) * (RemainedReverse ? -1 : 1); }
        public ECurrency CurrentCurrency
        {
            get
            {
                if (!CKernelMgr.Instance().UseMultiCurrency)
                    return ECurrency.None;
                else
                    return currentCurrency <= ECurrency.None ? CKernelMgr.Instance().BaseCurrencyType : currentCurrency;
            }
            set => currentCurrency = value;
        }

        public string CurrentCurrencySymbol => CurrencyUtility.GetSymbolCurrency(CurrentCurrency);

        public static ViewModel ToBriefViewModel(CAbstractSaleDoc doc, bool xRemainedReverse = false)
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
            vm.CustomerID = doc.CustomerID;
            vm.CustomerName = doc.CustomerName;
            vm.AgentID = doc.AgentID;
            vm.AgentName = doc.AgentName;
            vm.SubSbID = doc.DebitedSubSb?.ID ?? 0;
            vm.SubSbName = doc.DebitedSubSb?.Name;
            // Invoices report DebitPayable; every other document kind its persisted payable amount.
            vm.DebitPayable = (doc is CInvoice ? (doc as CInvoice).DebitPayable : doc.PersistPayableAmount);
            vm.Paid = doc.Paid;
            vm.CurrentCurrency = doc.CurrentCurrency;
            vm.CurrentCurrencySymbol = doc.CurrentCurrencySymbol;
            vm.Remained = (vm.DebitPayable - vm.Paid) * (xRemainedReverse ? -1 : 1);
            vm.Amount = 0.0;
            return vm;
        }
    }
}
