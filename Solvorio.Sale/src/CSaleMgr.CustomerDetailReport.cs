/*
 * Builds a sales detail report over sale documents and their items in two stages.
 * GetRptCustomerDetailSaleData turns the flags into an HQL-style select, runs it through
 * CPersistable.GetList and maps each object-array row to a CRptSale by position.
 * GetRptCustomerDetailSale takes rows the caller passes in, or fetches them with that method. It
 * then lays out a landscape CReport2 whose group, columns and footer follow the same flags, and
 * binds the rows as its data source. RptPrintSaleDocsData separately loads sale documents by id,
 * ordered by document number. Field positions in each select must match the index reads in the
 * mapping loops.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Treasury;
using NHibernate;
using Stimulsoft.Report.Components;
using Condition = Solvorio.Common.Condition;

namespace Solvorio.Sale
{
    public partial class CSaleMgr
    {
        /// <summary>
        /// With any summary flag the rows are aggregated per good and unit, and also per day or
        /// month when those flags are set. Otherwise there is one row per document item, carrying
        /// the customer and good entities. When nothing matches, the result is an empty list rather
        /// than null.
        /// </summary>
        public IList<CRptSale> GetRptCustomerDetailSaleData(Type xSaleDocType, string cnd, bool summary,
            bool summaryMonthly, bool summaryDaily, bool groupByCustomer, bool groupByGood, bool useGoodUnit,
            bool withReject, bool groupByCustom = false, ViewModel customValues = null)
        {
            // The raw text of the GroupByColumns value is spliced directly into the select and
            // order-by clauses; it is empty when groupByCustom is false or the value is absent.
            string customGroup = !groupByCustom ? "" : customValues?["GroupByColumns"]?.ToString() ?? "";

            // The quantity is in the good's own unit when useGoodUnit is set; otherwise it is the
            // entered quantity, or the pack count when the item has a packing.
            string qtyField = useGoodUnit ? "i.Qty" : "case when packing is null then i.InputQty else i.PackCount end";
            string unitAlias = useGoodUnit ? "good.Unit" : "i.Unit";
            string unitNameField = useGoodUnit ? "unit.Name" : "case when packing is null then unit.Name else packing.Name end ";
            // For a packed item, the base-unit price is scaled up to a price per pack: for example
            // 1000 per unit, 12 per vase and 4 vases per pack gives 48000.
            string unitAmountField = useGoodUnit ? "i.QtyUnitAmount" : "case when packing is null then i.UnitAmount else i.QtyUnitAmount*packing.QtyInVase*packing.VaseInPack end ";
            string type = SaleDocTypeFactory.SaleDocItemType.ToString();
            // Longer {0} paths are replaced before shorter ones, so "{0}.SaleDoc.Customer" becomes
            // "customer" before the "{0}.SaleDoc" rule could turn it into "saleDoc.Customer". The
            // final bare "{0}" maps to the item alias i, so this order must be kept.
            cnd = Condition.Merge(CAbstractSaleDoc.UserCondition("saleDoc"), cnd)
                .Replace("{0}.SaleDoc.GenericDoc", "gd")
                .Replace("{0}.SaleDoc.Customer", "customer")
                .Replace("{0}.SaleDoc.Agent", "agent")
                .Replace("{0}.SaleDoc", "saleDoc")
                .Replace("{0}.Good", "good")
                .Replace("{0}.Packing", "packing")
                .Replace("{0}", "i");
            string prefix = "";
            // With rejects, the query widens to CInvoiceBase and every summed or listed amount is
            // multiplied by +1 for 'Invoice' documents and -1 for any other DocType, so those
            // documents subtract from the totals.
            if (withReject && typeof(CInvoice).IsAssignableFrom(xSaleDocType))
            {
                xSaleDocType = typeof(CInvoiceBase);
                prefix = "case gd.DocType when 'Invoice' then 1 else -1 end * ";
            }
            string fieldsText = null;
            string selectText = null;
            if (summary || summaryMonthly || summaryDaily)
            {
                // The grouping key is a constant empty string for the plain summary, the full
                // DocDate for daily and the first seven characters of DocDate for monthly.
                string groupA = summary ? "''" : summaryDaily ? "gd.DocDate" : "substring(gd.DocDate, 1, 7)";
                // The key is added to GROUP BY and ORDER BY only when it is not the constant; its
                // trailing comma joins it to the good columns.
                string groupB = summary ? "" : groupA + ",";
                fieldsText = @"
                " + groupA + @",
                good.Code,
                good.Name,
                " + unitNameField + @",
                Sum(" + prefix + qtyField + @"),
                Sum(" + prefix + @"i.DiscountAmount),
                Sum(" + prefix + @"i.PureAmount),
                Round(Sum(" + prefix + @"i.PureAmount)/NullIf(Sum(" + prefix + qtyField + @"), 0), 0.0),
                Sum(" + prefix + @"i.TotalWeight),
                Sum(" + prefix + @"Case saleDoc.HasTax When 0 Then 0 Else IsNull(i.TaxAmount,0.0)+IsNull(i.TollAmount,0.0) End)
                " + (CMarketMgr.HasGoldPattern ? ", Sum(" + prefix + "i.MakingAmount), Sum(" + prefix + "i.BenefitAmount)" : "") + @"
                ";
                // good.ID is in GROUP BY so two goods sharing a code and name stay separate rows.
                // The packing join is added only when the case expressions that reference packing
                // are in use.
                selectText = $@"Select {fieldsText} From {xSaleDocType} saleDoc join saleDoc.Items i 
                    left join i.Good good 
                    left join {unitAlias} unit 
                    {(!useGoodUnit ? "left join i.Packing packing" : "")}
                    left join saleDoc.GenericDoc gd
                    left join saleDoc.Customer customer 
                    left join saleDoc.Agent agent
                    Where {cnd} 
                    Group By {groupB} good.Code, good.Name, {unitNameField}, good.ID 
                    Order By {groupB} ltrim(good.Code), good.Name";
            }
            else
            {
                // Customer and good are selected as whole entities at positions 0 and 1. Gold
                // fields take 13 and 14, and custom group columns follow them. The first custom
                // column therefore lands at 13 without the gold pattern and at 15 with it.
                fieldsText = @"customer,
                good,
                gd.DocNo,
                gd.DocDate,
                refGen.DocNo," + prefix + qtyField + @",
                " + unitNameField + @",
                " + unitAmountField + @",
                " + prefix + @"i.DiscountAmount,
                " + prefix + @"i.PureAmount,
                " + prefix + @"i.TotalWeight,
                " + prefix + @"Case saleDoc.HasTax When 0 Then 0.0 Else IsNull(i.TaxAmount,0.0)+IsNull(i.TollAmount,0.0) End,
                i.GoodNameDsc
                " + (CMarketMgr.HasGoldPattern ? "," + prefix + "i.MakingAmount," + prefix + "i.BenefitAmount" : "") + @"
                " + (!customGroup.Empty() ? "," + customGroup : "");
                // gd.RefDoc is joined as refGen to expose the referenced document number. Each
                // order-by prefix ends in a comma, so rows for one report group come out together
                // and the list always closes with date and number.
                selectText = $@"Select {fieldsText} From {xSaleDocType} saleDoc join saleDoc.Items i 
                            left join i.Good good 
                            left join {unitAlias} unit 
                            {(!useGoodUnit ? "left join i.Packing packing" : "")}
                            left join saleDoc.Customer customer 
                            left join saleDoc.Agent agent
                            left join saleDoc.GenericDoc gd
                            left join gd.RefDoc refGen 
                        Where {cnd}
                        order by {(!groupByCustomer ? "" : " customer.Name, customer.ID , ")}
                         {(!groupByGood ? "" : " ltrim(good.Code) , ltrim(" + unitNameField + ") , ")}
                         {(!groupByCustom ? "" : " " + customGroup + " , ")}
                         gd.DocDate , gd.DocNo ";
            }
            var result = CPersistable.GetList(selectText);
            var list = new List<CRptSale>();
            // An empty result returns the new empty list, never null.
            if (result.Count == 0) return list;
            if (summary || summaryMonthly || summaryDaily)
            {
                foreach (var row in result)
                {
                    // GoodCode goes through Convert.ToInt64, so a non-numeric code throws a
                    // FormatException here. DocDate holds the grouping key, which is empty for the
                    // plain summary.
                    var x = (object[])row;
                    list.Add(new CRptSale
                    {
                        DocDate = Convert.ToString(x[0]),
                        GoodCode = Convert.ToInt64(x[1]),
                        GoodNameDsc = Convert.ToString(x[2]),
                        UnitName = Convert.ToString(x[3]),
                        Qty = Convert.ToDouble(x[4]),
                        RowDiscountAmount = Convert.ToDouble(x[5]),
                        RowPureAmount = Convert.ToDouble(x[6]),
                        GoodAvgAmount = Convert.ToDouble(x[7]),
                        TotalWeight = Convert.ToDouble(x[8]),
                        TaxAndTollAmount = Convert.ToDouble(x[9]),
                        MakingAmount = !CMarketMgr.HasGoldPattern ? 0.0 : Convert.ToDouble(x[10]),
                        BenefitAmount = !CMarketMgr.HasGoldPattern ? 0.0 : Convert.ToDouble(x[11])
                    });
                }
            }
            else
            {
                foreach (var row in result)
                {
                    // Left joins can yield null customer or good entries; the casts keep them as
                    // null.
                    object[] objects = (object[])row;
                    IPerson customer = (IPerson)objects[0];
                    IGood good = (IGood)objects[1];
                    list.Add(new CRptSale
                    {
                        Customer = customer,
                        Good = good,
                        DocNo = Convert.ToInt32(objects[2]),
                        DocDate = Convert.ToString(objects[3]),
                        RefDocNo = Convert.ToInt32(objects[4]),
                        Qty = Convert.ToDouble(objects[5]),
                        UnitName = Convert.ToString(objects[6]),
                        QtyUnitAmount = Convert.ToDouble(objects[7]),
                        RowDiscountAmount = Convert.ToDouble(objects[8]),
                        RowPureAmount = Convert.ToDouble(objects[9]),
                        TotalWeight = Convert.ToDouble(objects[10]),
                        TaxAndTollAmount = Convert.ToDouble(objects[11]),
                        GoodNameDsc = Convert.ToString(objects[12]),
                        MakingAmount = !CMarketMgr.HasGoldPattern ? 0.0 : Convert.ToDouble(objects[13]),
                        BenefitAmount = !CMarketMgr.HasGoldPattern ? 0.0 : Convert.ToDouble(objects[14]),
                        CustomValue = customGroup.Empty() ? ""
                            : !CMarketMgr.HasGoldPattern ? objects[13] : objects[15]
                    });
                } 
                // Only with custom grouping is the finished list handed to the customization hook
                // under the "dlgRptSaleGood.ResultList" key, with a null sender, before it is
                // returned.
                if (!customGroup.Empty())
                {
                    CKernelMgr.HandleBizCustomization.Handle(null, "dlgRptSaleGood.ResultList", list);
                }
            }

            return list;
        }

        /// <summary>
        /// A non-null xResultData skips the query, and cnd and the grouping arguments then only
        /// shape the layout. refDocCnd and goodCnd are not applied as filters here; they only
        /// decide whether some columns appear. Returns null after an alert when there are no rows.
        /// </summary>
        public CReport2 GetRptCustomerDetailSale(Type xSaleDocType, string cnd, bool summary,
            bool summaryMonthly, bool summaryDaily, bool groupByCustomer, bool groupByGood, bool useGoodUnit,
            bool withReject, bool paging, bool includeCustomerInfo,
            string refDocCnd, string goodCnd,
            string reportTitle, string[] conditionTitle,
            ViewModel customValues = null, bool groupByCustom = false, IList<CRptSale> xResultData = null)
        {
            var list = xResultData ?? GetRptCustomerDetailSaleData(xSaleDocType, cnd, summary,
                           summaryMonthly, summaryDaily, groupByCustomer, groupByGood,
                           useGoodUnit, withReject, groupByCustom, customValues);
            if (list == null || !list.Any())
            {
                CMessengerMgr.Instance().ShowAlert(" موردي يافت نشد ".Translate());
                return null;
            }

            // When several summary flags are set the title follows summary, then daily, then
            // monthly, and it is appended to the report title in parentheses.
            string summaryTitle = summary ? "خلاصه كالا".Translate()
                : summaryDaily ? "خلاصه روزانه".Translate()
                : summaryMonthly ? "خلاصه ماهانه".Translate() : null;
            if (!summaryTitle.Empty())
            {
                reportTitle = reportTitle + " ( " + summaryTitle + " )";
            }
            var rpt = new CReport2
            {
                Orientation = StiPageOrientation.Landscape,
                Alignment = EAlignment.Center,
                ReportTitle = reportTitle
            };

            // Only one group is added, by priority: customer, good, date (summary modes only),
            // then custom value. The query's ORDER BY puts each group's rows together.
            if (groupByCustomer)
            {
                rpt.AddGroup("Customer.ID", "Customer.Name");
            }
            else if (groupByGood)
            {
                rpt.AddGroup("Good.ID", "Good.CodeName");
            }
            else if (summaryMonthly || summaryDaily)
            {
                rpt.AddGroup("DocDate", "DocDate");
            }
            else if (groupByCustom)
            {
                rpt.AddGroup("CustomValue", "CustomValueTitle");
            }
            
            // Index 0 starts paging on the first group when paging is requested and -1 turns it
            // off; nothing is set when there is no group.
            if (rpt.Groups.Count > 0) rpt.PagingGroupIndex = paging ? 0 : -1;

            // x is the running horizontal offset that AddText advances through ref; the condition
            // header spans the page width.
            int x = 0;
            rpt.AddText("columnHeader", EReportCellType.String, conditionTitle, 0, ref x, rpt.PageWidth);
            // For delivery-sheet types the money columns are dropped, and a weight column is shown
            // instead unless grouping by good.
            bool showTaxAndToll = !typeof(CDeliverySheet).IsAssignableFrom(xSaleDocType);
            bool showCustomerInfo = groupByGood & includeCustomerInfo;
            // w is the base money-column width: 17 when the customer detail columns need room,
            // else 25. The quantity column is then w-8=9 or w-4=21.
            double w = showCustomerInfo ? 17 : 25;
            rpt.SetHeaderFont(showCustomerInfo ? FontSize.Smaller : FontSize.Small);
            rpt.SetBodyFont(showCustomerInfo ? FontSize.Smallest : FontSize.Small);
            rpt.AddColumn(EReportCellType.Int, "", "رديف".Translate(), showCustomerInfo ? 9 : 10, false, "LineNumber");
            if (!summary && !summaryMonthly && !summaryDaily)
            {
                rpt.AddColumn(EReportCellType.String, "", "تاريخ".Translate(), showCustomerInfo ? 14 : 20, false, "DocDate");
                rpt.AddColumn(EReportCellType.Int, "", "شماره".Translate(), showCustomerInfo ? 12 : 16, false, "DocNo");

                // The reference-number column appears only for delivery sheets when no
                // reference-document condition was given.
                if (refDocCnd.Empty() && typeof(CDeliverySheet).IsAssignableFrom(xSaleDocType))
                    rpt.AddColumn(EReportCellType.Int, "", "مرجع".Translate(), showCustomerInfo ? 12 : 16, false, "RefDocNo");
            }

            // Good code and name are left out when grouping by good, since the group header shows
            // the good. They are also left out when goodCnd contains "=", unless a summary mode is
            // on, where each row is a good.
            if (!groupByGood && (!(goodCnd?.Contains("=") ?? false) || summary || summaryMonthly || summaryDaily))
            {
                rpt.AddColumn(EReportCellType.String, "", "شماره كالا".Translate(), 2 * GoodFactory.CodeMaxLen, false, "GoodCode");
                rpt.AddColumn(EReportCellType.String, "", "شرح كالا".Translate(), 32,
                    true, "GoodNameDsc");
            }

            if (groupByGood)
            {
                rpt.AddColumn(EReportCellType.String, "", "مشتري".Translate(), showCustomerInfo ? 26 : 32, true, "Customer.Name");
                if (showCustomerInfo)
                {
                    // This replaces the Smallest body font set earlier, so the body font is
                    // Smaller whenever customer details are shown.
                    rpt.SetBodyFont(FontSize.Smaller);
                    rpt.AddColumn(EReportCellType.String, "", "كد اقتصادي".Translate(), 16, false, "Customer.EconomicalCode");
                    rpt.AddColumn(EReportCellType.String, "", "كد ملي".Translate(), 16, false, "Customer.SSN");
                    rpt.AddColumn(EReportCellType.String, "", "تلفن".Translate(), 16, false, "Customer.Tel");
                    rpt.AddColumn(EReportCellType.String, "", "استان".Translate(), 11, false, "Customer.State");
                    rpt.AddColumn(EReportCellType.String, "", "شهر".Translate(), 11, false, "Customer.City");
                    rpt.AddColumn(EReportCellType.String, "", "نشاني".Translate(), 30, false, "Customer.FullAddress");
                }
            }

            rpt.AddColumn(EReportCellType.Decimal, "", "مقدار".Translate(), showCustomerInfo ? w - 8 : w - 4, false, "Qty",
                ContentAlignment.TopRight, groupByGood, true);
            rpt.AddColumn(EReportCellType.String, "", "واحد".Translate(), showCustomerInfo ? 12 : 14, false, "UnitName");
            
            if (showTaxAndToll)
            {
                if (!summary && !summaryMonthly && !summaryDaily)
                {
                    rpt.AddColumn(EReportCellType.Money, "", "بهاي واحد".Translate(),
                        showCustomerInfo ? w - 4 : w, false, "QtyUnitAmount");
                }
                // This amount and the total columns that follow bind to RowPureAmount, Amount and
                // AmountWithTax on CRptSale.
                rpt.AddColumn(EReportCellType.Money, "", "مبلغ كل".Translate(), w, false, "RowPureAmount",
                    ContentAlignment.TopRight, true, true);
                if (summary || summaryMonthly || summaryDaily)
                {
                    rpt.AddColumn(EReportCellType.Money, "", "ميانگين".Translate(), w, false, "GoodAvgAmount");
                }
                rpt.AddColumn(EReportCellType.Money, "", "تخفيف".Translate(),
                    showCustomerInfo ? w - 8 : w - 4, false, "RowDiscountAmount", ContentAlignment.TopRight, true, true);
                rpt.AddColumn(EReportCellType.Money, "", "جمع".Translate(), w, false, "Amount",
                    ContentAlignment.TopRight, true, true);
                if (CMarketMgr.HasGoldPattern)
                {
                    rpt.AddColumn(EReportCellType.Money, "", "اجرت".Translate(), showCustomerInfo ? w - 8 : w - 4, false, "MakingAmount",
                        ContentAlignment.TopRight, true, true);
                    rpt.AddColumn(EReportCellType.Money, "", "سود".Translate(), showCustomerInfo ? w - 8 : w - 4, false, "BenefitAmount",
                        ContentAlignment.TopRight, true, true);
                }
                // The tax column is added only for the Persian culture, while the total with tax
                // is always shown.
                if (AppConfig.Instance().CultureIsFa)
                {
                    rpt.AddColumn(EReportCellType.Money, "", "ماليات".Translate(), w - 2, false, "TaxAndTollAmount",
                        ContentAlignment.TopRight, true, true);
                }
                rpt.AddColumn(EReportCellType.Money, "", "جمع".Translate(), w, false, "AmountWithTax",
                    ContentAlignment.TopRight, true, true);

                // In detail mode grouped by good, the group footer shows the average price: summed
                // pure amount over summed quantity, rounded away from zero. For example 1000 over
                // 3 gives 333, and 2.5 becomes 3. The value sits at w*4+18 and its label one
                // column further at w*5+18.
                if (!summary && !summaryMonthly && !summaryDaily && groupByGood)
                {
                    rpt.AddValue("groupFooter1", EReportCellType.Money,
                        "System.Math.Round(System.Convert.ToDouble(Sum(dataBand, GetData(\"RowPureAmount\")))/System.Convert.ToDouble(Sum(dataBand, GetData(\"Qty\"))), MidpointRounding.AwayFromZero)",
                        w*4 + 18, 1, w, ETextAnchor.Right, ContentAlignment.MiddleRight);
                    rpt.AddText("groupFooter1", EReportCellType.String, "ميانگين:".Translate(), w*5 + 18, 1, 15,
                        ETextAnchor.Right, ContentAlignment.MiddleRight);
                }
            }
            else if (!groupByGood)
            {
                // Weight is shown only when there are no money columns and no grouping by good.
                rpt.AddColumn(EReportCellType.Int, "", "وزن (KG)".Translate(), 17, false, "TotalWeight", 
                    ContentAlignment.TopRight, groupByGood, true);
            }

            // Column field names are property paths on CRptSale, such as Customer.Name, resolved
            // against these rows.
            rpt.DataSource = list;
            return rpt;
        }

        public IList<CAbstractSaleDoc> RptPrintSaleDocsData(IList<int> xDocIds)
        {
            // Null or empty ids return null rather than an empty list.
            if (xDocIds == null || xDocIds.Count == 0) return null;
            // The ids form a numeric IN condition on the base sale type; results are ordered by
            // GenericDoc.DocNo and cast to CAbstractSaleDoc.
            return CPersistable.GetXList<CSaleDocBase>(Condition.MakeInNumeric("{0}", xDocIds) + " order by {0}.GenericDoc.DocNo").Cast<CAbstractSaleDoc>().ToList();
        }
    }
}
