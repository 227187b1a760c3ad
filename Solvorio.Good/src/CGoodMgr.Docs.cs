// The switches for a
// single goods tree and bills of material, and the copying of goods documents into one another with the control of
// the quantities that documents take from their reference.
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Good
{
    public partial class CGoodMgr
    {
        /// <summary>
        /// One goods tree for inventory, purchase and sale (setting UseSingleTree) instead of a tree each.
        /// </summary>
        public static bool UseSingleTree => Param.GetIntParam("UseSingleTree") > 0;

        public bool UseBOM => Param.GetIntParam("UseBOM") > 0;

        /// <summary>
        /// The bill of material lines of the good (none when it has no bill).
        /// </summary>
        public IList<CBOM> GetBomGoods(IGood xGood) => xGood == null ? new List<CBOM>() : CBOM.GetForGood(xGood.ID);

        /// <summary>
        /// Quantities per good ID that the confirmed documents made from the reference document have taken from it.
        /// </summary>
        public static Dictionary<int, double> GetConfirmedQtyDic(ISession s, CGenericDoc xRefDoc, IFinDoc xExcept = null)
        {
            if (xRefDoc == null)
                return null;
            Func<ISession, Dictionary<int, double>> read = ss => CKernelMgr.Instance().GetDerivedDocs(ss, xRefDoc.ID)
                .Where(d => d.ID != (xExcept?.ID ?? 0) && d.DocStatus >= EDocStatus.Confirm && !d.IsIdle)
                .Select(d => d.LoadParentDoc(ss, false, true) as IGoodDocRef)
                .Where(d => d != null)
                .SelectMany(d => d.Items.Cast<IGoodDocRefItem>())
                .Where(i => i.Good != null)
                .GroupBy(i => i.Good.ID)
                .ToDictionary(g => g.Key, g => g.Sum(i => i.Qty));
            // Read in a session of its own: the documents it loads stay out of the caller's session, which may be saving
            // one of them.
            return CalrenorOther.RunWithDBISession(read);
        }

        /// <summary>
        /// Compares what the document takes of each good of its reference document, together with the confirmed
        /// documents made from the same reference, with the reference's quantity. Null when they agree; otherwise
        /// the good's ID, its row in the document, the reference's quantity, the quantity taken and the message.
        /// More than the reference is never allowed; less only with xAllowLessThanRefDocQTY.
        /// </summary>
        public static Tuple<int, int, double, double, string> CheckForRefQty(ISession s, IGoodDocRef xDoc,
            IGoodDocRef xRefDoc = null, bool xAllowLessThanRefDocQTY = false)
        {
            var refGenericDoc = xDoc?.GenericDoc?.RefDoc;
            if (xRefDoc == null && refGenericDoc == null)
                return null;
            xRefDoc = xRefDoc ?? CalrenorOther.RunWithDBISession(ss => CKernelMgr.Instance().LoadDoc(ss, refGenericDoc.ID, true)) as IGoodDocRef;
            if (xRefDoc == null)
                return null;
            var refQty = xRefDoc.Items.Cast<IGoodDocRefItem>().Where(i => i.Good != null)
                .GroupBy(i => i.Good.ID).ToDictionary(g => g.Key, g => g.Sum(i => i.Qty));
            var taken = GetConfirmedQtyDic(s, xRefDoc.GenericDoc, xDoc) ?? new Dictionary<int, double>();
            var items = xDoc.Items.Cast<IGoodDocRefItem>().Where(i => i.Good != null).ToList();
            foreach (var group in items.GroupBy(i => i.Good.ID))
            {
                taken.TryGetValue(group.Key, out var before);
                refQty.TryGetValue(group.Key, out var reference);
                var qty = before + group.Sum(i => i.Qty);
                var good = group.First().Good;
                if (!refQty.ContainsKey(group.Key))
                    return Tuple.Create(group.Key, group.First().RowNo, 0.0, qty,
                        "كالاي {0} در مرجع نيست".Translate(good.CodeName));
                if (CKernelMgr.IsGreaterQty(qty, reference))
                    return Tuple.Create(group.Key, group.First().RowNo, reference, qty,
                        "مقدار كالاي {0} ({1}) از مقدار آن در مرجع ({2}) بيشتر است".Translate(good.CodeName, qty, reference));
                if (!xAllowLessThanRefDocQTY && CKernelMgr.IsLessQty(qty, reference))
                    return Tuple.Create(group.Key, group.First().RowNo, reference, qty,
                        "مقدار كالاي {0} ({1}) با مقدار آن در مرجع ({2}) برابر نيست".Translate(good.CodeName, qty, reference));
            }
            return null;
        }

        public static Tuple<int, int, double, double, string> CheckForRefQty(DBSession dbs, IGoodDocRef xDoc,
            IGoodDocRef xRefDoc = null, bool xAllowLessThanRefDocQTY = false)
            => CheckForRefQty(dbs?.Session, xDoc, xRefDoc, xAllowLessThanRefDocQTY);

        public static void CopyGoodDoc(IGoodDocRef src, IGoodDocRef dst, bool asRefDoc, bool asRefType, bool copyPrices, bool copyData)
            => CalrenorOther.RunWithDBSession(dbs => CopyGoodDoc(dbs, src, dst, asRefDoc, asRefType, copyPrices, copyData), false);

        /// <summary>
        /// Copies the goods lines of src into dst. asRefDoc makes src dst's reference; asRefType copies only what the
        /// confirmed documents made from src have not taken yet (lines fully taken are left out); copyPrices copies
        /// the lines' unit amounts and amounts; copyData copies the sub-ledger, place, centre and project. The extra
        /// actions of the calling part run for each line and then for the document.
        /// </summary>
        public static void CopyGoodDoc(DBSession dbs, IGoodDocRef src, IGoodDocRef dst, bool asRefDoc, bool asRefType,
            bool copyPrices, bool copyData,
            Action<DBSession, IGoodDocRef, IGoodDocRef, bool> docExtraAction = null,
            Action<IGoodDocRefItem, IGoodDocRefItem, bool> itemExtraAction = null)
        {
            if (src == null || dst == null)
                return;
            if (asRefDoc)
                dst.GenericDoc.RefDoc = src.GenericDoc;
            if (copyData)
            {
                dst.SubSb = src.SubSb ?? dst.SubSb;
                dst.Place = src.Place ?? dst.Place;
                dst.Center = src.Center ?? dst.Center;
                dst.Project = src.Project ?? dst.Project;
            }
            var taken = asRefType && !src.GenericDoc.IsNew
                ? GetConfirmedQtyDic(dbs?.Session, src.GenericDoc, dst) ?? new Dictionary<int, double>()
                : new Dictionary<int, double>();
            foreach (var srci in src.Items.Cast<IGoodDocRefItem>().OrderBy(i => i.RowNo).ToList())
            {
                double share = 1;
                if (srci.Good != null && taken.TryGetValue(srci.Good.ID, out var used) && used > 0)
                {
                    var left = srci.Qty - used;
                    taken[srci.Good.ID] = Math.Max(0, used - srci.Qty);
                    if (left <= CKernelMgr.QtyEpsilon)
                        continue;
                    share = left / srci.Qty;
                }
                var dsti = dst.NewItem();
                CopyItem(srci, dsti, srci.Qty * share, asRefDoc, copyPrices);
                dst.AddItem(dsti);
                itemExtraAction?.Invoke(srci, dsti, asRefDoc);
            }
            docExtraAction?.Invoke(dbs, src, dst, asRefDoc);
        }

        /// <summary>
        /// Copies one line into dsti for qty of its good (the pack count, input quantity and, with copyPrices, the amount
        /// in the same share of the source line; its unit amount as it is), then runs the calling part's extra action.
        /// </summary>
        public static void CopyItem(IGoodDocRefItem srci, IGoodDocRefItem dsti, double qty, bool asRefDoc, bool copyPrices,
            Action<IGoodDocRefItem, IGoodDocRefItem, bool> itemExtraAction = null)
        {
            double share = srci.Qty == 0 ? 1 : qty / srci.Qty;
            dsti.Good = srci.Good;
            dsti.Unit = srci.Unit;
            dsti.Batch = srci.Batch;
            dsti.Packing = srci.Packing;
            dsti.PackCount = srci.PackCount * share;
            dsti.InputQty = srci.InputQty * share;
            dsti.Qty = qty;
            dsti.Dsc = srci.Dsc;
            dsti.SubSb = srci.SubSb;
            if (copyPrices)
            {
                dsti.UnitAmount = srci.UnitAmount;
                dsti.Amount = srci.Amount * share;
            }
            itemExtraAction?.Invoke(srci, dsti, asRefDoc);
        }
    }
}
