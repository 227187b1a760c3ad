/*
 * Builds the layouts and row data for three accounting reports: a document-number check list, a
 * two-sided balance report, and a financial-statement report driven by expressions stored with
 * each statement item. Each Rpt builder takes optional ready-made data and, when none is passed,
 * calls its data method (GenNo2Errors, RptBalanceData or RptFinBillData), so a caller can compute
 * the rows once and reuse them. RptBalanceData fills the right side from groups 1 and 2 and the
 * left side from groups 3 to 5 through GetBalanceGroupLedgerList, adds one profit-and-loss row,
 * then pairs both sides into rows. RptFinBill reads the "Data", "FinBillItems" and "FinBill"
 * entries that RptFinBillData puts in its view model.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Linq.Expressions;

using System.Collections;

using System.Drawing;
using System.Drawing.Printing;

using Solvorio.Tree;
using Solvorio.Common;
using Solvorio.Resource;

using Solvorio.AccessControl;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// Portrait report over the error rows of one fiscal year; when xData is null the rows come
        /// from GenNo2Errors for xYear, and any passed list must expose IssueText, LineNumber and
        /// Dsc for the group and columns below.
        /// </summary>
        public CReport2 RptCtrlgenNo(CFYear xYear, IList xData = null)
        {
            if (xData == null)
            {
                xData = this.GenNo2Errors(xYear);
            }
            string strTitle = "سال مالي ".Translate() + xYear.Title;
            CReport2 xReport = new CReport2("RptBooks") {ReportTitle = "كنترل شماره اسناد".Translate()};
            xReport.SetHeaderFont(FontSize.Small);
            xReport.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            xReport.SetHeaderFont(FontSize.XLarge);
            xReport.SetBodyFont(FontSize.XLarge);
            xReport.AddText("pageHeader", EReportCellType.Label, strTitle, 0, 1, xReport.PageWidth, ETextAnchor.ExpandTextHorizontal, ContentAlignment.MiddleCenter);
            // Rows that share an IssueText value are gathered under one group header, and each row
            // shows only its LineNumber and Dsc.
            xReport.AddGroup("IssueText", "IssueText", true,true);
            xReport.Alignment = EAlignment.Stretch;
            xReport.AddColumn(EReportCellType.Database, "", "رديف".Translate(), 9.0, false, "LineNumber", ContentAlignment.TopRight, false, false, EAggType.None);
            xReport.AddColumn(EReportCellType.Label, "", "شرح".Translate(), 50, true, "Dsc", ContentAlignment.TopRight, false, false, EAggType.None);
            xReport.DataSource = xData;
            return xReport;
        }

        /// <summary>
        /// Returns a list of CBalanceRow for the balance report as of xDate. It throws when xDate
        /// is not a valid date, when no fiscal year covers it, or when any of the group accounts
        /// coded 1 to 8 or the profit-and-loss account is missing.
        /// </summary>
        public IList RptBalanceData(string xDate, int xDocStatus, PaperKind xPaperKind, bool xHasOld, string xDocKindCnd)
        {
            var caption = "ترازنامه".Translate();
            if (!xDate.ValidDate())
                throw new Exception("تاريخ {0}  معتبر نيست".Translate(xDate));
            var @year = CFYear.Get(xDate);
            if(year == null) 
                throw new Exception("سال مالي براي تاريخ {0} وجود ندارد".Translate(xDate));
            var @preYear = year?.GetPreFYear();
            // The comparison end date is empty when there is no previous fiscal year. It is the
            // previous year's end date when xDate is this year's end date, and otherwise xDate
            // shifted back one year with AddYear(-1).
            string strOldToDate = preYear == null ? "" : xDate == year.EndDate ?  preYear.EndDate : xDate.AddYear(-1);
            var grp1 = CTree<CAccount>.GetByCode(1);
            var grp2 = CTree<CAccount>.GetByCode(2);
            var grp3 = CTree<CAccount>.GetByCode(3);
            var grp4 = CTree<CAccount>.GetByCode(4);
            var grp5 = CTree<CAccount>.GetByCode(5);
            var grp6 = CTree<CAccount>.GetByCode(6);
            var grp7 = CTree<CAccount>.GetByCode(7);
            var grp8 = CTree<CAccount>.GetByCode(8);
            var BenefitLossAccount = Instance().BenefitLossAccount;
            if (grp1 == null || grp2 == null || grp3 == null || grp4 == null || grp5 == null || grp6 == null || grp7 == null || grp8 == null ||
                BenefitLossAccount == null)
                throw new Exception("در ساختار حساب سرگروه هاي كد 1 الي 8 و تعيين حساب سود زيان براي تهيه ترازنامه الزامي هستند".Translate());

            // Three buckets: rightList takes the children of groups 1 and 2, leftList the children
            // of groups 3 to 5, and leftList2 the children of groups 6 to 8, which are folded into
            // the profit-and-loss row rather than listed.
            var rightList = new List<CBalanceItem>();
            var leftList = new List<CBalanceItem>();
            var leftList2 = new List<CBalanceItem>();
            // GetBalanceGroupLedgerList appends to the list it is given and returns that same
            // list, so the order of these calls sets row order: all children of group 1 come
            // before those of group 2, and so on.
            rightList = GetBalanceGroupLedgerList(rightList, grp1, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            rightList = GetBalanceGroupLedgerList(rightList, grp2, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            leftList = GetBalanceGroupLedgerList(leftList, grp3, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            leftList = GetBalanceGroupLedgerList(leftList, grp4, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            leftList = GetBalanceGroupLedgerList(leftList, grp5, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            leftList2 = GetBalanceGroupLedgerList(leftList2, grp6, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            leftList2 = GetBalanceGroupLedgerList(leftList2, grp7, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            leftList2 = GetBalanceGroupLedgerList(leftList2, grp8, @year.StartDate, xDate, @preYear?.StartDate ?? "", strOldToDate,xDocStatus,xDocKindCnd);
            // Filter for the profit-and-loss account's own remain over the current period:
            // document kind, item date from the year start to xDate, and the journal-type
            // condition built with 64, all in the "{0}.GenericDoc" form that GetRemain is passed
            // here.
            var jtCond  = xDocKindCnd.Format("{0}.GenericDoc.DocKind").Merge(
                Condition.Make("{0}.ItemDate",@year.StartDate, xDate),
                GetJournalTypeCondition(64,year.StartDate,xDate,"{0}.GenericDoc",false));
            
            // The same filter for the comparison period; it stays empty when there is no previous
            // year, and the old amount below is then 0 instead of a query.
            var jtOldCnd = strOldToDate.Empty() ? "" : xDocKindCnd.Format("{0}.GenericDoc.DocKind").Merge(
                Condition.Make("{0}.ItemDate",preYear.StartDate, strOldToDate),
                GetJournalTypeCondition(64,preYear.StartDate,strOldToDate,"{0}.GenericDoc",false));;
            // One row whose amount is the profit-and-loss account's remain plus the remains of
            // every account under groups 6 to 8. For example, a remain of -500 and group rows of
            // -300 and 200 give -600.
            var item = new CBalanceItem {Title = BenefitLossAccount.Name, Amount = BenefitLossAccount.GetRemain(jtCond,xDocStatus),
                OldAmount = jtOldCnd.Empty() ? 0 : BenefitLossAccount.GetRemain(jtOldCnd,xDocStatus), Note=""};
            foreach (var sumBenefit in leftList2)
            {
                item.Amount += sumBenefit.Amount;
                item.OldAmount += sumBenefit.OldAmount;
            }
            leftList.Add(item);
            // Every left-side amount changes sign, including the profit-and-loss row added just
            // above, so the -600 of the example prints as 600.
            foreach (var balanceItem in leftList)
            {
                balanceItem.Amount = balanceItem.Amount*-1;
                balanceItem.OldAmount = balanceItem.OldAmount*-1;
            }

            // Rows pair the two sides by index, and the shorter side leaves its fields at their
            // defaults. With 5 right items and 7 left items, 7 rows are built, and the last two
            // fill only the L fields.
            var All = new List<CBalanceRow>();
            var maxRows = Math.Max(leftList.Count, rightList.Count);
            for (int rowNo = 0; rowNo < maxRows; rowNo++)
            {
                CBalanceRow row = new CBalanceRow();
                All.Add(row);
                if (rowNo < leftList.Count)
                {
                    var left = leftList[rowNo];
                    row.LAmount = left.Amount;
                    row.LNote = left.Note;
                    row.LOldAmount = left.OldAmount;
                    row.LTitle = left.Title;
                }
                if (rowNo < rightList.Count)
                {
                    var right = rightList[rowNo];
                    row.RAmount = right.Amount;
                    row.RNote = right.Note;
                    row.ROldAmount = right.OldAmount;
                    row.RTitle = right.Title;
                }
            }

            return All;
        }

        /// <summary>
        /// Appends one CBalanceItem per direct child of xGroupAccount, leaving out the
        /// profit-and-loss account, in order of trimmed code. Amounts are the Remain of each
        /// child's turnover for the given period, and 0 when the turnover list has no entry for
        /// that account.
        /// </summary>
        List<CBalanceItem> GetBalanceGroupLedgerList(List<CBalanceItem> xList, CAccount xGroupAccount, string xFromDate, string xToDate, string xOldFromDate, string xOldToDate, int xDocStatus, string xDocKindCnd)
        {
            if (Instance().BenefitLossAccount == null)
                throw new Exception("حساب سود و زيان سال جاري در تنظيمات مشخص نشده است".Translate());
            // Children are matched on Parent equal to the group ID, so only the first level below
            // the group becomes a row.
            var list = CAccount.GetList<CAccount>(
                Condition.Merge(
                    Condition.MakeNumeric("{0}.Parent",xGroupAccount.ID),
                Condition.MakeNumericNotEqual("{0}",Instance().BenefitLossAccount.ID)) +
                            " order by ltrim({0}.Code)");

            // Turnovers for the current period use the same exclusions as the account list, plus
            // the date range, document kind and journal type 64 filters with the g and d aliases
            // that GetAccTurns expects.
            var turns = Instance().GetAccTurns(EAccountType.Account, 
                Condition.Merge(Condition.MakeNumericNotEqual("g.AccountID", Instance().BenefitLossAccount.ID),
                    Condition.Make("g.ItemDate",xFromDate,xToDate), xDocKindCnd.Format("d.DocKind"),GetJournalTypeCondition(64,xFromDate,xToDate,"g.DocID",true)), xDocStatus);
            // oldTurns stays null when either comparison bound is empty, and the null-conditional
            // chain below then yields an OldAmount of 0 for every account.
            var oldTurns = xOldFromDate.Empty()|| xOldToDate.Empty() ? null : Instance().GetAccTurns(EAccountType.Account, 
                Condition.Merge(Condition.MakeNumericNotEqual("g.AccountID", Instance().BenefitLossAccount.ID),
                                Condition.Make("g.ItemDate",xOldFromDate,xOldToDate),xDocKindCnd.Format("d.DocKind"), GetJournalTypeCondition(64,xOldFromDate,xOldToDate,"g.DocID",true)),
                xDocStatus);
            // Each account scans the turnover lists with FirstOrDefault, so the work grows with
            // the number of accounts times the number of turnover rows.
            xList.AddRange(from a in list
                           select new CBalanceItem { Title = a.Name, 
                               Amount = turns?.FirstOrDefault(t => t.AccID == a.ID)?.Remain ?? 0 ,
                               OldAmount = oldTurns?.FirstOrDefault(t => t.AccID == a.ID)?.Remain ?? 0
                    });
            return xList;
        }
        /// <summary>
        /// Lays out the balance report with the right side (RTitle, optional ROldAmount, RAmount,
        /// RNote) followed by the left side in the same pattern. Rows come from RptBalanceData when
        /// xData is null.
        /// </summary>
        public CReport2 RptBalance(string xDate, int xDocStatus, PaperKind xPaperKind, bool xHasOld, string xDocKindCnd, IList xData = null)
        {
            if (xData == null)
            {
                xData = this.RptBalanceData(xDate, xDocStatus, xPaperKind, xHasOld,xDocKindCnd);
            }
            var title = "ترازنامه".Translate();
            int amountWidth = 32;
            int noteWidth = 16;
            var xReport = new CReport2("RptFinBills");
            xReport.PaperKind = xPaperKind;
            // Only A4 paper changes the defaults. With comparison columns the page turns
            // landscape; without them, fonts shrink and amount and note widths drop from 32 and 16
            // to 30 and 12. Other paper kinds keep 32 and 16.
            if (xReport.PaperKind == PaperKind.A4)
            {
                if (xHasOld)
                {
                    xReport.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Landscape;
                }
                else
                {
                    xReport.SetHeaderFont(FontSize.Small);
                    xReport.SetBodyFont(FontSize.Small);
                    amountWidth = 30;
                    noteWidth = 12;
                }
            }
            xReport.Alignment = EAlignment.Stretch;
            xReport.HasHorizontalLines = false;
            xReport.HasVerticalLines = false;
            xReport.ReportTitle = title;
            // Picks the caption of the current-amount columns: one wording when a previous-period
            // column stands beside them, another when it stands alone.
            var txtOldPeriod = xHasOld ? "دوره جاري".Translate() : "مبلغ".Translate();
            xReport.AddText("columnHeader", EReportCellType.Label, "در تاريخ ".Translate()+xDate, 0, 1, xReport.PageWidth, ETextAnchor.ExpandTextHorizontal, ContentAlignment.TopCenter);
            
            xReport.AddColumn(EReportCellType.Label, "", "دارايي ها".Translate(), 60, true, "RTitle", ContentAlignment.TopRight, false, false, EAggType.None);

            // The previous-period column is added before the current one on each side, so its
            // position depends on xHasOld.
            if (xHasOld) xReport.AddColumn(EReportCellType.Aggregate, "", "دوره قبل".Translate(), amountWidth, false, "ROldAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            xReport.AddColumn(EReportCellType.Aggregate, "", txtOldPeriod, amountWidth, false, "RAmount", ContentAlignment.TopRight, false, true, EAggType.None);

            xReport.AddColumn(EReportCellType.Label, "", "يادداشت".Translate(), noteWidth, false, "RNote", ContentAlignment.TopRight,
                false, false, EAggType.None);
            xReport.AddColumn(EReportCellType.Label, "", "بدهي ها و حقوق صاحبان سهام".Translate(), 60, true, "LTitle", ContentAlignment.TopRight, false, false, EAggType.None);
            if (xHasOld) xReport.AddColumn(EReportCellType.Aggregate, "", "دوره قبل".Translate(), amountWidth, false, "LOldAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            xReport.AddColumn(EReportCellType.Aggregate, "", txtOldPeriod, amountWidth, false, "LAmount", ContentAlignment.TopRight, false, true, EAggType.None);
            xReport.AddColumn(EReportCellType.Label, "", "يادداشت".Translate(), noteWidth, false, "LNote", ContentAlignment.TopRight,
                false, false, EAggType.None);
            xReport.DataSource = xData;
            return xReport;
        }
        /// <summary>
        /// Evaluates each item of the chosen statement for the current range and, when xHasOld is
        /// set, for the same range one year earlier. It throws when no statement is configured at
        /// all.
        /// </summary>
        public ViewModel RptFinBillData(string xFromDate, string xToDate, int xFinBillID, int xDocStatus, string xSubSbCnd, string xPlaceCnd, string xCenterCnd, string xProjectCnd, string xDocKindCnd, bool xHasOld)
        {
            if (CFinBill.GetList().Count == 0)
            {
                throw new Exception("تنظيمات صورتهاي مالي انجام نشده است".Translate());
            }
            var xFromOldDate = xFromDate;
            var xToOldDate = xToDate;
            // The comparison range assumes dates start with a four-digit year: the year prefix Y
            // becomes Y-1, and the rest of each date string is kept unchanged.
            int xYear = xFromDate.Substring(0, 4).Val() - 1;
            string oldFromDate = xYear.ToString().Trim() + xFromOldDate.Substring(4);
            string oldToDate = xYear.ToString().Trim() + xToOldDate.Substring(4);
            
            var xFinBill = xFinBillID.GetX<CFinBill>();
            // Report rows follow the order of the statement's items, one row per item.
            List<CFinBillItem> listFinBillItem =  xFinBill.Items.Cast<CFinBillItem>().ToList();
            IList xData = new ArrayList();
            
            foreach (var finBillItem in listFinBillItem)
            {
                var numbers = new CFinBillReportItem()
                {
                    Title = finBillItem.Title,
                    Note = finBillItem.NoteNo
                };
                // Items with an expression get computed amounts. Items without one keep only their
                // title and note, and all their amounts are set to null rather than 0.
                if (!finBillItem.Expression.Empty())
                {
                    numbers.Amount1 = 0;
                    numbers.Amount2 = 0;
                    numbers.Amount3 = 0;
                    numbers.OldAmount = 0;
                    // Parse, Infix2Postfix and EvaluatePostfix must run in this order before
                    // Result is read. ExtraCondition merges the sub-ledger, place, center, project
                    // and document-kind filters into the evaluation.
                    Function function = new Function(finBillItem.FinBill, false)
                    {
                        StartDate = xFromDate,
                        EndDate = xToDate,
                        DocStatus = xDocStatus, 
                        ExtraCondition = Condition.Merge( xSubSbCnd, xPlaceCnd, xCenterCnd, xProjectCnd, xDocKindCnd)
                    };
                    function.Parse(finBillItem.Expression);
                    function.Infix2Postfix();
                    function.EvaluatePostfix();
                    finBillItem.TempResult = function.Result;

                    // The result goes into exactly one amount column chosen by ColumnNo, as
                    // Coefficient times the absolute result, so the sign comes only from the
                    // coefficient. A result of -250 gives 250 with coefficient 1 and -250 with
                    // coefficient -1. Any other ColumnNo leaves all three at 0.
                    switch (finBillItem.ColumnNo)
                    {
                        case EColumnNo.First:
                            numbers.Amount1 = finBillItem.Coefficient * Math.Abs(finBillItem.TempResult);
                            break;
                        case EColumnNo.Second:
                            numbers.Amount2 = finBillItem.Coefficient * Math.Abs(finBillItem.TempResult);
                            break;
                        case EColumnNo.Third:
                            numbers.Amount3 = finBillItem.Coefficient * Math.Abs(finBillItem.TempResult);
                            break;
                    }
                    // The comparison value always lands in the single OldAmount field, whatever
                    // the item's ColumnNo, and uses the same coefficient and absolute-value rule.
                    if (xHasOld)
                    {
                        function = new Function(finBillItem.FinBill, true)
                        {
                            StartDate = oldFromDate,
                            EndDate = oldToDate,
                            DocStatus = xDocStatus,
                            ExtraCondition = Condition.Merge(xSubSbCnd,xPlaceCnd,xCenterCnd,xProjectCnd,xDocKindCnd)
                        };
                        function.Parse(finBillItem.Expression);
                        function.Infix2Postfix();
                        function.EvaluatePostfix();
                        finBillItem.TempOldResult = function.Result;
                        numbers.OldAmount = finBillItem.Coefficient * Math.Abs(function.Result);
                    }
                }
                else
                {
                    numbers.Amount1 = null;
                    numbers.Amount2 = null;
                    numbers.Amount3 = null;
                    numbers.OldAmount = null;
                }
                // LineStyle and ColumnNo are stored as ints because the report conditions compare
                // Item.BottomLines and Item.ColumnNo against int literals.
                numbers.BottomLines = (int) finBillItem.LineStyle;
                numbers.ColumnNo = (int) finBillItem.ColumnNo;
                xData.Add(numbers);
            }

            // The items list is returned along with the rows, carrying the TempResult and
            // TempOldResult values just set on each item.
            return new ViewModel {
                { "Data", xData },
                { "FinBillItems", listFinBillItem},
                { "FinBill", xFinBill}
            };
        }

        /// <summary>
        /// Lays out the statement report. When xData is null it computes the rows from the filter
        /// arguments; otherwise those arguments only feed the titles, and the passed view model
        /// supplies the rows, the items and the statement.
        /// </summary>
        public CReport2 RptFinBill(string xTitle, string xFromDate, string xToDate, int xFinBillID, int xDocStatus, string xSubSbCnd, string xSubSbCndTitle, string xPlaceCnd, string xPlaceCndTitle, string xCenterCnd, string xCenterCndTitle, string xProjectCnd, string xProjectCndTitle, string xDocKindCnd, bool xHasOld, ViewModel xData=null)
        {
            CFinBill xFinBill = null;
            IList xReportData = null;
            if (xData == null)
            {
                xData = RptFinBillData(xFromDate, xToDate, xFinBillID, xDocStatus, xSubSbCnd, xPlaceCnd, xCenterCnd,
                    xProjectCnd, xDocKindCnd, xHasOld);
            }
            // These "as" casts give null when the view model lacks a key or holds another type. A
            // null xFinBill or listFinBillItem then fails further down, at the header text or the
            // Third-column check.
            var listFinBillItem = xData["FinBillItems"] as IList<CFinBillItem>;
            xFinBill = xData["FinBill"] as CFinBill;
            xReportData = xData["Data"] as IList;
            
            

            string xAuxiliaryTitle = "";
            // The status text appears only for a positive xDocStatus. The filter titles are
            // appended as they are, with nothing inserted between them.
            if (xDocStatus > 0)
            {
                xAuxiliaryTitle = " وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            }
            xAuxiliaryTitle += xSubSbCndTitle;
            xAuxiliaryTitle += xPlaceCndTitle;
            xAuxiliaryTitle += xCenterCndTitle;
            xAuxiliaryTitle += xProjectCndTitle;
                
            var xReport = new CReport2("RptFinBills");
            xReport.Alignment = EAlignment.Stretch;
            xReport.HasHorizontalLines = false;
            xReport.HasVerticalLines = false;
            xReport.HasAlternateRowBackColor = false;
            xReport.HasDetailBorder = false;
            xReport.ReportTitle = xTitle;
            // The conditions below read Item.BottomLines and Item.ColumnNo, which are registered
            // here as int report values.
            xReport.RegisterReportValueItem("BottomLines", typeof (int));
            xReport.RegisterReportValueItem("ColumnNo", typeof(int));

            // A double bottom border in the value font, used by the conditions for BottomLines 2;
            // BottomLines 1 uses the condition's plain bottom border instead.
            var style2 = new Stimulsoft.Report.StiStyle("style2");
            style2.Border = new Stimulsoft.Base.Drawing.StiBorder(
                Stimulsoft.Base.Drawing.StiBorderSides.Bottom, Color.Black, 1, Stimulsoft.Base.Drawing.StiPenStyle.Double);
            style2.Font = xReport.ValueFont;

            xReport.Report.Styles.Add(style2);

            // The bottom-line conditions of each amount column, handed to the column when it is added.
            var xBottomLines = new[] { new Stimulsoft.Report.Components.StiConditionsCollection(), new Stimulsoft.Report.Components.StiConditionsCollection(), new Stimulsoft.Report.Components.StiConditionsCollection() };
            // Each column's conditions test its own column number, so a line is drawn only under
            // the amount the row owns. A row with ColumnNo 2 and BottomLines 2 gets a double line
            // under Amount2 and nothing under Amount1 or Amount3.
            xBottomLines[0].Add(new Stimulsoft.Report.Components.StiCondition("{(int)Item.ColumnNo == 1 && (int)Item.BottomLines == 1}", 
                Color.Black, Color.White, xReport.ValueFont, true, false, null, null,
                Stimulsoft.Report.Components.StiConditionBorderSides.Bottom));
            xBottomLines[0].Add(new Stimulsoft.Report.Components.StiCondition("{(int)Item.ColumnNo == 1 && (int)Item.BottomLines == 2}",
                Color.Black, Color.White, xReport.ValueFont, true, false, null, style2.Name,
                Stimulsoft.Report.Components.StiConditionBorderSides.Bottom));
            xBottomLines[1].Add(new Stimulsoft.Report.Components.StiCondition("{(int)Item.ColumnNo == 2 && (int)Item.BottomLines == 1}",
                Color.Black, Color.White, xReport.ValueFont, true, false, null, null,
                Stimulsoft.Report.Components.StiConditionBorderSides.Bottom));
            xBottomLines[1].Add(new Stimulsoft.Report.Components.StiCondition("{(int)Item.ColumnNo == 2 && (int)Item.BottomLines == 2}",
                Color.Black, Color.White, xReport.ValueFont, true, false, null, style2.Name,
                Stimulsoft.Report.Components.StiConditionBorderSides.Bottom));
            xBottomLines[2].Add(new Stimulsoft.Report.Components.StiCondition("{(int)Item.ColumnNo == 3 && (int)Item.BottomLines == 1}",
                Color.Black, Color.White, xReport.ValueFont, true, false, null, null,
                Stimulsoft.Report.Components.StiConditionBorderSides.Bottom));
            xBottomLines[2].Add(new Stimulsoft.Report.Components.StiCondition("{(int)Item.ColumnNo == 3 && (int)Item.BottomLines == 2}",
                Color.Black, Color.White, xReport.ValueFont, true, false, null, style2.Name,
                Stimulsoft.Report.Components.StiConditionBorderSides.Bottom));
            // Three centered header lines in rows 1 to 3: the statement title, the period, and the
            // status and filter text.
            xReport.AddText("columnHeader", EReportCellType.Label, xFinBill.Title, 0, 1, xReport.PageWidth, ETextAnchor.ExpandTextHorizontal, ContentAlignment.TopCenter);
            xReport.AddText("columnHeader", EReportCellType.Label, "براي دوره مالي از ".Translate() + xFromDate + " تا ".Translate() + xToDate, 0, 2, xReport.PageWidth, ETextAnchor.ExpandTextHorizontal, ContentAlignment.TopCenter).Font = xReport.ValueFont;
            xReport.AddText("columnHeader", EReportCellType.Label, xAuxiliaryTitle, 0, 3, xReport.PageWidth, ETextAnchor.ExpandTextHorizontal, ContentAlignment.TopCenter).Font = xReport.ValueFont;
            xReport.AddColumn(EReportCellType.Label, "", "عنوان".Translate(), 70, true, "Title", ContentAlignment.TopRight, false, false, EAggType.None);
            xReport.AddColumn(EReportCellType.Label, "", "يادداشت".Translate(), 22, false, "Note", ContentAlignment.TopRight, false, false, EAggType.None);

            xReport.AddColumn(EReportCellType.Automatic, "", "دوره جاري".Translate(), 32, false, "Amount1", ContentAlignment.TopRight, false, false, EAggType.None);
            // Conditions go onto Columns.Last() right after each AddColumn, so adding another
            // column between these two steps would attach the lines to the wrong column.
            xReport.Columns.Last().Conditions = xBottomLines[0];
            xReport.AddColumn(EReportCellType.Automatic, "", "دوره جاري".Translate(), 32, false, "Amount2", ContentAlignment.TopRight, false, false, EAggType.None);
            xReport.Columns.Last().Conditions = xBottomLines[1];
            // The third amount column appears only when at least one item targets it. Its rows
            // still hold 0 or null in Amount3 either way.
            if (listFinBillItem.Any(item => item.ColumnNo == EColumnNo.Third))
            {
                xReport.AddColumn(EReportCellType.Automatic, "", "دوره جاري".Translate(), 32, false, "Amount3", ContentAlignment.TopRight, false, false, EAggType.None);
                xReport.Columns.Last().Conditions = xBottomLines[2];
            }
            if (xHasOld)
            {
                // The previous-period column gets no bottom-line conditions, so no underline is
                // drawn under OldAmount.
                xReport.AddColumn(EReportCellType.Automatic, "", "دوره قبل".Translate(), 32, false, "OldAmount", ContentAlignment.TopRight, false, false, EAggType.None);
            }
            xReport.DataSource = xReportData;
            return xReport;
        }
    }
}
