/*
 * Builds a weighted-average unit amount report from inventory document items, and copies good
 * documents into inventory documents and requests. The report loads the matching items of each
 * good, newest first. It then either folds each good into one summary row or walks its rows oldest
 * first to give a running average. Copying delegates to CGoodMgr.CopyGoodDoc and passes
 * CopyDocExraAction and CopyItemExraAction as callbacks. Afterwards it removes service goods from
 * inventory documents and requests.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using NHibernate;
using Solvorio.Kernel;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.AccessControl;
using Solvorio.Report;
using System.Data;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

using Solvorio.Tree;
using Solvorio.Messenger;
using Solvorio.Person;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr : IMgr
    {
        public IList<ViewModel> RptAvereageUnitAmount(string xFromDate, string xToDate, string xGoodCnd, string xStockCnd, string xInvDocCnd, bool xSummary)
        {
            // The good and document-kind conditions are format strings whose {0} becomes the alias
            // g or invDocKind, while the stock condition is used as given. Fixed filters keep only
            // items with InvDocType 1, a kind whose EffectInPricing is 1, and a QtyStatus above
            // 1024.
            string cnd = Condition.Merge(
                Condition.Make("gd.DocDate", xFromDate, xToDate),
                !xGoodCnd.Empty() ? string.Format(xGoodCnd, "g") : ""
                , !xStockCnd.Empty() ? xStockCnd : ""
                , !xInvDocCnd.Empty() ? string.Format(xInvDocCnd, "invDocKind") : ""
                , string.Format("inv.QtyStatus > {0}", 1024)
                , "IsNull(invDocKind.EffectInPricing,0)=1"
                , string.Format("inv.InvDocType={0}", 1)
            );
            // The ORDER BY groups rows by good with the newest date and document number first, so
            // within a group First() is the latest row and Last() the earliest.
            IList<ViewModel> invDocItems = CPersistable.GetList<ViewModel, CInvDocItem>(new QueryParam() {Select = @"inv.ID AS InvID,
                            gd.DocDate AS DocDate,
                            gd.DocNo As DocNo,
                            {0}.Dsc As Dsc,
                            g.ID AS GoodID,
                            CAST(g.Code AS string) +' - '+ g.Name AS GoodCodeName,
                            {0}.Qty AS Qty,
                            {0}.UnitAmount AS UnitAmount,
                            0 AS AverageWeighted", Join = @"LEFT JOIN {0}.InvDoc inv
                          LEFT JOIN inv.InvDocKind invDocKind
                          LEFT JOIN inv.GenericDoc gd
                          LEFT JOIN inv.Stock stock
                          LEFT JOIN {0}.Good g", Condition = cnd + " ORDER BY g.ID,gd.DocDate Desc,gd.DocNo Desc " }, false);
            if (xSummary)
            {
                // One row per good holds the total Qty, the total amount in UnitAmount and their
                // rounded ratio. For example, 2 at 10 and 3 at 20 give Qty 5, UnitAmount 80 and
                // AverageWeighted 16. FirstDocDate is the earliest date, and LastDocDate stays
                // empty when the good has a single row.
                return invDocItems.GroupBy(g => g.GetValue("GoodID")).Select(s => new ViewModel()
                 {
                     { "GoodID",(int)s.First().GetValue("GoodID") },
                     { "GoodCodeName",s.First().GetValue("GoodCodeName").ToString() },
                     { "FirstDocDate",s.Last().GetValue("DocDate").ToString() },
                     { "LastDocDate",s.Count() >1 ?s.First().GetValue("DocDate").ToString() : "" },
                     { "Qty",s.Sum(sum => (double)sum.GetValue("Qty")) },
                     { "UnitAmount" , s.Sum(sum => (double)sum.GetValue("UnitAmount")*(double)sum.GetValue("Qty"))},
                     { "AverageWeighted" , Math.Round(s.Sum(sum => (double)sum.GetValue("Qty")* (double)sum.GetValue("UnitAmount") / s.Sum(sum1 =>(double)sum1.GetValue("Qty"))), MidpointRounding.AwayFromZero) },
                 }).OrderBy(o => o.GetValue("GoodID")).ToList();
            }
            else
            {
                List<ViewModel> list = new List<ViewModel>();
                foreach (var goods in invDocItems.GroupBy(g => g.GetValue("GoodID")))
                {
                    double sunOfQty = 0;
                    double sunOfAmount = 0;
                    // Reverse restores oldest-first order, so each row shows the average up to and
                    // including itself. For example, 2 at 10 shows 10, and then 3 at 20 shows
                    // (20+60)/5 = 16.
                    foreach (var item in goods.Reverse())
                    {
                        sunOfQty += (double)item.GetValue("Qty");
                        sunOfAmount += (double)item.GetValue("Qty") * (double)item.GetValue("UnitAmount");
                        double avr = sunOfAmount / sunOfQty;
                        list.Add(new ViewModel()
                        {
                            { "GoodID",(int)item.GetValue("GoodID") },
                            { "GoodCodeName",item.GetValue("GoodCodeName").ToString() },
                            { "DocNo",(int)item.GetValue("DocNo") },
                            { "DocDate",item.GetValue("DocDate").ToString() },
                            { "Dsc",item.GetValue("Dsc").ToString() },
                            { "Qty",(double)item.GetValue("Qty") },
                            { "UnitAmount" ,( (double)item.GetValue("UnitAmount"))},
                            { "AverageWeighted",Math.Round(avr, MidpointRounding.AwayFromZero) },
                        });
                    }
                }
                return list;
            }
        }

        #region Copy doc
        public static void CopyGoodDoc(IGoodDocRef src, IGoodDocRef dst, bool asRefDoc = true)
        {
            CalrenorOther.RunWithDBSession(dbs => { CopyGoodDoc(dbs, src, dst, asRefDoc); }, true);
        }

        public static void CopyGoodDoc(DBSession dbs, IGoodDocRef src, IGoodDocRef dst, bool asRefDoc = true)
        {
            // If loading the source's extra data throws, the source is replaced by its parent
            // document loaded with getX, and copying goes on from that.
            try { src?.OnGetX(dbs.Session); } catch { src = ((IGoodDocRef)src.GenericDoc.LoadParentDoc(dbs, getX: true)); }
            // The flag after the two asRefDoc values is true only for a GoodIn inventory document.
            // Copying data from the reference defaults to true when the destination is not an
            // inventory document or has no kind.
            CGoodMgr.CopyGoodDoc(dbs, src, dst, asRefDoc, asRefDoc, (dst as CInvDoc)?.InvDocType == EInvDocType.GoodIn, (dst as CInvDoc)?.InvDocKind?.CopyDataFromRef ?? true, CopyDocExraAction, CopyItemExraAction);
            // ToList takes a snapshot of the service items, so removing them does not change the
            // sequence while it is being enumerated.
            if (dst is CInvDoc || dst is CInvReqBase)
                foreach (var item in dst.Items.Cast<IGoodDocRefItem>().Where(x=>x.Good.IsService).ToList())
                    (dst.Items as IList).Remove(item);
        }

        public static void CopyDocExraAction(DBSession dbs, IGoodDocRef src, IGoodDocRef dst, bool asRefDoc = true)
        {
            // Source comments are copied only when the kind allows copying from the reference, the
            // source has comments and the destination has none, so existing text is never
            // overwritten.
            if (((dst as CInvDoc)?.InvDocKind?.CopyDataFromRef ?? true)
                      && !src.Comments.Empty() && dst.Comments.Empty())
                dst.Comments = src.Comments;

            CStock stock = (dst as CInvDoc)?.Stock ?? (dst as CInvReqBase)?.Stock;
            var goods = src.Items.Cast<IGoodDocRefItem>().Select(i => i.Good).Where(x => !x.IsService).ToList();
            IList<IGoodNode> existGoods = Instance().GetGoodTree(stock, false);
            // Each non-service source good must appear, matched on BizRef ID, in the good tree of
            // the destination stock. Otherwise the copy stops with one translated line per missing
            // good.
            var relatedGoods = goods.Where(g => !existGoods.Any(gg => gg.BizRef?.ID == g.ID)).ToList();
            if (relatedGoods.Any())
                throw new Exception(string.Join(Environment.NewLine, relatedGoods.Select(g => "کالاي ".Translate() + g.CodeName)) + Environment.NewLine + "مجاز نيست".Translate());
        }

        /// <summary>
        /// Only the destination item is used: its quantity is recalculated when it is an inventory
        /// document item or a request item.
        /// </summary>
        public static void CopyItemExraAction(IGoodDocRefItem srci, IGoodDocRefItem dsti, bool asRefDoc)
        {
            (dsti as CInvDocItem)?.calcQty();
            (dsti as CInvReqItem)?.calcQty();
        }
        #endregion
    }
}
