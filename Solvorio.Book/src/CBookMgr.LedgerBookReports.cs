/*
 * Builds the data and the report layouts for three accounting reports: a ledger book, a brief
 * general-ledger turnover list and a summarized daily journal. Each report has a pair of methods.
 * The data method filters general-ledger items or account turnovers by date range, document-number
 * range, document status and further conditions, then queries them through a DBSession. The report
 * method fills in the data only when the caller passes none, and then builds a CReport2 with
 * header texts, grouping and columns. When a positive line-per-page count is given, the ledger and
 * daily report methods insert summary rows into the data list itself, so a caller-supplied list is
 * changed in place.
 */
namespace Solvorio.Book
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;

    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Kernel;
    using Solvorio.Resource;
    /// <summary>
    /// Summary description for CBookMgr.
    /// </summary>
    public partial class CBookMgr
    {
        public IList<CAccountBookItem>
        GetRptLedgerBookData(string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, int xDocStatus, string xPlaceCondition = null, string xPlaceConditionTitle = null, string xAccCnd = null, bool xIsAggregate = false, bool xShowOldRemain = true, string xDocKindCnd = "")
        {
            
            // Filters shared by the opening-balance query and the period query: the item user
            // condition, the status bitmask, the place condition, the document-kind format
            // condition and the access manager's document-kind restriction.
            string sharedCnd = Condition.Merge(CGenLdItem.GetUserCondition("genLdItem"), Condition.MakeBitMask<EDocStatus>("genLdItem.GenericDoc.DocStatus", xDocStatus), xPlaceCondition , CalrenorOther.Format(xDocKindCnd, "genLdItem.GenericDoc.DocKind"), AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"));

            // Opening-balance filter. With a starting document number it takes every item up to
            // the end date whose GenNo is below that number; otherwise it takes every item dated
            // before the start date. Both forms also apply the shared filters in sharedCnd.
            string oldCnd = xStartGenNo > 0 ? Condition.Merge(Condition.MakeLessThanOrEqual("genLdItem.ItemDate", xEndDocDate),  Condition.MakeNumericLessThan("genLdItem.GenericDoc.GenNo", xStartGenNo), sharedCnd) : Condition.Merge(Condition.MakeLessThan("genLdItem.ItemDate", xStartDocDate), sharedCnd, true);
            // The period filter takes items dated from the start date to the end date, plus the
            // shared filters.
            string periodCnd = Condition.Merge(Condition.Make("genLdItem.ItemDate", xStartDocDate, xEndDocDate), sharedCnd, true);
            // A document-number range is added only when at least one bound is nonzero, so 0 and 0
            // means no range.
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                periodCnd = Condition.Merge(periodCnd, Condition.MakeNumeric("genLdItem.GenericDoc.GenNo", xStartGenNo.ToString(), xEndGenNo.ToString()), true);
            }
            List<CAccountBookItem> xResultData = new List<CAccountBookItem>();
            DBSession session = new DBSession(false, true);
            // With no account condition given, only accounts where acc.Parent.Parent is null are
            // reported. The text is placed into the HQL as written and must be a valid HQL
            // predicate on the alias acc.
            xAccCnd = " where " + (CalrenorOther.Empty(xAccCnd) ? "acc.Parent.Parent is null" : xAccCnd);
            IList<CAccount> accounts = session.GetList<CAccount>("from CAccount acc " + xAccCnd+ " order by ltrim(acc.Code)");
            // Row numbers continue across all accounts; they do not restart for each account.
            int lineNumber = 1;
            foreach (CAccount xAccount in accounts)
            {
                // Running balance (debit minus credit) for the current account. It starts again at
                // zero for every account.
                double remain = 0;
                // GetClusterCondition builds the account predicate on genLdItem.Account; it is
                // merged into both the period query and the opening-balance query.
                string accountCond = xAccount.GetClusterCondition("genLdItem.Account");
                string accountUserCond = " Where " + Condition.Merge(periodCnd, accountCond);

                string oldaccountUserCond = " Where " + Condition.Merge(oldCnd, accountCond);

                string oldHql = "select sum(genLdItem.Debit), sum(genLdItem.Credit)";
                oldHql += " from CGenLdItem  genLdItem";
                oldHql += oldaccountUserCond;
                // Items are numbered and grouped by the generic document number when UseGenNo is
                // positive, otherwise by the ledger document number.
                string groupField = CKernelMgr.Instance().UseGenNo > 0 ? "genLdItem.GenericDoc.GenNo" : "genLdItem.GenLd.GenLdNo";
                // The template has six slots. 0 and 2 are aggregate function names, 1 is the
                // document-number field, 3 is the item count, 4 is the where/group-by text and 5
                // is the extra order-by field.
                string hql = @"select 
                    {0}(genLdItem.Debit), {0}(genLdItem.Credit), {1} , genLdItem.ItemDate, {2}(genLdItem.Dsc), {3} 
                    from CGenLdItem genLdItem {4} order by genLdItem.ItemDate, {5}";
               
                // Aggregate mode merges all items that share a document number, date and IsCredit
                // value into one row with summed amounts and their count. For example, three debit
                // items of document 12 on one date become one row with count 3.
                if (xIsAggregate)
                {
                   hql = string.Format(hql, "sum"                   /*0*/, groupField                             /*1*/
                       , "max", "count(*)"                          /*2,3 */, accountUserCond + " group by " + groupField + ",genLdItem.ItemDate, genLdItem.IsCredit" /*4*/, groupField + ", genLdItem.IsCredit" /*5*/);
                }
                else
                {
                    // Empty function names leave the columns bare and the count is the literal 1,
                    // so every item becomes its own row.
                    hql = string.Format(hql, ""                        /*0*/, groupField                             /*1*/
                        , "", "1"                                /*2,3 */, accountUserCond               /*4*/, groupField                             /*5*/);                   
                }


                // Both queries run once per account on the same session. The opening-balance query
                // returns a single row of two sums.
                IList xList = session.GetList(hql);
                IList oldxList = session.GetList(oldHql);

                // An opening row is written only if it is requested and the query returned a row.
                // Below, it is skipped when both sums are zero.
                if(xShowOldRemain && oldxList!= null && oldxList.Count > 0 && oldxList[0] != null)
                {
                    Array oldxArray = (Array)oldxList[0];
                    double oldDebitOfAccount = oldxArray.GetDoubleArrayValue(0);
                    double oldCreditOfAccount = oldxArray.GetDoubleArrayValue(1);
                    if (oldDebitOfAccount != 0 || oldCreditOfAccount != 0)
                    {
                        CAccountBookItem lastbook = new CAccountBookItem();
                        lastbook.RowNo = lineNumber++;
                        lastbook.AccountID = xAccount.ID;
                        lastbook.AcountCodeName = xAccount.AccountCodeName;
                        if (xStartGenNo != 0 || xEndGenNo != 0)
                        {
                            lastbook.Dsc = 
                            "گردش قبل از سند شماره  ".Translate() +
                             xStartGenNo.ToString();
                        }
                        else
                        {
                            lastbook.Dsc = "گردش قبل از ".Translate() +
                                 xStartGenNo.ToString();
                        }
                        // The opening row shows only the net side. For example, old debit 500 and
                        // credit 200 give Debit 300, Credit 0, and remain starts at 300.
                        lastbook.Debit = oldDebitOfAccount > oldCreditOfAccount ? oldDebitOfAccount - oldCreditOfAccount : 0;
                        lastbook.Credit = oldCreditOfAccount > oldDebitOfAccount ? oldCreditOfAccount - oldDebitOfAccount : 0;
                        remain += lastbook.Debit - lastbook.Credit;
                        lastbook.Remain = remain;
                        xResultData.Add(lastbook);
                    }
                }

                foreach (Array xArray in xList)
                {
                    // Column 5 is the item count. It is always 1 in non-aggregate mode, which
                    // selects the single-item brief description; counts above 1 use
                    // GetBriefGenLdDsc(count).
                    int itemCount = Int32.Parse(xArray.GetValue(5).ToString());                    
                    CAccountBookItem book = new CAccountBookItem()
                    {
                        RowNo = lineNumber++,
                        AccountID = xAccount.ID,
                        AcountCodeName = xAccount.AccountCodeName,
                        Debit = (double)xArray.GetValue(0),
                        Credit = (double)xArray.GetValue(1),
                        GenLdNo = (int)xArray.GetValue(2),
                        DocDate = (string)xArray.GetValue(3),

                        Dsc = itemCount == 1 ? CKernelMgr.Instance().BriefGenLdDsc : CKernelMgr.Instance().GetBriefGenLdDsc(itemCount)
                    };
                    // Each row carries the cumulative balance. Starting from 300, a row with debit
                    // 100 gives 400, and a following credit 250 gives 150.
                    remain += book.Debit - book.Credit;
                    book.Remain = remain;
                    xResultData.Add(book);
                }
            }
            // One session serves all the account queries and is closed after the last account.
            session.Close();
            return xResultData;
        }

        public CReport2 GetRptLedgerBook(string xTitle, string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, int xDocStatus, int xLinePerPage, string xPlaceCnd =null, string xPlaceConditionTitle = null, string xAccCnd = null, bool xIsAggregate = false, bool xShowOldRemain = true, string xDocKindCnd ="", IList<CAccountBookItem> xResultData =null)
        {
            // The date, document and status arguments always feed the header texts, but they
            // filter data only when no list is passed in.
            if (xResultData == null)
            {
                xResultData = GetRptLedgerBookData(xStartDocDate, xEndDocDate, xStartGenNo, xEndGenNo, xDocStatus, xPlaceCnd, xPlaceConditionTitle, xAccCnd, xIsAggregate, xShowOldRemain, xDocKindCnd);
            }
            string firstHeaderText = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
            string secondHeaderText = "";
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                // Each document bound is shown only when it is positive, so a range with one open
                // end prints only the other bound.
                firstHeaderText += (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "")
                    + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
            }
            if (xDocStatus > 0)
            {
                secondHeaderText = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            }
            // The place title is appended whenever a place condition object was passed, even an
            // empty one.
            firstHeaderText += xPlaceCnd == null ? "" : " " + xPlaceConditionTitle;
            CReport2 report = new CReport2("RptBooks");
            report.ReportTitle = xTitle;
            // Rows are grouped per account, and paging is tied to that first group.
            report.AddGroup("AccountID", "AcountCodeName", true, true);
            report.PagingGroupIndex = 0;
            // Report totals on the amount columns are enabled only without manual paging. With
            // paging, summary rows are inserted into the data instead.
            bool showTotals = xLinePerPage == 0;
            report.AddText("columnHeader", EReportCellType.TEXT, firstHeaderText, 0.0, 1, report.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(secondHeaderText))
            {
                report.AddText("columnHeader", EReportCellType.TEXT, secondHeaderText, 0.0, 2, report.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            }
           report.AddColumn(EReportCellType.INTEGER, "", "رديف".Translate(), 10, false, "RowNo", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.INTEGER, "", "سند".Translate(), 13, false, "GenLdNo", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.TEXT, "", "تاريخ".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.TEXT, "", "شرح".Translate(), 50, true, "Dsc", ContentAlignment.TopRight, false, false);
            // The debit, credit and remain column indexes are given to the report so it knows
            // which columns raise, lower and hold the balance.
            report.IncRemainColumnIndex = report.AddColumn(EReportCellType.AMOUNT, "", "بدهكار".Translate(), 30, false, "Debit", ContentAlignment.TopRight, showTotals, showTotals);
            report.DecRemainColumnIndex = report.AddColumn(EReportCellType.AMOUNT, "", "بستانكار".Translate(), 30, false, "Credit", ContentAlignment.TopRight, showTotals, showTotals);
            report.RemainColumnIndex = report.AddColumn(EReportCellType.AMOUNT, "", "مانده".Translate(), 30, false, "Remain", ContentAlignment.TopRight, showTotals, showTotals);
            // LinePerPage is set one higher than the requested count, which leaves room for the
            // summary row inserted on each page.
            if (xLinePerPage > 0)
            {
                report.LinePerPage = xLinePerPage + 1;
                double sumDebit = 0;
                double sumCredit = 0;
                // The loop walks a copy, because summary rows are inserted into xResultData while
                // it runs.
                List<CAccountBookItem> tempResult = new List<CAccountBookItem>();
                tempResult.AddRange(xResultData);
                int accountRowIndex = 0;
                bool reset = false;
                // The first row is its own predecessor, so the first iteration never counts as an
                // account change.
                CAccountBookItem preAccountBook = tempResult.Count > 0 ? tempResult[0] : null;
                CAccountBookItem preGroupBook = null;
                int addedcount = 0;
                for (int rowIndex = 0; rowIndex < tempResult.Count; rowIndex++)
                {
                    CAccountBookItem curBook = tempResult[rowIndex];
                    // On an account change the current row's amounts are not added yet, because
                    // any summary fired in this step belongs to the previous account.
                    reset = preAccountBook.AccountID != curBook.AccountID;
                    if (reset)
                    {
                        accountRowIndex = 0;
                    }
                    else
                    {
                        sumDebit += curBook.Debit;
                        sumCredit += curBook.Credit;
                    }
                    // && binds tighter than ||. A summary fires at an in-account page break, on an
                    // account change, or on the last row. With xLinePerPage 10, the in-account
                    // breaks fall at accountRowIndex 9, 19, 29 and so on.
                    if (accountRowIndex != 0 && (((accountRowIndex) + 1) % xLinePerPage) == 0 || reset || rowIndex == (tempResult.Count - 1))
                    {

                        // On an account change the summary describes the previous account's last
                        // row; otherwise it describes the current row.
                        CAccountBookItem refBook = reset ? preAccountBook : curBook;
                        // Stops a second summary for the same row. If an account's last row
                        // already got a page-break summary, the account change on the next row
                        // adds none.
                        if (preGroupBook != refBook)
                        {
                            preGroupBook = refBook;
                            CAccountBookItem sumBook = new CAccountBookItem()
                            {
                                AccountID = refBook.AccountID,
                                AcountCodeName = refBook.AcountCodeName,
                                Remain = refBook.Remain,
                
                            };
                            sumBook.Debit = sumDebit;
                            sumBook.Credit = sumCredit;
                            sumBook.Dsc = "جمع";
                            // addedcount equals the current row's index in xResultData. On an
                            // account change the summary goes before the current row, otherwise
                            // right after it. For example, with rows A0, A1, B0, reaching B0
                            // inserts the summary for A1 at index 2, giving A0, A1, sum, B0.
                            xResultData.Insert(reset ? addedcount : addedcount + 1, sumBook);
                            addedcount++;
                        }
                    }

                    if (reset)
                    {
                        // The new account's sums start from its first row, whose amounts were held
                        // back above.
                        sumDebit = curBook.Debit;
                        sumCredit = curBook.Credit;
                    }
                    accountRowIndex++;
                    addedcount++;
                    preAccountBook = curBook;
                }
            }
            report.DataSource = xResultData;
            return report;
        }

        public IList<CBilanItem> GetRptBriefGenLdData(string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, int xDocStatus = 0)
        {
            // The session is used only to load the account list; the turnovers come from the
            // kernel manager.
            DBSession session = new DBSession(false, true);

            List<CBilanItem> xResultData = new List<CBilanItem>();

            string xHQLFilter = "";
            xHQLFilter = " and a.Parent.Parent is null";
            xHQLFilter += " order by ltrim(a.Code)";
            // Only accounts with a positive ID where a.Parent.Parent is null are matched, ordered
            // by trimmed code.
            IList xAccounts = session.GetList("select a from CAccount a where a.ID > 0 " + xHQLFilter);
            string userCondition = Condition.Make("d.DocDate", xStartDocDate, xEndDocDate);
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                userCondition = Condition.Merge(userCondition,
                 Condition.MakeNumeric("d.GenNo", xStartGenNo.ToString(), xEndGenNo.ToString()), true);
            }
            // Turnovers of normal accounts are taken within the date and optional document-number
            // range, filtered by status.
            IList<CAccTurn> xAccTurns = CKernelMgr.Instance().GetAccTurns(EAccountType.NORMAL, userCondition, xDocStatus);
            foreach (CAccTurn xAccTurn in xAccTurns)
            {
                // Each turnover is matched to its account by a linear search over the account
                // list. Turnovers whose account is not in the list are dropped.
                foreach (CAccount account in xAccounts)
                {
                    if (account.ID == xAccTurn.AccID)
                    {
                        // A turnover with both sides positive gives two items, one debit and one
                        // credit. A turnover with both sides zero gives none.
                        if (xAccTurn.Debit > 0)
                        {
                            CBilanItem xBilanItem = new CBilanItem();
                            xBilanItem.CurDebit = xAccTurn.Debit;
                            xBilanItem.CurCredit = 0.0;
                            xBilanItem.AccountCode = account.Code;
                            xBilanItem.AccountName = account.Name;
                            xResultData.Add(xBilanItem);
                        }
                        if (xAccTurn.Credit > 0)
                        {
                            CBilanItem xBilanItem = new CBilanItem();
                            xBilanItem.CurDebit = 0.0;
                            xBilanItem.CurCredit = xAccTurn.Credit;
                            xBilanItem.AccountCode = account.Code;
                            xBilanItem.AccountName = account.Name;
                            xResultData.Add(xBilanItem);
                        }
                        break;
                    }
                }

            }
            // The final order comes from CCBilanItemComparer, not from the account query order.
            xResultData.Sort(new CCBilanItemComparer());
            session.Close();
            return xResultData;
        }

        public CReport2 GetRptBriefGenLd(string xTitle, string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, int xDocStatus = 0, IList<CBilanItem> xData = null)
        {
            if (xData == null)
            {
                xData = GetRptBriefGenLdData(xStartDocDate, xEndDocDate, xStartGenNo, xEndGenNo, xDocStatus);
            }
            string firstHeaderText = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
            string secondHeaderText = "";
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                firstHeaderText += (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "")
                    + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
            }
            if (xDocStatus > 0)
            {
                secondHeaderText = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            }
            CReport2 report = new CReport2("RptBooks");
            report.ReportTitle = xTitle;
            // The header font is set twice here; the later call with MEDIUM is the one made last.
            report.SetHeaderFont(FontSize.LARGE);
            report.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            report.SetHeaderFont(FontSize.MEDIUM);
            report.SetBodyFont(FontSize.MEDIUM);
            report.AddColumn(EReportCellType.CODE, "", "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.CODE, "", "كد حساب".Translate(), 18, false, "AccountCode", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.TEXT, "", "عنوان حساب".Translate(), 50, true, "AccountName", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.AMOUNT, "گردش طي دوره".Translate(), "بدهكار".Translate(), 35, false, "CurDebit", ContentAlignment.TopRight, false, true);
            report.AddColumn(EReportCellType.AMOUNT, "گردش طي دوره".Translate(), "بستانكار".Translate(), 35, false, "CurCredit", ContentAlignment.TopRight, false, true);
            // headerRow is incremented before each use, so the first header goes on row 1 and the
            // optional status line on row 2.
            int headerRow = 0;
            report.AddText("columnHeader", EReportCellType.TEXT, firstHeaderText, 0.0, ++headerRow, report.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(secondHeaderText))
            {
                report.AddText("columnHeader", EReportCellType.TEXT, secondHeaderText, 0.0, ++headerRow, report.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            }
            report.DataSource = xData;
            return report;
        }

        public IList<CSummarizeDailyItem> RptDailyGenLdItemSummarizedData(int xFromDocNo, int xToDocNo, string xFromDocDate, string xToDocDate, int xDocStatus, string xPlaceCnd, bool xGaped, string xDocKindCondition)
        {
            // Filters items by user condition and date range. The document-number range below is
            // added only when at least one bound is nonzero.
            string itemCnd = Condition.Merge(CGenLdItem.GetUserCondition("g"), Condition.Make("g.ItemDate", xFromDocDate, xToDocDate));
            if (xFromDocNo != 0 || xToDocNo != 0)
            {
                itemCnd = Condition.Merge(itemCnd, Condition.MakeNumeric("g.GenericDoc.GenNo", xFromDocNo.ToString(), xToDocNo.ToString()));
            }
            if (xDocStatus > 0)
            {
                // The status test is a bitwise AND, so an item matches if its document status
                // shares any bit with xDocStatus.
                itemCnd = Condition.Merge(itemCnd, "g.GenericDoc.DocStatus & " + xDocStatus.ToString() + " >0");
            }
            if (!CalrenorOther.Empty(xPlaceCnd))
            {
                itemCnd = Condition.Merge(itemCnd, xPlaceCnd);
            }
            if (!CalrenorOther.Empty(xDocKindCondition))
            {
                // xDocKindCondition is a format string whose {0} is replaced by the document-kind
                // field.
                itemCnd = Condition.Merge(itemCnd, String.Format(xDocKindCondition,  "g.GenericDoc.DocKind"));
            }
            DBSession session = new DBSession(false, true);
            // The where keyword is added only when a condition exists, so an empty filter queries
            // all items.
            if (!CalrenorOther.Empty(itemCnd))
            {
                itemCnd = " Where " + itemCnd;
            }
            string hql = @"select g";
            hql += " from CGenLdItem g";
            hql += itemCnd;
            // Items come ordered by date, document and account, which is the order in which new
            // summary rows are first created.
            hql += " order by g.ItemDate, g.GenericDoc.ID, g.Account.ID";
            IList xGenLdItems = session.GetList(hql);
            session.Close();
            List<CSummarizeDailyItem> xResultData = new List<CSummarizeDailyItem>();
            bool useGenNo = CKernelMgr.Instance().UseGenNo > 0;
            
            foreach (CGenLdItem xItem in xGenLdItems)
            {
                // The merge key joins the item date, a credit flag, the document number and the
                // ledger account ID, each of the last two passed through StrZero with width 10.
                // The number used is the generic or ledger document number, depending on UseGenNo.
                string compKey = xItem.ItemDate + (xItem.IsCredit ? "1" : "0") +
                   CalrenorString.StrZero(useGenNo ? xItem.GenericDoc.GenNo : xItem.GenLd.GenLdNo, 10) + CalrenorString.StrZero(xItem.Account.Ledger.ID, 10);
                CSummarizeDailyItem compared = null;
                // A linear search for an existing row with the same key, so the cost grows with
                // items times rows.
                foreach (CSummarizeDailyItem xDailyItem in xResultData)
                {
                     if (xDailyItem.ItemDate + (xDailyItem.IsCredit ? "1" : "0") + CalrenorString.StrZero(xDailyItem.DocNo, 10) + CalrenorString.StrZero(xDailyItem.AccountID,10) == compKey)
                    {
                        compared = xDailyItem;
                        break;
                    }
                }
                // Rows are created at ledger level: code, ID and name come from the item account's
                // Ledger, not from the account itself.
                if (compared == null)
                {
                    compared = new CSummarizeDailyItem();
                    compared.AccountCode = xItem.Account.Ledger.Code;
                    compared.AccountID = xItem.Account.Ledger.ID;
                    compared.AccountCodeName = xItem.Account.Ledger.AccountCodeName;
                    compared.DocNo = useGenNo ? xItem.GenericDoc.GenNo : xItem.GenLd.GenLdNo;
                    compared.ItemDate = xItem.ItemDate;
                    compared.GroupDate = xItem.ItemDate;
                    xResultData.Add(compared);
                }
                // Every item's amounts are added to its row, whether the row is new or matched.
                compared.Debit += xItem.Debit;
                compared.Credit += xItem.Credit;
            }
            // Rows are sorted before separators and row numbers are added, so both follow the
            // comparer's order.
            xResultData.Sort(new CSummarizeDailyItemComparer());
            // Gapped mode inserts a tagged separator row wherever the document number changes,
            // plus one at the very end. insertIndex tracks positions in xResultData as rows
            // shift.
            if (xGaped)
            {
                List<CSummarizeDailyItem> temp = new List<CSummarizeDailyItem>();
                temp.AddRange(xResultData);
                int insertIndex = -1;
                int preGenNo = temp.Count > 0 ? temp[0].DocNo : 0;
                for (int i = 0; i < temp.Count; i++)
                {
                    // insertIndex is the current row's position in xResultData, counting the
                    // separators already inserted.
                    insertIndex++;
                    CSummarizeDailyItem dailyItem = temp[i];
                    // A separator goes before the first row of each new document number, but not
                    // before the first document. It takes the new document's GroupDate.
                    if (dailyItem.DocNo != preGenNo)
                    {
                        preGenNo = dailyItem.DocNo;
                        CSummarizeDailyItem separator = new CSummarizeDailyItem();
                        separator.AccountCodeName = "به شرح  سند حسابداري";
                        separator.GroupDate = dailyItem.GroupDate;
                        separator.Taged = true;
                        xResultData.Insert(insertIndex, separator);
                        insertIndex++;
                    }
                }
                // A final separator follows the last row. For document numbers 5, 5, 7 the result
                // is 5, 5, separator, 7, separator.
                if (temp.Count > 0)
                {
                    CSummarizeDailyItem separator = new CSummarizeDailyItem();
                    separator.AccountCodeName = "به شرح  سند حسابداري";
                    separator.GroupDate = temp[temp.Count - 1].GroupDate;
                    separator.Taged = true;
                    xResultData.Insert(++insertIndex, separator);
                }
            }
            // Row numbers are assigned after separators are inserted, so separators are numbered
            // too.
            for (int i = 0; i < xResultData.Count; i++)
            {
                xResultData[i].RowNo = i + 1;

            }
            return xResultData;
        }
        
        public CReport2 RptDailyGenLdItemSummarized(string xTitle, int xFromDocNo, int xToDocNo, string xFromDocDate, string xToDocDate, int xDocStatus, bool xGrouped, string xPlaceTitle, string xPlaceCnd, int xLinePerPage, bool xGaped, string xDocKindCnd =null, IList<CSummarizeDailyItem> xData = null)
        {
            if(xData == null)
            {
                // When no data is passed, it is built through Instance(), not directly on this
                // object.
                xData = Instance().RptDailyGenLdItemSummarizedData(xFromDocNo, xToDocNo, xFromDocDate, xToDocDate, xDocStatus, xPlaceCnd, xGaped, xDocKindCnd);
            }
            string firstHeaderText;
            string secondHeaderText = "";
            // A single-day range gets an "on date" header instead of a from/to header.
            if (xFromDocDate == xToDocDate)
            {
                firstHeaderText = "در تاريخ : ".Translate() + xFromDocDate;
            }
            else
            {
                firstHeaderText = "از تاريخ ".Translate() + xFromDocDate + " تا ".Translate() + xToDocDate;
            }
            if (xFromDocNo != 0 || xToDocNo != 0)
            {
                // Unlike the ledger header, both document bounds are printed whenever either is
                // nonzero, so a 0 can appear.
                firstHeaderText += " از سند ".Translate() + xFromDocNo.ToString() + " تا ".Translate() + xToDocNo.ToString();
            }
            if (xDocStatus > 0)
            {
                secondHeaderText = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);                
            }
            if (!CalrenorOther.Empty(xPlaceTitle))
            {
                secondHeaderText += xPlaceTitle;
            }
            CReport2 report = new CReport2("RptBooks");
            report.ReportTitle = xTitle;
            report.SetHeaderFont(FontSize.MEDIUM);
            report.SetBodyFont(FontSize.LARGE);
            int fontAdj = 25;
            // These calls come after the earlier font settings, so these sizes are the ones set
            // last.
            report.SetHeaderFont(FontSize.LARGE);
            report.SetBodyFont(FontSize.SMALL);
            // Grouping by date applies only when the range spans more than one date and grouping
            // is requested.
            if (xFromDocDate != xToDocDate && xGrouped)
            {
                report.AddGroup("GroupDate", "GroupDate", true, true);
                report.PagingGroupIndex = 0;
            }
                // Paging inserts summary rows into xData itself, including a list the caller
                // supplied.
                if (xLinePerPage > 0)
            {
                report.LinePerPage = xLinePerPage + 1;
                double sumDebit = 0;
                double sumCredit = 0;
                List<CSummarizeDailyItem> tempResult = new List<CSummarizeDailyItem>();
                tempResult.AddRange(xData);
                // dataIndex follows the current row's position in xData, counting the summary
                // rows already inserted.
                int dataIndex = -1;
                for (int rowIndex = 0; rowIndex < tempResult.Count; rowIndex++)
                {
                    dataIndex++;
                    CSummarizeDailyItem current = tempResult[rowIndex];

                    // Sums are never reset, so each summary row is cumulative from the first row.
                    // Separator rows from gapped mode count as rows here.
                    sumDebit += current.Debit;
                    sumCredit += current.Credit;
                    // A summary follows every xLinePerPage-th row and the last row. With
                    // xLinePerPage 3 and five rows r0 to r4, the result is r0, r1, r2, sum, r3,
                    // r4, sum.
                    if (rowIndex != 0 && (((rowIndex) + 1) % xLinePerPage) == 0 || rowIndex == (tempResult.Count - 1))
                    {


                        
                        CSummarizeDailyItem summarizeItem = new CSummarizeDailyItem();
                        summarizeItem.Debit = sumDebit;
                        summarizeItem.Credit = sumCredit;
                        summarizeItem.AccountCodeName = "جمع";
                        // dataIndex moves past the inserted summary, so later rows keep lining up
                        // with their positions in xData.
                        dataIndex++;
                        xData.Insert(dataIndex, summarizeItem);
                    }
                }
            }
            report.AddText("columnHeader", EReportCellType.TEXT, firstHeaderText, 0.0, 1, report.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(secondHeaderText))
            {
                report.AddText("columnHeader", EReportCellType.TEXT, secondHeaderText, 0.0, 2, report.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            }
            report.AddColumn(EReportCellType.INTEGER, "", "رديف".Translate(), 10, false, "RowNo", ContentAlignment.TopRight, false, false);
            // The date column is shown only when rows are not grouped by date, since a group
            // already shows the date.
            if (report.Groups.Count == 0)
            {
                report.AddColumn(EReportCellType.TEXT, "", "تاريخ".Translate(), 21, false, "ItemDate", ContentAlignment.TopRight, false, false);
            }
            report.AddColumn(EReportCellType.INTEGER, "", "سند".Translate(), 13, false, "DocNo", ContentAlignment.TopRight, false, false);
            report.AddColumn(EReportCellType.TEXT, "", "كل".Translate(), 32, true, "AccountCodeName", ContentAlignment.TopRight, false, false);
            // Column widths come from fontAdj, giving 29 for each amount column. Report totals are
            // enabled only without manual paging.
            report.AddColumn(EReportCellType.FLOAT22, "", "بدهكار".Translate(), fontAdj + 4, false, "Debit", ContentAlignment.TopRight, xLinePerPage == 0, xLinePerPage == 0);
            report.AddColumn(EReportCellType.FLOAT22, "", "بستانكار".Translate(), fontAdj + 4, false, "Credit", ContentAlignment.TopRight, xLinePerPage == 0, xLinePerPage == 0);
            // Every column gets WhiteSmoke as its TagedBackColor.
            foreach(CReportColumn2 xColumn in report.Columns)
            {
                xColumn.TagedBackColor = Color.WhiteSmoke;
            }
            report.DataSource = xData;
            return report;
        }
    }
}
