// The purchase requisition, the inventory's inbound requisition (CInvReqIn) as
// the purchase part makes it (CInvDocTypeFactory.InvReqInType), with its purchase agent and the number of price
// inquiries it asks for; orders, inquiries and invoices are made from it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NHibernate.Transform;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;

namespace Solvorio.Purchase
{
    public class CPurchaseReq : CInvReqIn
    {
        public IPerson PurchaseAgent { get; set; }
        public int PurchaseInquiryCount { get; set; }

        /// <summary>
        /// Orders, invoices, inquiries and amendments are made from a request once it is confirmed.
        /// </summary>
        public bool CanConvertToPurchaseOrder => IsConvertible;
        public bool CanConvertToPurchaseInvoice => IsConvertible;
        public bool CanConvertToPurchaseInquiry => IsConvertible;
        public bool CanConvertToPurchaseReqCompliment => IsConvertible;
        private bool IsConvertible => !IsNew && DocStatus >= EDocStatus.Confirm && DocStatus != EDocStatus.Idle;

        /// <summary>
        /// A new document of the type (unsaved) with the request's lines not yet bought: (true, the document), or
        /// (true, null) when every line has been bought.
        /// </summary>
        public Tuple<bool, Good.IGoodDocRef> GeneratePurchaseDoc(Type xPurchaseDocType)
        {
            var doc = CPurchaseMgr.CopyGoodDoc(this, xPurchaseDocType);
            return Tuple.Create(true, doc != null && doc.Items.Cast<object>().Any() ? doc : null);
        }

        /// <summary>
        /// The requisitions of a type (of one stock, or all stocks when xStock is null) that the user may see, with the
        /// number of inquiries, orders and invoices made from each; newest first.
        /// </summary>
        public static async Task<IList<PurchaseReqProxy>> GetPurchaseReqProxies(Type type, CStock xStock, string exCnd = null)
        {
            var cnd = Condition.Merge(xStock == null ? "" : Condition.MakeNumeric("{0}.Stock", xStock.ID), new CInvReqBase().GetUserCondition("{0}"), exCnd);
            string derived(string docType) => $"(Select Count(d.ID) From CGenericDoc d Where d.RefDoc.ID={{0}}.ID And d.DocType='{docType}')";
            return await CPersistable.GetListAsync<PurchaseReqProxy>(type, new QueryParam
            {
                Select = $@"{{0}}.ID as ID, gd.DocNo as DocNo, gd.DocDate as DocDate, gd.DocStatus as DocStatus, gd.Comments as Comments,
                           gd.DocKind as DocKind, agent.Name as PurchaseAgentName, gd.ConfirmDate as ConfirmDate, stock.Name as StockName,
                           place.Name as PlaceName, project.Name as ProjectName, rd.DocNo as RefDocNo, {{0}}.AttachmentCount as AttachmentCount,
                           creator.Name as CreatorName, confirmer.Name as ConfirmerName, editor.Name as EditorName,
                           {derived(CPurchaseInquiry.DOC_TYPE)} as DerivedPurchaseInquiryCount,
                           {derived(CPurchaseOrder.DOC_TYPE)} as DerivedPurchaseOrderCount,
                           {derived(CPurchaseInvoice.DOC_TYPE)} as DerivedPurchaseInvoiceCount",
                Join = @"join {0}.GenericDoc gd left join {0}.PurchaseAgent agent left join gd.RefDoc rd left join {0}.Stock stock
                         left join {0}.Place place left join {0}.Project project left join gd.Creator creator left join gd.Editor editor
                         left join gd.Confirmer confirmer",
                Condition = cnd + " Order By gd.DocDate Desc, gd.DocNo Desc",
                ResultTransformer = Transformers.AliasToBean<PurchaseReqProxy>()
            }, true);
        }
    }
}
