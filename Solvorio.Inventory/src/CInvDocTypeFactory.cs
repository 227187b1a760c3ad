// Which classes are the inventory's requisitions (012 puts its own
// subclass in with the purchase request complement), and the registration of the inventory documents that carry
// goods with CGoodMgr (CInventoryMgr's constructor calls both).
using System;
using System.Collections;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;

namespace Solvorio.Inventory
{
    public interface IInvDocTypeFactory
    {
        Type InvReqInType { get; }
        Type InvReqOutType { get; }
        void RegisterDocInfos();
        void RegisterGoodDocRefInfos();
    }

    public class CInvDocTypeFactory : IInvDocTypeFactory
    {
        public virtual Type InvReqInType => typeof(CInvReqIn);
        public virtual Type InvReqOutType => typeof(CInvReqOut);

        /// <summary>
        /// The inventory's own documents are registered by CInventoryMgr; a subclass adds its types here.
        /// </summary>
        public virtual void RegisterDocInfos()
        {
        }

        public virtual void RegisterGoodDocRefInfos()
        {
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(typeof(CInvDoc), CInvDoc.DOC_TYPE_GOODIN, CInvDoc.DOC_TYPE_TITLE_GOODIN,
                (from, to, exCnd) => GetDocs(typeof(CInvDoc), from, to, Condition.Merge(exCnd, "{0}.InvDocType = " + (int)EInvDocType.GoodIn)),
                "{0}.InvDocType = " + (int)EInvDocType.GoodIn));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(typeof(CInvDoc), CInvDoc.DOC_TYPE_GOODOUT, CInvDoc.DOC_TYPE_TITLE_GOODOUT,
                (from, to, exCnd) => GetDocs(typeof(CInvDoc), from, to, Condition.Merge(exCnd, "{0}.InvDocType = " + (int)EInvDocType.GoodOut)),
                "{0}.InvDocType = " + (int)EInvDocType.GoodOut));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(InvReqInType, CInvReqIn.DOC_TYPE, CInvReqIn.DOC_TYPE_TITLE,
                (from, to, exCnd) => GetDocs(InvReqInType, from, to, exCnd)));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(InvReqOutType, CInvReqOut.DOC_TYPE, CInvReqOut.DOC_TYPE_TITLE,
                (from, to, exCnd) => GetDocs(InvReqOutType, from, to, exCnd)));
            CGoodMgr.Instance().RegisterGoodDocItem(typeof(CInvDocItem));
            CGoodMgr.Instance().RegisterGoodDocItem(typeof(CInvReqItem));
        }

        /// <summary>
        /// The documents of the type in the current stock dated in the range.
        /// </summary>
        protected static IList GetDocs(Type xType, string xStartDate, string xEndDate, string exCnd)
            => CPersistable.GetList(xType, Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", xStartDate, xEndDate),
                Condition.MakeNumeric("{0}.Stock", CInventoryMgr.Instance().CurrentStockID), exCnd)
                + " order by {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo");
    }
}
