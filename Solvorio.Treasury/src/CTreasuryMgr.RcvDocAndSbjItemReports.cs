/*
 * Builds two right-aligned treasury reports from persisted receipt and payment data. RptRcvDoc
 * merges its filter arguments into one query condition, loads the receive-side method documents,
 * and lays them out as a per-payer or per-method summary, or as a detailed listing with optional
 * grouping. RptRcvPaySbjItem filters the subject line items of receipts or payments, including an
 * existence test on their method documents. It then runs a projection whose shape depends on
 * grouped, brief or detailed mode and reads the returned object arrays by column position. Both
 * methods return null when the query yields no rows. Multi-currency columns appear only when the
 * kernel setting is on and some loaded row uses a non-base currency.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Resource;

using Solvorio.Kernel;
using Solvorio.Messenger;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        /// <summary>
        /// Returns null when no document matches. xBriefSubSb and xBriefMethod switch to a
        /// two-column summary, and brief-by-payer wins when both are set. Otherwise the documents
        /// are listed, optionally grouped by payer and/or method.
        /// </summary>
        public CReport2 RptRcvDoc(
                                 string xFromChqDocNo, string xToChqDocNo,
                                 string xFromDate, string xToDate,
                                 double xFromAmount, double xToAmount,
                                 int xDocStatus,
                                 bool xGroupMethod, bool xGroupSubsb, bool xBriefSubSb, bool xBriefMethod,
                                 string xMethodCnd, string xConditionText, string xTitle,
                                 string xSusbCnd, string xMethodComments, string xPlaceCnd, string xDocNoRangeCondition,
                                 string xCurrencyCnd, int xUserID)
        {
            // The kernel setting is read once and is narrowed after loading, so currency columns
            // appear only when they would show something.
            var isMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;

            // The caller's method condition is always combined with a bit-mask test on the
            // method's Side, so only receive-side methods can match.
            xMethodCnd = Condition.Merge(xMethodCnd,
                          Condition.MakeBitMask<ERcvPayMethodSide>("doc.Method.Side", ERcvPayMethodSide.Receive),
                          true);

            // The fragments use the aliases doc (method document), pay (its generic document) and
            // sb (the payer). These must stay in step with the joins added in each branch below.
            var str = Condition.Merge(
                                            Condition.Make("doc.DocNo", xFromChqDocNo, xToChqDocNo),
                                            Condition.MakeNumeric("doc.Amount", xFromAmount, xToAmount),
                                            xMethodCnd,
                                            xPlaceCnd,
                                            Condition.MakeLike("doc.Comments", xMethodComments),
                                            xSusbCnd,
                                            Condition.Make("pay.DocDate", xFromDate, xToDate),
                                            Condition.MakeBitMask<EDocStatus>("pay.DocStatus", xDocStatus),
                                            xDocNoRangeCondition,
                                            xCurrencyCnd,
                                            Condition.MakeNumeric("pay.Creator", xUserID));
            // The branches differ only in their ORDER BY. Grouping by payer sorts by payer name
            // and ID first, so each payer's rows are contiguous for the report group; the other
            // cases sort by method first. With an empty condition there is no Where and no
            // ordering at all.
            if (xGroupSubsb)
            {
                if (str != "")
                {
                    str = " Where " + str + "   order by  sb.Name, sb.ID,pay.DocDate, pay.DocNo ,doc.DocNo";

                }

                str = "select doc From CRcvPayDoc doc left join doc.GenericDoc pay left join pay.SubSb sb " + str;

            }
            else if (xGroupMethod)
            {
                if (str != "")
                {
                    str = " Where " + str + "   order by  doc.Method.Dsc,doc.Method.ID " +
                    ",sb.Name, sb.ID,pay.DocDate, pay.DocNo ,doc.DocNo";
                }
                str = " select doc From CRcvPayDoc doc left join doc.GenericDoc pay left join pay.SubSb sb " + str;

            }
            else
            {

                if (str != "")
                {
                    str = " Where " + str + "   order by  doc.Method.Dsc,doc.Method.ID " +
                     ",sb.Name, sb.ID,pay.DocDate, pay.DocNo ,doc.DocNo";

                }
                // This join text has no trailing space. It still works because any non-empty
                // condition starts with " Where".
                str = "select doc From CRcvPayDoc doc left join doc.GenericDoc pay left join pay.SubSb sb" + str;


            }
            // The session is open only for the fetch and is closed before any report layout.
            var session = new DBSession(true, true);

            var list = session.GetList<CRcvPayDoc>(str);
            session.Close();
            if (list.Count == 0) return null;

            // Example: the setting is on but every loaded document is in base currency, so a
            // single amount column is used.
            isMultiCurrency = isMultiCurrency && list.Any(x => x.IsNonBaseCurrency());
            var report = new CReport2() { ReportTitle = xTitle, Alignment = EAlignment.Right };

            report.SetHeaderFont();
            report.SetBodyFont();

            // Each newline-separated line of the condition text becomes its own centred
            // page-header row spanning the page width, starting at row 1.
            int lineCounter = 1;
            foreach (string text in xConditionText.Split(new[] { '\n' }))
                report.AddText("PageHeader", EReportCellType.text, text, 0, lineCounter++, report.PageWidth, ETextAnchor.MiddleCenter);

            IList groupList = new ArrayList();
            // In brief mode the grouped anonymous rows replace the documents as the data source.
            // SumAmount and Name are the field names bound by the two columns below. Example:
            // documents of 100 and 200 for one payer give a single row with SumAmount 300.
            if (xBriefMethod || xBriefSubSb)
            {
                if (xBriefSubSb)
                {
                    // Documents without a payer fall into one null-keyed group; the
                    // null-conditional access turns that group's name into "--".
                    foreach (var subGroup in list.GroupBy(c => c.SubSb))
                        groupList.Add(
                            new { 
                                SumAmount = isMultiCurrency ?  subGroup.Sum(c => c.AmountAsBaseCurrency) :  subGroup.Sum(c => c.Amount),
                                Name = !CalrenorOther.Empty(subGroup.Key?.Name) ? subGroup.Key.Name : "--" }
                            );
                }
                else if (xBriefMethod)
                {
                    foreach (var subGroup in list.GroupBy(c => c.Method))
                        groupList.Add(
                            new { 
                                SumAmount = isMultiCurrency ? subGroup.Sum(c => c.AmountAsBaseCurrency) : subGroup.Sum(c => c.Amount), 
                                Name = !CalrenorOther.Empty(subGroup.Key?.Dsc) ? subGroup.Key.Dsc : "--" }
                            );
                }

                report.DataSource = groupList;


                report.AddColumn(EReportCellType.text, "", ("پرداخت كننده ").Translate(), 100,  false, "Name", ContentAlignment.TopRight, false);
                report.AddColumn(EReportCellType.number,"", "مبلغ".Translate(), 30,  false, "SumAmount", ContentAlignment.TopRight, true, true);
            }
            else
            {
                // Detailed mode binds the documents themselves, so the column field names below
                // are properties of CRcvPayDoc.
                report.DataSource = list;

                // Each group uses an ID field as its key and a name field as its caption. When
                // both flags are set, the payer group is added before the method group.
                if (xGroupSubsb)
                    report.AddGroup("RcvPaySubSbID", "RcvPaySubSbNameRpt", true, true);

                if (xGroupMethod)
                    report.AddGroup("MethodID", "MethodName", true, true);

                report.AddColumn(EReportCellType.text, "", (" شماره رويداد ").Translate(), 20,  false, "RcvPayNo", ContentAlignment.TopRight, false);
                report.AddColumn(EReportCellType.text, "", (" شماره مدرك ").Translate(), 20, false, "DocNo", ContentAlignment.TopRight, false);
                report.AddColumn(EReportCellType.text, "", "تاريخ".Translate(), 20,  false, "RcvPayDate", ContentAlignment.TopRight, false);
                // When rows are grouped by payer, the group caption already names the payer, so
                // the column is omitted. Its width shrinks from 70 to 50 to make room for the
                // currency columns.
                if (!xGroupSubsb)
                {
                    report.AddColumn(EReportCellType.text, "", ("پرداخت كننده ").Translate(), (isMultiCurrency ? 50 : 70), false, "RcvPaySubSbNameRpt", ContentAlignment.TopRight, false);
                }
                // The three columns share the "مبلغ" band header: currency symbol, original amount
                // and base-currency equivalent.
                if (isMultiCurrency)
                {
                    report.AddColumn(EReportCellType.text, "مبلغ", ("ارز").Translate(), 20, false, "CurrentCurrencySymbol", ContentAlignment.TopRight, false);
                    report.AddColumn(EReportCellType.number, "مبلغ", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.TopRight, true, true);
                    report.AddColumn(EReportCellType.number, "مبلغ", ("معادل").Translate(), 30, false, "AmountAsBaseCurrency", ContentAlignment.TopRight, true, true);
                }
                else
                    report.AddColumn(EReportCellType.number, "", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.TopRight, true, true);

                if (xGroupSubsb)
                    report.AddColumn(EReportCellType.text, "", ("شرح ").Translate(), 100, false, "Comments", ContentAlignment.TopRight, false);
                else
                    report.AddColumn(EReportCellType.text, "", ("شرح ").Translate(), 117, false, "Comments", ContentAlignment.TopRight, false);
            }

            // Only the detailed layout requests landscape. Orientation is then set from the column
            // sizes in every mode.
            if (!xBriefSubSb && !xBriefMethod)
                report.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
            report.SetPageOrientationByColumnsSize();
            return report;
        }

        /// <summary>
        /// xRcvPayType selects the pay or receive item and subject classes. xIsGroup rolls items up
        /// to top-level subjects, xIsBrief rolls them up per subject, and otherwise items are
        /// listed grouped by subject. xIsGroup takes precedence over xIsBrief.
        /// </summary>
        public CReport2 RptRcvPaySbjItem(ERcvPayType xRcvPayType, string xTitle, string xFromDate, string xToDate, int xDocStatusValue
                                    , string xRcvPayComments, bool xIsTahator, bool xIsSbj, bool xIsGroup, bool xIsBrief, string xConditionText,
                                    string xMethodComments, string xSbjComments,

                                    string xMethodCnd, string xMethodSusbCnd, string xMethodPlaceCnd,
                                    double xMethodAmountFrom, double xMethodAmountTo,
                                    string xMethodDocNoFrom, string xMethodDocNoTo, string xDocNoRangeCondition,
                                    string xRcvPaySubSbCondition,
                                    double xFromSbjAmount, double xToSbjAmount, string xCurrencyCnd, string xSbjSbjCnd, string xSbjSubSbCnd,
                                    string xSbjCenterCnd, string xSbjPlaceCnd, string xSbjProjectCnd)
        {
            var isMultiCurrency = CKernelMgr.Instance().UseMultiCurrency;
            // The Exists fragment applies the method filters to CRcvPayDoc rows through the {0}
            // placeholder. Those rows are linked by GenericDoc.ID to sbj.RcvPay.ID, so an item
            // passes only through its own receipt or payment's method documents.
            var str =
                Condition.Merge(Condition.Make("sbj.RcvPay.GenericDoc.DocDate", xFromDate, xToDate),
                                xDocNoRangeCondition,
                                Condition.MakeBitMask<int>("sbj.RcvPay.GenericDoc.DocStatus", xDocStatusValue),
                                xRcvPaySubSbCondition,
                                Condition.MakeLike("sbj.RcvPay.GenericDoc.Comments", xRcvPayComments),
                                xSbjSbjCnd,
                                xSbjSubSbCnd,
                                xSbjCenterCnd,
                                xSbjPlaceCnd,
                                xSbjProjectCnd,
                                Condition.MakeLike("sbj.Comments", xSbjComments),
                                Condition.MakeNumeric("sbj.Amount", xFromSbjAmount, xToSbjAmount),
                                xCurrencyCnd,

                                Condition.Exists<CRcvPayDoc>("{0}.GenericDoc.ID",
                                    Condition.Merge(
                                    xMethodCnd,
                                    xMethodSusbCnd,
                                    xMethodPlaceCnd,
                                    Condition.MakeNumeric("{0}.Amount", xMethodAmountFrom, xMethodAmountTo),
                                    Condition.Make("{0}.DocNo", xMethodDocNoFrom, xMethodDocNoTo),
                                    Condition.MakeLike("{0}.Comments", xMethodComments?.Trim())), "sbj.RcvPay.ID"));

            // With both flags set, or neither, the parent class is not restricted. xIsSbj keeps
            // parents of the selected type and xIsTahator keeps the opposite type. Example: Pay
            // with only xIsTahator set adds class=CRcv.
            if (!(xIsSbj && xIsTahator))
            {
                if ((xIsSbj && xRcvPayType == ERcvPayType.Receive) || (xIsTahator && xRcvPayType == ERcvPayType.Pay))
                    str = Condition.Merge(str, " sbj.RcvPay.class=CRcv ");

                if ((xIsSbj && xRcvPayType == ERcvPayType.Pay) || (xIsTahator && xRcvPayType == ERcvPayType.Receive))
                    str = Condition.Merge(str, " sbj.RcvPay.class=CPay ");
            }
            var fromStr = (xRcvPayType == ERcvPayType.Pay ? "CPaySbjItem" : "CRcvSbjItem") + " sbj";
            if (xIsGroup)
            {
                // Group mode cross-joins every subject as prntSbj. The condition keeps only root
                // subjects whose Path is a prefix of the item subject's Path, so each item is
                // counted under its root.
                fromStr = fromStr + " , " + (xRcvPayType == ERcvPayType.Pay ? "CPaySbj" : "CRcvSbj") + " prntSbj";
                str = Condition.Merge(str, "prntSbj.Parent is null and sbj.Sbj.Path like prntSbj.Path+'%'");
            }


            // Group and brief selects both begin with sum, count and name, which the brief branch
            // below relies on. The detailed select returns twelve columns whose positions are read
            // by index further down. COALESCE prefers the item's own SubSb over its parent
            // document's and falls back to '-'.
            var queryParam = new QueryParam()
            {
                Select = xIsGroup
                    ? "sum(sbj.Amount), Count(sbj.ID) , prntSbj.Name, prntSbj.ID"
                    : xIsBrief
                        ? "sum(sbj.Amount), Count(sbj.ID), sbj.Sbj.Name"
                        : @"sbj.Amount, sbj.BaseCurrencyAmount, sbj.CurrentCurrency, sbj.Comments, sbj.RcvPay.GenericDoc.DocNo, sbj.RcvPay.GenericDoc.DocDate,
                      COALESCE(psis.Code, rps.Code,'-')+'',
                      COALESCE(psis.Name, rps.Name,'-')+'',
                      psipl.Code,
                      psipl.Name,
                      sbj.Sbj.Name,sbj.Sbj.ID",
                From = fromStr,
                Join = "join sbj.RcvPay rp left join rp.SubSb rps left join sbj.SubSb psis left join sbj.Place psipl",
                Condition = str + (xIsGroup ? " Group By prntSbj.ID , prntSbj.Name order by prntSbj.Name"
                                            : xIsBrief ? " Group By sbj.Sbj.ID, sbj.Sbj.Name order by sbj.Sbj.Name "
                                                       : " order by sbj.Sbj.Name ,sbj.RcvPay.GenericDoc.DocDate ")
            };
            // Rows come back as object arrays, one element per select expression.
            var list = xRcvPayType == ERcvPayType.Pay
                ? CPersistable.GetList<object[], CPaySbjItem>(queryParam)
                : CPersistable.GetList<object[], CRcvSbjItem>(queryParam);

            if (list != null && list.Count == 0)
                return null;

            var report = new CReport2("RcvPayRpts") { Alignment = EAlignment.Right, ReportTitle = xTitle };


            // Pre-incrementing from 0 puts the first condition line at row 1, matching RptRcvDoc.
            var lineCounter = 0;
            foreach (var text in xConditionText.Split(new[] { '\n' }))
                report.AddText("columnHeader", EReportCellType.text, text, 0, ++lineCounter, report.PageWidth, ETextAnchor.MiddleCenter);

            // Brief mode reads only columns 0 to 2 (sum, count, name). Grouped results begin
            // with the same three columns, so they use this branch as well.
            if (xIsBrief || xIsGroup)
            {
                // Convert is used because the sum and count come back as boxed values whose
                // numeric type is set by the query.
                IList dataSource2 = new ArrayList();
                foreach (var x in list)
                    dataSource2.Add(new { Amount = Convert.ToDouble(x.GetValue(0)), Count = Convert.ToInt32(x.GetValue(1)), Sbj = Convert.ToString(x.GetValue(2)) });

                report.SetHeaderFont();
                report.SetBodyFont();
                // This column shows the data band's running line number rather than a field from
                // the data source.
                report.AddColumn(EReportCellType.integer, "", @"رديف".Translate(), 10, false, "dataBand.LineNumber", ContentAlignment.TopRight, false);
                report.AddColumn(EReportCellType.text, "", ("موضوع").Translate(), 40, true, "Sbj", ContentAlignment.TopRight, false);
                report.AddColumn(EReportCellType.integer, "", ("تعداد").Translate(), 20, false, "Count", ContentAlignment.TopRight, false, true);
                report.AddColumn(EReportCellType.number,"", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.TopRight, false, true);
                report.DataSource = dataSource2;
            }
            else
            {

                // The flag is OR-accumulated across rows, so a single non-base-currency item
                // enables the currency columns.
                var hasNonBaseCurrency = false;
                IList dataSource = new ArrayList();
                foreach (var x in list)
                {
                    // The indexes follow the detailed Select order: 0 amount, 1 base amount, 2
                    // currency, 3 comments, 4 and 5 document number and date, 6 to 9 SubSb and
                    // place, 10 and 11 subject name and ID. Reordering the Select means changing
                    // these indexes.
                    var xCurrency = (ECurrency)x.GetValue(2);
                    hasNonBaseCurrency |= !xCurrency.IsBaseCurrency();
                    dataSource.Add(new
                    {
                        Amount = Convert.ToDouble(x.GetValue(0)),
                        AmountAsBaseCurrency = Convert.ToDouble(x.GetValue(1)),
                        CurrentCurrencySymbol = xCurrency.GetSymbolCurrency(),
                        Comments = Convert.ToString(x.GetValue(3)),
                        DocNo = Convert.ToInt32(x.GetValue(4)),
                        DocDate = Convert.ToString(x.GetValue(5)),
                        SubSbCode = Convert.ToString(x.GetValue(6)),
                        SubSbName = Convert.ToString(x.GetValue(7)),
                        PlaceCode = Convert.ToString(x.GetValue(8)),
                        PlaceName = Convert.ToString(x.GetValue(9)),
                        SbjName = Convert.ToString(x.GetValue(10)),
                        SbjId = Convert.ToInt32(x.GetValue(11))
                    });
                }
                isMultiCurrency = isMultiCurrency && hasNonBaseCurrency;

                report.SetHeaderFont();
                report.SetBodyFont();

                // Rows are grouped by subject ID with the name as caption. The query orders by
                // subject name, which keeps each subject's rows together.
                report.AddGroup("SbjId", "SbjName", true, true);
                report.PagingGroupIndex = 0;
                report.AddColumn(EReportCellType.integer, "", @"شماره".Translate(), 12, false, "DocNo", ContentAlignment.TopRight, false);
                report.AddColumn(EReportCellType.text, "", @"تاريخ".Translate(), 18, false, "DocDate", ContentAlignment.TopRight, false);
                if (isMultiCurrency)
                {
                    report.AddColumn(EReportCellType.text, "مبلغ", ("ارز").Translate(), 10, false, "CurrentCurrencySymbol", ContentAlignment.TopRight, false);
                    report.AddColumn(EReportCellType.number, "مبلغ", ("مبلغ").Translate(), 30, false, "Amount", ContentAlignment.TopRight, true, true);
                    report.AddColumn(EReportCellType.number, "مبلغ", "معادل".Translate(), 30, false, "AmountAsBaseCurrency", ContentAlignment.TopRight, true, true);
                }
                else
                    report.AddColumn(EReportCellType.number, "", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.TopRight, true, true);

                report.AddColumn(EReportCellType.text, "تفصيلي", "کد".Translate(), 15, true, "SubSbCode", ContentAlignment.TopRight, false);
                // The added 20 here and in the comments width balance the 40 taken by the currency
                // columns. The total is 160 either way: 30+55+75 versus 10+30+30+35+55.
                report.AddColumn(EReportCellType.text, "تفصيلي", "عنوان".Translate(), 35 + (isMultiCurrency ? 0 : 20), true, "SubSbName", ContentAlignment.TopRight, false);
                // Place columns are added only when the kernel's place feature is enabled.
                if (CKernelMgr.Instance().UsePlace)
                {
                    report.AddColumn(EReportCellType.text, "محل".Translate(), "کد".Translate(), 10, true, "PlaceCode", ContentAlignment.TopRight, false);
                    report.AddColumn(EReportCellType.text, "محل", "عنوان".Translate(), 20, true, "PlaceName", ContentAlignment.TopRight, false);
                }
                report.AddColumn(EReportCellType.text, "", "شرح".Translate(), 55 + (isMultiCurrency ? 0 : 20), true, "Comments", ContentAlignment.TopRight, false);
                report.DataSource = dataSource;

                // Orientation is fitted to the column sizes only in detailed mode; the brief and
                // grouped layouts keep their default.
                report.SetPageOrientationByColumnsSize();
            }
            return report;
        }
    }
}
