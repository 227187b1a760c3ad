/*
 * Computes how goods moved through the warehouses over a date range: quantities, amounts and pack
 * counts coming in and going out, taken from inventory document items, plus an optional opening
 * balance from before the start date. One filter condition is built first and reused by every
 * query. A summary query template with a date placeholder is run once for the opening balance and,
 * in summary mode, once more for the period. The two result sets are then joined per good and
 * dimension through MergeTurn. In detail mode each item line is listed instead, with running
 * balances kept per good and dimension group.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using static Solvorio.Common.CalrenorOther;
using static Solvorio.Common.DBSession;
using static Solvorio.Resource.CalrenorExtensionMethods;

namespace Solvorio.Inventory
{
    public partial class CInventoryMgr
    {
        public async Task<IList<CGoodTurn>> GetGoodTurnAsync(ISession s, string goodCnd, string startDate, string endDate, bool goodSummary = false, bool oldRemain = true, bool groupByBatch = false,
            bool groupBySubSb = false, bool noZeroTurn = false, bool summaryNoZeroRemain = false, bool noEffectInSupply = false, bool priced = false, bool itemSubSbSensitive = false, int invDocStatus = 0, CStock stock = null, string subSbCnd = null, string batchCnd = null, string exCnd = null, bool groupByStock = false, bool groupByDate = false, bool groupByPacking = false, string packingCnd = null)
        {
            // Passing a specific stock skips the permission lookup. With no stock and no permitted
            // warehouse, the method returns an empty list without running any query.
            string permittedStockIDs = stock == null ? await CStock.GetPermittedIDsAsync() : null;
            if (stock == null && Empty(permittedStockIDs)) return new List<CGoodTurn>();
            // The merged condition is shared by all the queries below. Document status is tested
            // as a bit mask on DocStatus OR QtyStatus. Unless noEffectInSupply is set, only
            // document kinds that affect supply count. With priced, a row must also match at least
            // one of three tests: a kind that affects pricing, a kind that generates general
            // ledger entries, or a generic document at Confirmed status or higher.
            string cnd = Condition.Merge(new CInvDoc().GetUserCondition("parentDoc"), GoodFactory.GetUserCondition("good", null, true), Format(goodCnd, "good"), Condition.MakeBitMask("(gd.DocStatus | parentDoc.QtyStatus)", invDocStatus), Condition.MakeNumeric("stock", stock?.ID), Condition.MakeIn("stock", permittedStockIDs), Format(subSbCnd, itemSubSbSensitive ? "IsNull(itemSubSb, subSb)" : "subSb"), Format(batchCnd, "batch"), Format(packingCnd, "packing"), exCnd, noEffectInSupply ? "" : "invDocKind.EffectInSupply = 1", priced ? Condition.MergeOr(Condition.MakeNumeric("invDocKind.EffectInPricing", "1"), Condition.MakeNumeric("invDocKind.GenerateGenLd", "1"), Condition.MakeNumericGreaterThanOrEqual("gd.DocStatus", (double)EDocStatus.Confirmed)) : "");

            // Barcode use also turns on the batch columns, because barcodes are read from the
            // batch.
            bool useBatch = CGoodMgr.Instance().UseBatch || CGoodMgr.Instance().UseBarcode;
            bool usePacking = CGoodMgr.Instance().UsePacking;
            IList<CGoodTurn> oldList = new List<CGoodTurn>();
            // An opening balance needs a start date; without one, every later step runs as if
            // oldRemain were false.
            if (Empty(startDate)) oldRemain = false;
            // The translated label is used twice: it marks opening rows in the detail list, and
            // the summary path filters on it by good name.
            string oldRemainDsc = "مانده قبل".Translate();
            // The Where clause keeps a literal {0} placeholder so that string.Format can later
            // insert either the before-start-date test or the period test. The SELECT and GROUP BY
            // lists must add the same optional columns under the same flags, or the aggregate
            // query breaks. Packing is grouped on isnull(packing.ID,0), so items with no packing
            // fall into packing 0. Add documents sum into the In columns and Cut documents into
            // the Out columns.
            string summaryHql = $@"Select 
                good.ID As GoodID, ltrim(good.Code) As GoodCode, good.Name As GoodName, unit.ID As GoodUnitID, unit.Name As GoodUnitName, 
                good.TechnicalCode As GoodTechnicalCode, good.Brand As GoodBrand, good.Location As GoodLocation, good.Weight As GoodWeight, good.Comments As GoodComments
                {(groupByStock ? ",stock.ID As StockID,stock.Name As StockName,stock.Code As StockCode" : "")}
                {(useBatch && groupByBatch ? ", batch.ID As BatchID, batch.BatchNo As BatchNo, batch.Barcode As Barcode, batch.Name As BatchName, good.HasExpireDate As HasExpireDate, batch.ExpireDate As ExpireDate, batch.ExpireMDate As ExpireMDate" : "")}
                {(usePacking && groupByPacking ? $@", isnull(packing.ID,0)+0 As PackingID, isnull(packing.Name,'')+'' As PackingName,
                                                Sum(Case parentDoc.InvDocType When {((int)EInvDocType.Add)} Then (case when isnull(packing.ID,0)>0 then i.PackCount else 0 end) Else 0 End) As PackCountIn,
                                                Sum(Case parentDoc.InvDocType When {((int)EInvDocType.Cut)} Then (case when isnull(packing.ID,0)>0 then i.PackCount else 0 end) Else 0 End) As PackCountOut" : "")}
                {(groupBySubSb ? (itemSubSbSensitive? ", Case When itemSubSb.ID Is Null Then subSb.ID Else itemSubSb.ID End As SubSbID, Case When itemSubSb.ID Is Null Then subSb.Code Else itemSubSb.Code End As SubSbCode, Case When itemSubSb.ID Is Null Then subSb.Name Else itemSubSb.Name End As SubSbName" : ", subSb.ID As SubSbID, subSb.Code As SubSbCode, subSb.Name As SubSbName") : "")}
                , Sum(Case parentDoc.InvDocType When {((int)EInvDocType.Add)} Then i.Qty Else 0 End) As QtyIn,
                Sum(Case parentDoc.InvDocType When {((int)EInvDocType.Cut)} Then i.Qty Else 0 End) As QtyOut,
                Sum(Case parentDoc.InvDocType When {((int)EInvDocType.Add)} Then i.Amount Else 0 End) As AmountIn,
                Sum(Case parentDoc.InvDocType When {((int)EInvDocType.Cut)} Then i.Amount Else 0 End) As AmountOut
            From CInvDocItem i 
                 left join i.Good good
                 left join good.Unit unit 
                 left join i.Batch batch
                 left join i.Packing packing
                 left join i.InvDoc parentDoc
                 left join parentDoc.SubSb subSb
                 left join parentDoc.Place place
                 left join parentDoc.Center center
                 left join parentDoc.Project project
                 left join parentDoc.Receiver rv
                 left join i.SubSb itemSubSb
                 left join parentDoc.GenericDoc gd
                 left join parentDoc.Stock stock
                 left join parentDoc.InvDocKind invDocKind
            Where {Condition.Merge(cnd, "{0}")}
            Group By ltrim(good.Code), good.ID, good.Name, unit.ID, unit.Name, good.TechnicalCode, good.Brand, good.Location, good.Weight, good.Comments
            {(groupByStock ? ", stock.ID, stock.Name,stock.Code" : "")}
            {(usePacking && groupByPacking ? ", isnull(packing.ID,0), isnull(packing.Name,'') " : "")} 
            {(useBatch && groupByBatch ? ", batch.ID, batch.BatchNo, batch.Barcode, batch.Name, good.HasExpireDate, batch.ExpireDate, batch.ExpireMDate" : "")}
            {(groupBySubSb ? (itemSubSbSensitive ? ", Case When itemSubSb.ID Is Null Then subSb.Code Else itemSubSb.Code End, Case When itemSubSb.ID Is Null Then subSb.Name Else itemSubSb.Name End, Case When itemSubSb.ID Is Null Then subSb.ID Else itemSubSb.ID End" : ", subSb.Code, subSb.ID, subSb.Name") : "")}
            {(groupByStock ? "order by stock.ID, stock.Name,stock.Code" : "")}";

            // ابتدا لیست مانده اول دوره محاسبه می شود  
            Func<ViewModel, CGoodTurn> selectFunc = m => new CGoodTurn(m)
            {
                BatchID = IntValue(m["BatchID"]),
                BatchNo = StrValue(m["BatchNo"]),
                Barcode = StrValue(m["Barcode"]),
                ExpireDate = StrValue(m["ExpireDate"]),
                ExpireMDate = StrValue(m["ExpireMDate"]),
                StockName = StrValue(m["StockName"]),
                StockCode = StrValue(m["StockCode"]),
                StockID = IntValue(m["StockID"]),

                ID = IntValue(m["ID"]),
                GoodID = IntValue(m["GoodID"]),
                GoodCode = StrValue(m["GoodCode"]),
                GoodName = StrValue(m["GoodName"]),
                GoodComments = StrValue(m["GoodComments"]),
                GoodWeight = NbValue(m["GoodWeight"]),
                GoodBrand = StrValue(m["GoodBrand"]),
                GoodLocation = StrValue(m["GoodLocation"]),
                GoodTechnicalCode = StrValue(m["GoodTechnicalCode"]),
                GoodUnitID = IntValue(m["GoodUnitID"]),
                GoodUnitName = StrValue(m["GoodUnitName"]),
                DocDate = StrValue(m["DocDate"]),
                DocNo = StrValue(m["DocNo"]),
                PackingID = IntValue(m["PackingID"]),
                PackingName = StrValue(m["PackingName"]),
                PackCountIn = NbValue(m["PackCountIn"]),
                PackCountOut = NbValue(m["PackCountOut"]),
                SubSbID = IntValue(m["SubSbID"]),
                SubSbCode = StrValue(m["SubSbCode"]),
                SubSbName = StrValue(m["SubSbName"]),
                QtyIn = NbValue(m["QtyIn"]),
                QtyOut = NbValue(m["QtyOut"]),
                AmountIn = NbValue(m["AmountIn"]),
                AmountOut = NbValue(m["AmountOut"])
            };

            // The opening balance is the same aggregate as the summary, taken over documents dated
            // before startDate. Both the summary and the detail path reuse these rows.
            if (oldRemain)
            {
                string oldCnd = Condition.MakeLessThan("gd.DocDate", startDate);
                var list = await GetListAsync<ViewModel>(s, string.Format(summaryHql, oldCnd), false);
                // Mapping with the same selectFunc as the period rows gives both lists the same
                // key fields for the join below.
                oldList = list.Select(selectFunc).ToList();
            }

            // Summary mode returns one aggregated row per good and requested dimension, and never
            // reaches the per-item query.
            if (goodSummary)
            {
                // When no dates are given, "1=1" fills the placeholder so the Where clause still
                // gets a condition.
                string cnd2 = IfEmpty(Condition.Make("gd.DocDate", startDate, endDate), "1=1");
                IList<ViewModel> list2 = await GetListAsync<ViewModel>(s, string.Format(summaryHql, cnd2), false);
                var result = list2.Select(selectFunc);
                // The full outer join keeps goods that only have an opening balance and goods that
                // only moved during the period. For example, a good with an opening row but no
                // period row comes back from MergeTurn with zero in and out, and its remain equals
                // its opening balance.
                result = oldRemain ? oldList.FullOuterJoin(result, k => new { k.GoodID, k.BatchID, k.PackingID, k.SubSbID, k.StockID }, k => new { k.GoodID, k.BatchID, k.PackingID, k.SubSbID, k.StockID }, (x, y, k) => MergeTurn(x, y), default, default, default) : result;
                // Without priced, rows carrying the opening-balance label as a good name are
                // dropped; with priced, rows with no remaining quantity or amount are dropped.
                result = priced ? result.Where(k => k.Remain != 0 || k.RemainAmount != 0) : result.Where(k => k.GoodName != oldRemainDsc);
                // Only the first matching filter applies. When noZeroTurn and summaryNoZeroRemain
                // are both set, rows are filtered on a non-zero remain, not on a non-zero turn.
                if (noZeroTurn & summaryNoZeroRemain) result = result.Where(k => k.Remain != 0 || k.RemainAmount != 0);
                else if (noZeroTurn) result = result.Where(k => k.QtyIn - k.QtyOut != 0 || k.AmountIn - k.AmountOut != 0);
                else if (summaryNoZeroRemain) result = result.Where(k => k.Remain != 0 || k.RemainAmount != 0);
                else if (groupByStock) return result.OrderBy(k => k.GoodName).ThenBy(k => k.GoodID).ThenBy(k => k.StockName).ThenBy(k => k.StockID).ThenBy(k => k.BatchNo).ThenBy(k => k.BatchID).ToList();
                if (groupBySubSb) return result.OrderBy(k => k.GoodName).ThenBy(k => k.GoodID).ThenBy(k => k.SubSbName).ThenBy(k => k.SubSbID).ThenBy(k => k.StockName).ThenBy(k => k.StockID).ToList();
                if (groupByBatch) return result.OrderBy(k => k.GoodName).ThenBy(k => k.GoodID).ThenBy(k => k.BatchNo).ThenBy(k => k.BatchID).ThenBy(k => k.StockName).ThenBy(k => k.StockCode).ToList();
                if (groupByPacking) return result.OrderBy(k => k.GoodName).ThenBy(k => k.GoodID).ThenBy(k => k.PackingName).ThenBy(k => k.PackingID).ToList();
                // With no grouping flag, rows are ordered by good name and then by GroupOrder.
                return result.OrderBy(k => k.GoodName).ThenBy(k => k.GroupOrder).ToList();
            }

            // سپس لیست اقلام در دوره محاسبه می شود
            string hql = $@"Select i.ID as ID, good.ID As GoodID, ltrim(good.Code) As GoodCode, good.Name As GoodName, goodUnit.ID As GoodUnitID, goodUnit.Name As GoodUnitName, 
                good.TechnicalCode As GoodTechnicalCode, good.Brand As GoodBrand, good.Location As GoodLocation, good.Weight As GoodWeight, good.Comments As GoodComments, gd.DocDate As DocDate, gd.DocNo As DocNo, gd.DocKind As DocKind, i.Dsc As Dsc
                {(usePacking? $", packing.ID As PackingID, packing.Name As PackingName,\r\n                                   (Case parentDoc.InvDocType When {((int)EInvDocType.Add)} Then (case when isnull(packing.ID,0)>0 then i.PackCount else 0 end) Else 0 End) as PackCountIn,\r\n                                   (Case parentDoc.InvDocType When {((int)EInvDocType.Cut)} Then (case when isnull(packing.ID,0)>0 then i.PackCount else 0 end) Else 0 End) as PackCountOut" : "")}
                {(useBatch? ", batch.ID As BatchID, batch.BatchNo As BatchNo, batch.Barcode As Barcode, batch.Name As BatchName, good.HasExpireDate As HasExpireDate, batch.ExpireDate As ExpireDate, batch.ExpireMDate As ExpireMDate" : "")}
                {(itemSubSbSensitive ? ", Case When itemSubSb.ID Is Null Then subSb.ID Else itemSubSb.ID End As SubSbID, Case When itemSubSb.Code Is Null Then subSb.Code Else itemSubSb.Code End As SubSbCode, Case When itemSubSb.Name Is Null Then subSb.Name Else itemSubSb.Name End As SubSbName" : ", subSb.ID As SubSbID, subSb.Code As SubSbCode, subSb.Name As SubSbName")}
                , gd.DocStatus As DocStatus, parentDoc.ID As InvDocID, parentDoc.InvDocType As InvDocType, invDocKind.Name As DocKindTitle, stock.Code As StockCode, stock.Name As StockName,stock.ID As StockID, parentDoc.QtyStatus As QtyStatus
                , Case When IsNull(secondaryUnit.ID, 0)<>0 And unit.ID = goodUnit.ID Then Cast(i.InputQty*good.UnitRatio as String) + ' ' + secondaryUnit.Name
                Else Cast(i.InputQty as String) + ' ' + unit.Name
                End As QtyTitle,
                Case parentDoc.InvDocType When {((int)EInvDocType.Add)} Then i.Qty Else 0 End As QtyIn,
                Case parentDoc.InvDocType When {((int)EInvDocType.Cut)} Then i.Qty Else 0 End As QtyOut,
                Case parentDoc.InvDocType When {((int)EInvDocType.Add)} Then i.Amount Else 0 End As AmountIn,
                Case parentDoc.InvDocType When {((int)EInvDocType.Cut)} Then i.Amount Else 0 End As AmountOut
                From CInvDocItem i 
                left join i.Good good 
                left join good.Unit goodUnit 
                left join i.Unit unit 
                left join good.SecondaryUnit secondaryUnit 
                left join i.Batch batch 
                left join i.Packing packing
                left join i.InvDoc parentDoc 
                left join parentDoc.SubSb subSb 
                left join parentDoc.Place place
                left join parentDoc.Center center
                left join parentDoc.Project project
                left join parentDoc.Receiver rv
                left join i.SubSb itemSubSb 
                left join parentDoc.GenericDoc gd 
                left join parentDoc.Stock stock 
                left join parentDoc.InvDocKind invDocKind
                Where {Condition.Merge(cnd, Condition.Make("gd.DocDate", startDate, endDate))}
                Order By ltrim(good.Code),isnull(packing.ID,0), batch.ID, gd.DocKind, gd.DocDate, parentDoc.InvDocType, gd.DocNo
                {(groupByStock ? ",stock.ID, stock.Name,stock.Code" : "")}" ;
            // Runs the per-item query for the period, one row per document line, with in and out
            // split by document type as in the summary. QtyTitle shows the entered quantity with
            // its unit name. When the good has a secondary unit and the line uses the good's base
            // unit, it shows InputQty times UnitRatio with the secondary unit name instead. For
            // primary documents DocTitle stays empty; for other kinds it takes the document kind's
            // name.
            var items  = (await GetListAsync<BViewModel>(s, hql, false))
                .Select(m => new CGoodTurn(m)
                {
                    BatchID = IntValue(m["BatchID"]),
                    BatchNo = StrValue(m["BatchNo"]),
                    Barcode = StrValue(m["Barcode"]),
                    ExpireDate = StrValue(m["ExpireDate"]),
                    ExpireMDate = StrValue(m["ExpireMDate"]),
                    StockName = StrValue(m["StockName"]),
                    StockCode = StrValue(m["StockCode"]),
                    StockID = IntValue(m["StockID"]),
                    InvDocType = (EInvDocType)NbValue(m["InvDocType"]),
                    InvDocID = IntValue(m["InvDocID"]),

                    ID = IntValue(m["ID"]),
                    GoodID = IntValue(m["GoodID"]),
                    GoodCode = StrValue(m["GoodCode"]),
                    GoodName = StrValue(m["GoodName"]),
                    GoodComments = StrValue(m["GoodComments"]),
                    GoodWeight = NbValue(m["GoodWeight"]),
                    GoodBrand = StrValue(m["GoodBrand"]),
                    GoodLocation = StrValue(m["GoodLocation"]),
                    GoodTechnicalCode = StrValue(m["GoodTechnicalCode"]),
                    GoodUnitID = IntValue(m["GoodUnitID"]),
                    GoodUnitName = StrValue(m["GoodUnitName"]),
                    DocTitle = (EDocKind)NbValue(m["DocKind"]) == EDocKind.Primary ? "" : StrValue(m["DocKindTitle"]),
                    DocStatus = (EDocStatus)IntValue(m["DocStatus"]),
                    DocDate = StrValue(m["DocDate"]),
                    DocNo = StrValue(m["DocNo"]),
                    PackingID = IntValue(m["PackingID"]),
                    PackingName = StrValue(m["PackingName"]),
                    PackCountIn = NbValue(m["PackCountIn"]),
                    PackCountOut = NbValue(m["PackCountOut"]),
                    SubSbID = IntValue(m["SubSbID"]),
                    SubSbCode = StrValue(m["SubSbCode"]),
                    SubSbName = StrValue(m["SubSbName"]),
                    QtyTitle = StrValue(m["QtyTitle"]),
                    QtyStatus = NbValue(m["QtyStatus"]),
                    QtyIn = NbValue(m["QtyIn"]),
                    QtyOut = NbValue(m["QtyOut"]),
                    AmountIn = NbValue(m["AmountIn"]),
                    AmountOut = NbValue(m["AmountOut"])
                }).ToList();

            // Collects the detail rows in group order, each carrying its running balances.
            var result2 = new List<CGoodTurn>();

            // در ضمن مانده های مربوط به هر ملزوم روع هم محاسبه میشود
            if (oldRemain )
            {
                // Opening rows are labelled with the translated text and mixed into the period
                // items. They then fall into the same groups and start each group's running
                // balance.
                oldList = oldList.Select(k => { k.Dsc = oldRemainDsc; return k; })
                    .ToList();
                items.AddRange(oldList);

            }

            // Declared outside the loop but reassigned at the start of each group, so pack-count
            // balances never carry from one group to the next.
            double remainPackCount;
            // Dimensions that were not requested are forced to 0 in the key, so their lines merge
            // into one group per good. Warehouse is part of this key only with groupByStock;
            // otherwise lines from all warehouses share one running balance.
            foreach (var group in items.GroupBy(k => new { k.GoodID, BatchID = groupByBatch ? k.BatchID : 0, SubSbID = groupBySubSb ? k.SubSbID : 0, PackingID = groupByPacking ? k.PackingID : 0, StockID = groupByStock ? k.StockID : 0 }).OrderBy(k => k.Key.GoodID).ThenBy(k => k.Key.BatchID).ThenBy(k => k.Key.SubSbID).ThenBy(k => k.Key.PackingID).ThenBy(k => k.Key.StockID).ToList())
            {
                //اگر شرط جدا کردن بر حسب تاریخ بود، برای هر تاریخ، یک ردیف به نتیجه اضافه می شود
                CGoodTurn firstItem = null;
                // These two values go by ref into every CalrenorRound call in the group. dec is
                // shared by the quantity and pack-count rounding, and decCrnc is used for the
                // amount rounding.
                double? dec = 0;
                double? decCrnc = 0;
                // Within a group, lines are taken in date order, then by document type, document
                // and item ID. This order decides the sequence of running balances.
                var sortedItems = group.OrderBy(k => k.DocDate).ThenBy(k => k.InvDocType).ThenBy(k => k.InvDocID).ThenBy(k => k.ID).ToList();
                // firstItem is null here, so remain and remainPackCount both start at 0 for every
                // group, and remainCrnc is 0 as well.
                double remain = ((firstItem?.QtyIn ?? 0) - (firstItem?.QtyOut ?? 0)).CalrenorRound(CKernelMgr.Instance().QtyDecimalDigits, ref dec, true);
                remainPackCount = ((firstItem?.PackCountIn ?? 0) - (firstItem?.PackCountOut ?? 0)).CalrenorRound(CKernelMgr.Instance().QtyDecimalDigits, ref dec, true);
                double remainCrnc = remain == 0 ? 0 : ((firstItem?.AmountIn ?? 0) - (firstItem?.AmountOut ?? 0)).CalrenorRound(CKernelMgr.Instance().DecimalDigits, ref decCrnc, true);

                // With groupByDate, each distinct date in the group becomes one row, while the
                // balance keeps running from one date to the next.
                if (groupByDate)
                {
                    // Dates are grouped from the unsorted group. Only the sums and the end-of-date
                    // balances come out of each date, so the order of lines within a date does not
                    // change them.
                    var newGroup = group.GroupBy(k => new { k.DocDate }).OrderBy(k => k.Key.DocDate).ToList();
                    CGoodTurn gtr = new CGoodTurn();
                    foreach (var groupTemp in newGroup)
                    {
                        // The first line of the date supplies the descriptive fields. The clone
                        // keeps the source item unchanged, and the totals are reset before
                        // summing.
                        gtr = groupTemp.First().Clone();
                        gtr.Dsc = "";
                        gtr.QtyIn = gtr.QtyOut = gtr.AmountIn = gtr.AmountOut = gtr.Remain = gtr.RemainAmount = gtr.PackCountIn = gtr.RemainPackCount = gtr.PackCountOut = 0;

                        foreach (var g in groupTemp)
                        {
                            gtr.QtyIn += g.QtyIn;
                            gtr.PackCountIn += g.PackCountIn;
                            gtr.PackCountOut += g.PackCountOut;
                            gtr.AmountIn += g.AmountIn;
                            gtr.QtyOut += g.QtyOut;
                            gtr.AmountOut += g.AmountOut;
                            // Balances add each line's net movement and are rounded after every
                            // step. For example, an opening row of 10 in followed by a line of 4
                            // out leaves the date row with Remain 6.
                            remain += g.QtyIn - g.QtyOut;
                            remain = remain.CalrenorRound(CKernelMgr.Instance().QtyDecimalDigits, ref dec, true);
                            remainPackCount += g.PackCountIn - g.PackCountOut;
                            remainPackCount = remainPackCount.CalrenorRound(CKernelMgr.Instance().QtyDecimalDigits, ref dec, true);
                            gtr.RemainPackCount = remainPackCount;
                            gtr.Remain = remain;
                            remainCrnc += g.AmountIn - g.AmountOut;
                            remainCrnc = remainCrnc.CalrenorRound(CKernelMgr.Instance().DecimalDigits, ref decCrnc, true);
                            gtr.RemainAmount = remainCrnc;
                        }
                        // The row is added once per date, after all of that date's lines have been
                        // summed.
                        result2.Add(gtr);
                    }
                }
                else
                {
                    // Without date grouping, each item keeps its own in and out values and gets
                    // the running balance as it stands after that item.
                    foreach (CGoodTurn item in sortedItems)
                    {
                        remain += item.QtyIn - item.QtyOut;
                        remain = remain.CalrenorRound(CKernelMgr.Instance().QtyDecimalDigits, ref dec, true);
                        item.Remain = remain;
                        remainPackCount += item.PackCountIn - item.PackCountOut;
                        remainPackCount = remainPackCount.CalrenorRound(CKernelMgr.Instance().QtyDecimalDigits, ref dec, true);
                        item.RemainPackCount = remainPackCount;
                        remainCrnc += item.AmountIn - item.AmountOut;
                        remainCrnc = remainCrnc.CalrenorRound(CKernelMgr.Instance().DecimalDigits, ref decCrnc, true);
                        item.RemainAmount = remainCrnc;
                        // The item object itself is added, so its balance fields are the ones just
                        // written.
                        result2.Add(item);
                    }
                }
            }

            // در نهایت اقلامی که با کویری  فوق به نتیجه اضافه شده اند، بر حسب تنظیمات فیلتر می شوند و به خروجی اضافه می گردند

            if (noZeroTurn) result2 = result2.Where(k => k.Remain != 0).ToList();
            // In detail mode, noZeroTurn keeps only lines whose running quantity balance is not
            // zero; the amount balance is not checked here.
            return result2;
        }

        // A group's opening row goes to OldRemain and OldAmount; the period's in and out stay its
        // own, and its remains run on from the opening.
        private static CGoodTurn MergeTurn(CGoodTurn x, CGoodTurn y)
        {
            // x is the opening row and y the period row. With no opening row, the period row is
            // returned without any remains set here.
            if (x == null) return y;
            // A good with no movement in the period is built from a copy of its opening row. Its
            // in and out are then zeroed so that the opening totals are not counted twice.
            var r = y ?? x.Clone();
            if (y == null) r.QtyIn = r.QtyOut = r.AmountIn = r.AmountOut = r.PackCountIn = r.PackCountOut = 0;
            // Example: an opening of 10 in and 4 out gives OldRemain 6. A period of 5 in and 2 out
            // then gives Remain 6 + 5 - 2 = 9.
            r.OldRemain = x.QtyIn - x.QtyOut;
            r.OldAmount = x.AmountIn - x.AmountOut;
            r.Remain = r.OldRemain + r.QtyIn - r.QtyOut;
            r.RemainAmount = r.OldAmount + r.AmountIn - r.AmountOut;
            // The pack-count balance is computed directly from both rows and has no separate
            // opening field.
            r.RemainPackCount = x.PackCountIn - x.PackCountOut + r.PackCountIn - r.PackCountOut;
            return r;
        }
    }
}
