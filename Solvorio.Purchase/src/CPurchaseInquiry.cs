// A price inquiry to one vendor for the goods of a purchase requisition; an
// order made from the requisition takes the lines of the chosen vendor's inquiry (CPurchaseOrder.OnVendorChanged).
using Solvorio.Resource;

namespace Solvorio.Purchase
{
    public class CPurchaseInquiry : CPurchaseDocBase
    {
        public static string DOC_TYPE => "PurchaseInquiry";
        public static string DOC_NAME => DOC_TYPE.ToUpper();
        public override string DocTypeTitle => CPurchaseMgr.PurchaseInquiryTitle;
        public override string PluralDocTypeTitle => CPurchaseMgr.PurchaseInquiriesTitle;
        public override string LatinDocTypeTitle => DOC_TYPE;
    }
}
