// A goods requisition of a stock, the base of CInvReqIn (purchase request),
// CInvReqOut (request from the stock) and 012's CPurchaseReqCompliment. Kept in table InvReq with lines InvReqItem.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Inventory
{
    public class CInvReqBase : CFinDoc, IGoodDocRef
    {
        public static string LOG_SYSTEM => "INVENTORY";
        public override string LogSystem => LOG_SYSTEM;

        /// <summary>
        /// A new requisition of the type (CInvReqIn, CInvReqOut or a subclass) in the stock (the current one when
        /// none is given), numbered in its range; with xSetUserDefaults it takes the user's sub-ledger, centre and project.
        /// </summary>
        public static CInvReqBase New(Type xType, CStock xStock = null, bool xSetUserDefaults = true)
        {
            var doc = (CInvReqBase)Activator.CreateInstance(xType);
            doc.Stock = xStock ?? CInventoryMgr.Instance().CurrentStock;
            doc.DocStatus = EDocStatus.Draft;
            doc.Items = new BindingSet<CInvReqItem>();
            doc.Place = CKernelMgr.Instance().UsePlace ? doc.Stock?.Place : null;
            doc.DocDate = CalrenorDateTime.ShamsiToday();
            doc.SetDocNoDocDate();
            if (xSetUserDefaults)
            {
                doc.SubSb = CKernelMgr.Instance().DefaultSubSb;
                doc.Center = CKernelMgr.Instance().UseCenter ? CKernelMgr.Instance().DefaultCenter : null;
                doc.Project = CKernelMgr.Instance().UseProject ? CKernelMgr.Instance().DefaultProject : null;
            }
            return doc;
        }

        public CStock Stock { get; set; }
        public string StockName => Stock?.Name ?? "";
        public int StockID => Stock?.ID ?? 0;
        public ISet<CInvReqItem> Items { get; set; }
        public double PersistTotalQty { get; set; }
        public double TotalQty => Items.Sum(item => item.Qty);

        public CCenter Center { get; set; }
        public string CenterName => Center?.Name ?? "";
        public string CenterCodeName => Center?.CodeName ?? "-";
        public long CenterCode => Center?.Code ?? 0L;
        public CPlace Place { get; set; }
        public string PlaceName => Place?.Name ?? "";
        public string PlaceCodeName => Place?.CodeName ?? "-";
        public CProject Project { get; set; }
        public string ProjectName => Project?.Name ?? "";
        public string ProjectCodeName => Project?.CodeName ?? "-";
        public long SubSbCode => SubSb?.Code ?? 0L;
        public string SubSbName => SubSb?.Name ?? "";

        public override string LogDocTitle => base.LogDocTitle + " انبار ".Translate() + StockName;

        /// <summary>
        /// Requisitions are numbered per stock.
        /// </summary>
        public override string GetDocNoRangeCondition(string xDocDate)
            => Condition.Merge(base.GetDocNoRangeCondition(xDocDate),
                Condition.MakeInNumeric("{0}.Stock", Stock?.ID ?? CInventoryMgr.Instance().CurrentStockID), true);

        public override string GetUserCondition(string @alias = "{0}", IUser usr = null)
            => Condition.Merge(CKernelMgr.SubSbFactory.GetUserCondition(@alias + ".SubSb", usr),
                CKernelMgr.Instance().UsePlace ? CKernelMgr.PlaceFactory.GetUserCondition(@alias + ".Place", usr) : null,
                CKernelMgr.Instance().UseCenter ? CKernelMgr.CenterFactory.GetUserCondition(@alias + ".Center", usr) : null,
                CKernelMgr.Instance().UseProject ? CKernelMgr.ProjectFactory.GetUserCondition(@alias + ".Project", usr) : null);

        /// <summary>
        /// Whether the user may still change the requisition once it is confirmed.
        /// </summary>
        public bool UserAllowEditConfirmed() => AccessMgr.Instance().IsPermitted("EDITCONFIRMED_" + DocType.ToUpper());

        public override void Save(ISession s)
        {
            lock (GetLockForSave(this))
            {
                if (Stock == null)
                    throw new CException("انبار نامشخص است".Translate());
                PersistTotalQty = TotalQty;
                base.Save(s);
            }
        }

        public CInvReqItem NewItem() => new CInvReqItem { InvReq = this, RowNo = Items.Count + 1 };

        public void RemoveItem(CInvReqItem xItem) => Items.Remove(xItem);

        /// <summary>
        /// Fills each line's supply of its good: in every permitted stock (GoodSupply) and in this stock
        /// (GoodSupplyInStock), up to the requisition's date.
        /// </summary>
        public void LoadGoodSupplyes()
        {
            foreach (var item in Items.Where(i => i.Good != null))
            {
                item.GoodSupply = CInventoryMgr.Instance().GetGoodSupplyList(
                    Condition.MakeNumeric("{0}.ID", item.Good.ID), null, DocDate, null).Sum(i => i.Remain);
                item.GoodSupplyInStock = Stock == null ? 0 : (double)(CInventoryMgr.Instance()
                    .GetSupply(item.Good, null, DocDate, Stock, false, (DBSession)null, false)?.Qty ?? 0m);
            }
        }

        public virtual IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc) => null;

        #region IGoodDocRef
        IEnumerable IGoodDocRef.Items => Items;
        IGoodDocRefItem IGoodDocRef.NewItem() => NewItem();
        void IGoodDocRef.AddItem(IGoodDocRefItem item) => Items.Add((CInvReqItem)item);
        #endregion
    }
}
