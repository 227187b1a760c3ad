// The list rows of inventory documents (CInvDoc.GetInvDocProxiesAsync)
// and of requisitions (the base of 012's PurchaseReqProxy and PurchaseReqComplimentProxy).
using Solvorio.Kernel;

namespace Solvorio.Inventory
{
    public class InvDocProxy : GenericDocProxy
    {
        public EQtyStatus QtyStatus { get; set; }
        public string QtyComments { get; set; }
        public int InvDocKindID { get; set; }
        public string InvDocKindTitle { get; set; }
        public long CenterCode { get; set; }
        public string CenterName { get; set; }
        public long ProjectCode { get; set; }
        public string ProjectName { get; set; }
        public long PlaceCode { get; set; }
        public string PlaceName { get; set; }
        public double TotalQty { get; set; }
        public double Amount { get; set; }
        public override string DocStatusTitle => QtyStatus == EQtyStatus.QtyObserved
            ? CInvDoc.GetFarsiInvDocStatus(DocStatus) : CInvDoc.GetFarsiQtyStatus(QtyStatus);

        // One line of the document, when the list is asked with its lines.
        public int ItemRowNo { get; set; }
        public long ItemGoodCode { get; set; }
        public string ItemGoodName { get; set; }
        public long ItemAccountCode { get; set; }
        public string ItemAccountName { get; set; }
        public long ItemAccount2Code { get; set; }
        public string ItemAccount2Name { get; set; }
        public long ItemSubSbCode { get; set; }
        public string ItemSubSbName { get; set; }
        public double ItemInputQty { get; set; }
        public double ItemAmount { get; set; }
        public string ItemDsc { get; set; }

        // The names the web's list reads: a code with its name (as a tree node's CodeName), the document's type and
        // its status title.
        public EInvDocType InvDocType { get; set; }
        public string InvDocStatusTitle => DocStatusTitle;
        public string CenterCodeName => CodeName(CenterCode, CenterName);
        public string ProjectCodeName => CodeName(ProjectCode, ProjectName);
        public string PlaceCodeName => CodeName(PlaceCode, PlaceName);
        public string ItemAccountCodeName => CodeName(ItemAccountCode, ItemAccountName);
        public string ItemAccount2CodeName => CodeName(ItemAccount2Code, ItemAccount2Name);
        public string ItemSubSbCodeName => CodeName(ItemSubSbCode, ItemSubSbName);
        private static string CodeName(long code, string name) => code > 0 ? code + " - " + name : name;
    }

    public class InvReqProxy : GenericDocProxy
    {
        public double TotalQty { get; set; }
        public string StockName { get; set; }
        public string PlaceName { get; set; }
        public string ProjectName { get; set; }
    }
}
