/*
 * Builds control reports and a yearly ledger-turn report over journals and ledger accounts, as
 * CReport2 definitions. Each control report has a Data method that runs the query and a report
 * method that lays out the columns. The report method takes optional precomputed rows and fetches
 * them itself only when none are passed. The yearly report uses GetAccountsLevel2, and
 * GetOpeningJournalID/GetClosingJournalID decide whether its opening and closing rows come from
 * posted vouchers or from GetOpenClosingList. Queries open a short-lived DBSession that is closed
 * before the rows are processed, and filters are condition strings built with Condition plus the
 * access manager's document-kind restriction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;

using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Resource;
using Solvorio.Messenger;
using NHibernate.Linq;
using Stimulsoft.Report.Components;


namespace Solvorio.Book
{
    public partial class CBookMgr
    {
        #region گزارش دنباله سند
        /// <summary>
        /// Finds journals whose date runs backwards against the previous journal in document-number
        /// order. It filters by number range, date range, permitted document kinds and positive
        /// IDs, then walks the list once, remembering only the previous date. Dates are compared as
        /// strings, so this relies on a fixed-width date format. Example: No. 10 with a later date
        /// followed by No. 11 with an earlier date flags No. 11, not No. 10.
        /// </summary>
        public IList RptCtrlJournalSequenceData(int xStartDocNo, int xEndDocNo, string xStartDocDate, string xEndDocDate)
        {
            string cnd =
                           Condition.MakeNumeric("journal.GenericDoc.DocNo", xStartDocNo, xEndDocNo);
            cnd = Condition.Merge(cnd, Condition.Make("journal.GenericDoc.DocDate", xStartDocDate, xEndDocDate));
            cnd = Condition.Merge(cnd, AccessMgr.Instance().GetDocKindCondition("journal.GenericDoc.DocKind"));
            cnd = " Where " + Condition.Merge(cnd, "journal.ID > 0");
            DBSession session = new DBSession(false, true);
            IList journals = session.GetList("From CJournal journal " + cnd + " order by journal.GenericDoc.DocNo");
            session.Close();
            IList resultList = new ArrayList();
            // Starts empty, so the first journal is never flagged, because no date string compares
            // below "". Every journal then overwrites it, so a single journal with an unusually
            // late date causes the journal after it to be flagged.
            string PrevDocDate = "";
            foreach (CJournal journal in journals)
            {
                if (journal.GenericDoc.DocDate.CompareTo(PrevDocDate) < 0)
                {
                    CCtrlSequenceItem item = new CCtrlSequenceItem();
                    item.JournalNo = journal.DocNo;
                    item.JournalDate = journal.DocDate;
                    resultList.Add(item);
                }
                PrevDocDate = journal.DocDate;
            }
            return resultList;
        }

        /// <summary>
        /// Lays out the sequence report with row number, journal number and date columns, whose
        /// field names match the CCtrlSequenceItem properties. Passing xData reuses rows that are
        /// already loaded instead of querying again.
        /// </summary>
        public CReport2 RptCtrlJournalSequence(string xTitle, int xStartDocNo, int xEndDocNo, string xStartDocDate, string xEndDocDate, IList xData = null)
        {
            if (xData == null)
            {
                xData = RptCtrlJournalSequenceData(xStartDocNo, xEndDocNo, xStartDocDate, xEndDocDate);
            }
            CReport2 rep = new CReport2();
            rep.Alignment = EAlignment.Center;
            rep.ReportTitle = xTitle;
            rep.AddColumn(EReportCellType.AccessField, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.AccessField, "", "شماره".Translate() + " " + Instance().JournalTitle, 25, false, "JournalNo", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.String, "", "تاريخ".Translate(), 20, false, "JournalDate", ContentAlignment.TopRight, false, false);
            rep.DataSource = xData;
            return rep;

        }  
        #endregion

        #region گزارش تراز نبودن اسناد        
        /// <summary>
        /// Lists journals whose debit and credit totals differ by more than CKernelMgr.Epsilon. The
        /// filter uses document numbers when either number bound is nonzero, and otherwise uses the
        /// date range only, never both. The document-kind restriction is added in both branches.
        /// </summary>
        public IList RptCtrlJournalNotBalancedData(int xStartDocNo, int xEndDocNo, string xStartDocDate, string xEndDocDate)
        {
            string cnd;
            if (CalrenorOther.Val(xStartDocNo) != 0 || CalrenorOther.Val(xEndDocNo) != 0)
            {
                cnd = Condition.MakeNumeric("gd.DocNo", xStartDocNo, xEndDocNo);
                cnd = Condition.Merge(cnd, AccessMgr.Instance().GetDocKindCondition("gd.DocKind"));
            }
            else
            {
                cnd = Condition.Make("gd.DocDate", xStartDocDate, xEndDocDate);
                cnd = Condition.Merge(cnd, AccessMgr.Instance().GetDocKindCondition("gd.DocKind"));
            }


            DBSession session = new DBSession(false, true);
            IList<ViewModel> tList = null;
            try
            {
                // With multi-currency enabled, the base-currency amount columns are summed instead
                // of the plain Debit and Credit columns.
                string debit = CKernelMgr.Instance().UseMultiCurrency ? "BaseCurrencyDebit" : "Debit";
                string credit = CKernelMgr.Instance().UseMultiCurrency ? "BaseCurrencyCredit" : "Credit";
                // Groups the items per journal and keeps the groups whose absolute
                // debit-minus-credit exceeds Epsilon, so residue at or below Epsilon is not
                // reported. Example: debits of 1,000,000 and credits of 999,999 differ by 1 and
                // are listed whenever Epsilon is below 1. The aliases DocDate, DocNo, DebitSum and
                // CreditSum are the field names the report columns bind to.
                string sql = string.Format(
                            @"SELECT gd.DocDate AS DocDate,
                                    gd.DocNo AS DocNo,
                                    SUM(ji.{0}) As DebitSum,
                                    SUM(ji.{1}) As CreditSum
                            From CJournalItem ji
                            JOIN ji.Journal journal
                            JOIN journal.GenericDoc gd
                            WHERE {2} 
                            GROUP BY journal.id, gd.DocDate, gd.DocNo
                            HAVING Abs(SUM(ji.{3})-SUM(ji.{4})) > {5}
                            ORDER BY gd.DocNo", debit, credit, cnd, debit, credit, CKernelMgr.Epsilon);

                tList = session.GetList<ViewModel>(sql);
            }
            finally
            {
                // Closing in finally releases the session even when the query throws.
                session.Close();
            }
            return tList as IList;
        }

        /// <summary>
        /// Lays out the unbalanced-journal report. Its column field names must keep matching the
        /// aliases produced by RptCtrlJournalNotBalancedData.
        /// </summary>
        public CReport2 RptCtrlJournalNotBalanced(string xTitle, int xStartDocNo, int xEndDocNo, string xStartDocDate, string xEndDocDate, IList xData = null)
        {
            if (xData == null)
            {
                xData = Instance().RptCtrlJournalNotBalancedData(xStartDocNo, xEndDocNo, xStartDocDate, xEndDocDate);
            }
            CReport2 rep = new CReport2();
            rep.Alignment = EAlignment.Center;
            rep.ReportTitle = xTitle;
            rep.AddColumn(EReportCellType.AccessField, "", "رديف".Translate(), 12, false, "LineNumber", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.AccessField, "", "شماره".Translate() + " " + Instance().JournalTitle, 25, false, "DocNo", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.String, "", "تاريخ".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.Money, "", "جمع بدهكار".Translate(), 30, false, "DebitSum", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.Money, "", "جمع بستانكار".Translate(), 30, false, "CreditSum", ContentAlignment.TopRight, false, false);
            rep.DataSource = xData;
            return rep;

        } 
        #endregion

        /// <summary>
        /// Returns the accounts whose parent has no parent, keeping only positive IDs. Sorting is
        /// by code as text, so "10" sorts before "2".
        /// </summary>
        public List<CAccount> GetAccountsUpToLevel2()
        {
            DBSession session = new DBSession(false, true);
            var list = session.Session.Query<CAccount>()
                .Where(c => c.ID > 0 && c.Parent.Parent == null)
                .OrderBy(c => c.Code.ToString()).ToList();
            session.Close();
            return list;
        }

        /// <summary>
        /// Same filter as GetAccountsUpToLevel2, but it also requires a parent, which gives only
        /// the accounts exactly one level below a root. GetReportYearLedgerTurn emits rows only for
        /// these accounts.
        /// </summary>
        public List<CAccount> GetAccountsLevel2()
        {
            DBSession session = new DBSession(false, true);
            var list = session.Session.Query<CAccount>()
                .Where(c => c.ID > 0 && c.Parent != null && c.Parent.Parent == null)
                .OrderBy(c => c.Code.ToString()).ToList();
            session.Close();
            return list;
        }


        /// <summary>
        /// Searches for the opening journal between the fiscal year's start and end dates.
        /// </summary>
        public int GetOpeningJournalID(CFYear y, string xCnd = null)
        {
           return GetOpeningJournalID(y.StartDate, y.EndDate, xCnd);
        }

        /// <summary>
        /// The condition uses a "{0}" placeholder instead of a fixed alias, so xCnd must use the
        /// same placeholder, as GetReportYearLedgerTurn does. Results are ordered by date
        /// descending, so the latest matching opening journal comes first. GetReportYearLedgerTurn
        /// reads a result of 0 as meaning no opening journal exists.
        /// </summary>
        public int GetOpeningJournalID(string StartDate, string EndDate, string xCnd = null)
        {
            string condition = Condition.Merge(
                Condition.MakeNumeric("{0}.JournalType", (int)EJournalType.Opening, true)
                , Condition.Make("{0}.GenericDoc.DocDate", StartDate, EndDate), xCnd);

            return CPersistable.Get<int, CJournal>(new QueryParam()
            {
                Select = "{0}.ID",
                Condition = condition + " order by {0}.GenericDoc.DocDate desc"
            });
        }

        /// <summary>
        /// Mirrors GetOpeningJournalID for the closing journal type, with the same placeholder and
        /// ordering rules.
        /// </summary>
        public int GetClosingJournalID(string StartDate, string EndDate, string xCnd = null)
        {
            string condition = Condition.Merge(
                Condition.MakeNumeric("{0}.JournalType", (int)EJournalType.Closing, true)
                , Condition.Make("{0}.GenericDoc.DocDate", StartDate, EndDate), xCnd);

            return CPersistable.Get<int, CJournal>(new QueryParam()
            {
                Select = "{0}.ID",
                Condition = condition + " order by {0}.GenericDoc.DocDate desc"
            });
        }

        /// <summary>
        /// Produces a per-account turnover report for level-2 accounts, with a running balance per
        /// period. xDocKindCond is a format string with a {0} slot. It is filled with "d.DocKind"
        /// for the turnover queries and with "{0}.GenericDoc.DocKind" for the journal-ID lookups,
        /// which keeps a placeholder for those methods. With remain true, each row carries net
        /// balances instead of separate debit and credit turnover.
        /// </summary>
        public CReport2 GetReportYearLedgerTurn(CFYear year, int upToMonth, string title, int docStatus,
            string accountCnd, bool remain, string xDocKindCond)
        {
            string header = "";
            string dynamicTitle = docStatus > 0 ? "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(docStatus) : "";

            List<CBilanItem> bilanList = new List<CBilanItem>();

            IList<CAccount> accList = CKernelMgr.AccountFactory.GetTreeList(sortByName: true);
            var L2AccList = Instance().GetAccountsLevel2();
            string condition = Condition.Merge(string.Format(xDocKindCond, "d.DocKind"), accountCnd);

            int openingJournalID = Instance().GetOpeningJournalID(year.StartDate, year.EndDate, string.Format(xDocKindCond, "{0}.GenericDoc.DocKind"));
            int closingJournalID = Instance().GetClosingJournalID(year.StartDate, year.EndDate, string.Format(xDocKindCond, "{0}.GenericDoc.DocKind"));

            // Incremented for every row created across all periods. It is the final sort key, so
            // rows keep their creation order within the same account and month.
            int monthIndex = 0;
            string rowAcc = "";
            string titleDate = "";
            // Period i is 0 for opening, 1 to 12 for the months and 13 for closing. The loop
            // includes upToMonth, so the closing row appears only when upToMonth is 13.
            for (int i = 0; i <= upToMonth; i++)
            {
                string curCondition = condition;

                IList<CAccTurn> list = new List<CAccTurn>();
                string startDate = "", endDate = "";
                // When no opening or closing voucher has been posted, the balances are computed by
                // GetOpenClosingList instead. A null result skips that period.
                if (i == 0 && openingJournalID == 0 || i == 13 && closingJournalID == 0)
                {
                    rowAcc = i == 0 ? "افتتاحيه".Translate() : "اختتاميه".Translate();
                    titleDate = (i == 0 ? year.StartDate : year.EndDate).Substring(0, 7);
                    List<COpenClosingItem> openClosingList = GetOpenClosingList(year,
                        i == 0 ? EJournalType.Opening : EJournalType.Closing, false, false, false, xDocKindCond);
                    if (openClosingList == null)
                    {
                        continue;
                    }

                    foreach (COpenClosingItem item in openClosingList)
                    {

                        // In remain mode the net of debit minus credit goes into Debit and Credit
                        // is zeroed. A negative net is moved to Credit after grouping.
                        var accTurnItem = new CAccTurn()
                        {
                            AccID = item.AccountID,
                            Debit = remain ? (item.Debit - item.Credit) : item.Debit,
                            Credit = remain ? 0 : item.Credit,
                        };

                        //تبديل تفصيلي به کل براي اينکه روي خروجي افتتاحيه در دوره هاي بعد 
                        //جمع زده شود تا با گردش هاي دوره همخواني داشته باشد
                        while (true)
                        {
                            // Walks up the tree until the account's parent has no parent. An
                            // account missing from accList also ends the walk, and its ID is kept
                            // unchanged.
                            var account = accList.FirstOrDefault(a => a.ID == accTurnItem.AccID);
                            if (account?.Parent?.Parent == null)
                            {
                                break;
                            }

                            accTurnItem.AccID = account.Parent.ID;
                        }

                        list.Add(accTurnItem);
                    }


                    // Several subsidiary accounts rolled up to the same ancestor are merged into
                    // one turnover line by summing their amounts.
                    list = list.GroupBy(l => l.AccID)
                    .Select(g => new CAccTurn
                    {
                        AccID = g.Key,
                        Debit = g.Sum(y => y.Debit),
                        Credit = g.Sum(y => y.Credit)
                    }).ToList();

                    if (remain)
                    {
                        foreach (CAccTurn item in list)
                        {
                            // Example: a summed net Debit of -300 becomes Credit 300 and Debit 0.
                            if (item.Debit < 0)
                            {
                                item.Credit = -1 * item.Debit;
                                item.Debit = 0;
                            }
                        }
                    }

                }
                else
                {
                    if (i == 0)
                    {
                        titleDate = year.StartDate.Substring(0, 7);
                        rowAcc = "افتتاحيه".Translate();
                        // Period 0 reads only the posted opening voucher. The account and
                        // document-kind filters still apply.
                        curCondition = Condition.Merge(curCondition, Condition.MakeNumeric("d.ID", openingJournalID));
                    }
                    else if (i == 13)
                    {
                        titleDate = year.EndDate.Substring(0, 7);
                        rowAcc = "اختتاميه".Translate();
                        // The closing row is selected by the closing voucher ID. The account
                        // and document-kind filters in curCondition are kept and merged with it.
                        curCondition = Condition.Merge(curCondition, Condition.MakeNumeric("d.ID", closingJournalID));
                    }
                    else
                    {
                        // Month i starts i-1 months after the year start, and from the second
                        // month on the day is reset to 01. The Substring(0, 8) calls assume the
                        // first eight characters hold the year, the month and the separators.
                        // Example: a year start ending in /01/15 gives month 1 from day 15 to day
                        // 31, and month 2 from day 01 to day 31.
                        startDate = CalrenorDateTime.AddMonth(year.StartDate, i - 1);
                        if (i > 1)
                        {
                            startDate = startDate.Substring(0, 8) + "01";
                        }
                        if (i == 12)
                        {
                            endDate = year.EndDate;
                        }
                        else
                        {
                            // Day 31 used as a text upper bound covers every day of any month.
                            // Month 12 instead ends on the fiscal year end.
                            endDate = startDate.Substring(0, 8) + "31";
                        }
                        titleDate = startDate.Substring(0, 7);
                        rowAcc = CalrenorDateTime.GetShamsiMonthTitle(startDate);
                        // Excludes the opening and closing vouchers, so their amounts are not
                        // counted again in the month they fall in.
                        curCondition = Condition.Merge(curCondition, Condition.Make("d.DocDate", startDate, endDate),
                            Condition.MakeNotInNumeric("d.ID", openingJournalID, closingJournalID));
                    }

                    list = remain ?
                        CKernelMgr.Instance().GetAccRemains(EAccountType.GeneralLedgerLevel, curCondition, docStatus) :
                        CKernelMgr.Instance().GetAccTurns(EAccountType.GeneralLedgerLevel, curCondition, docStatus);
                }





                // Rows are emitted only for level-2 accounts. Turnovers for any other account ID
                // in the list are dropped.
                foreach (CAccount acc in L2AccList)
                {
                    foreach (var item in list)
                    {
                        if (item.AccID == acc.ID)
                        {
                            var lastLine = bilanList.LastOrDefault(s => s.AccountCode == acc.Code);
                            // The running balance restarts at 0 for the opening period. In every
                            // other period it continues from the last row already built for the
                            // same account code.
                            double curRemain = i == 0 || (lastLine == null) ? 0 : lastLine.Remain;

                            CBilanItem itemDebit = null;
                            if (item.Debit != 0)
                            {
                                itemDebit = new CBilanItem()
                                {
                                    CurDebit = item.Debit,
                                    CurCredit = 0,
                                    MonthIndex = monthIndex++,
                                    AccountCode = acc.Code,
                                    AccountName = acc.Name,
                                    AccountCodeName = acc.Code + " - " + acc.Name,
                                    DocDate = titleDate,
                                    Dsc = rowAcc
                                };
                            }
                            if (itemDebit != null)
                            {
                                // The debit row's balance adds only this period's debit to the
                                // carried balance.
                                itemDebit.Remain = curRemain + itemDebit.CurDebit - itemDebit.CurCredit;
                                bilanList.Add(itemDebit);
                            }
                            // The credit row's balance includes this period's debit as well, so it
                            // equals the balance after both rows. Example: a prior balance of
                            // 1,000, a debit of 300 and a credit of 100 give a debit row of 1,300
                            // and a credit row of 1,200.
                            if (item.Credit != 0)
                            {
                                bilanList.Add(
                                new CBilanItem()
                                {
                                    CurDebit = 0,
                                    CurCredit = item.Credit,
                                    MonthIndex = monthIndex++,
                                    AccountCode = acc.Code,
                                    AccountName = acc.Name,
                                    AccountCodeName = acc.Code + " - " + acc.Name,
                                    DocDate = titleDate,
                                    Dsc = rowAcc,
                                    Remain = curRemain + item.Debit - item.Credit
                                });
                            }
                        }
                    }
                }
            }

            // Returns null rather than an empty report when no account had any turnover.
            if (bilanList.Count <= 0)
            {
                return null;
            }

            CReport2 rep = new CReport2("RptBooks");
            rep.ReportTitle = title;
            rep.Orientation = StiPageOrientation.Portrait;
            rep.SetHeaderFont(FontSize.Tiny);
            rep.SetBodyFont(FontSize.Tiny);
            // Grouping on AccountCode, with paging on group 0, starts each account on its own
            // page.
            rep.AddGroup("AccountCode", "AccountCodeName", true, true);
            rep.PagingGroupIndex = 0;

            rep.AddColumn(EReportCellType.AccessField, "", "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.String, "", "ماه".Translate(), 30, false, "DocDate", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.String, "", "شرح".Translate(), 50, true, "Dsc", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بدهكار".Translate(), 40, false, "CurDebit", ContentAlignment.TopRight, true, true);
            rep.AddColumn(EReportCellType.Money, "گردش طي دوره".Translate(), "بستانكار".Translate(), 40, false, "CurCredit", ContentAlignment.TopRight, true, true);
            rep.RemainColumnIndex = rep.AddColumn(EReportCellType.Money, "", "مانده".Translate(), 30, false, "Remain", ContentAlignment.TopRight, false, false);

            int headerRow = 0;
            rep.AddText("columnHeader", EReportCellType.String, header, 0, ++headerRow, rep.PageWidth, ETextAnchor.Group, ContentAlignment.TopRight, false);
            if (!dynamicTitle.Empty())
            {
                rep.AddText("columnHeader", EReportCellType.String, dynamicTitle, 0, ++headerRow, rep.PageWidth, ETextAnchor.Group, ContentAlignment.TopRight, false);
            }

            // Opening rows share the start month in DocDate with month 1, and closing rows share
            // the end month with month 12. MonthIndex breaks those ties, because opening rows are
            // created first and closing rows last.
            rep.DataSource = bilanList.OrderBy(x => x.AccountCode.ToString()).ThenBy(x => x.DocDate).ThenBy(x => x.MonthIndex);
            return rep;
        }

        /// <summary>
        /// Builds a preview of closing balances for the current fiscal year and fills in default
        /// place, cost center and project where items lack them.
        /// </summary>
        public CReport2 RptClosing(string xTitle, bool xSeperatePlace, CPlace xDefaultPlace, 
            bool xSeperateCenter, CCenter xDefaultCenter, bool xSeperateProject, CProject xDefaultProject, string xDocKindCnd)
        {
            // Looks for ledger items dated up to the current year end, within permitted kinds,
            // whose document status is below Confirm. If any exist the user must confirm, and
            // declining returns null.
            string yearEndDateCondition = " g.ItemDate<='" + CKernelMgr.Instance().CurrentYear.EndDate + "'";
            string docStatusCondition = "g.GenericDoc.DocStatus < " + ((int)EDocStatus.Confirm).ToString();
            docStatusCondition = Condition.Merge(docStatusCondition, AccessMgr.Instance().GetDocKindCondition("g.GenericDoc.DocKind"));
            DBSession session = new DBSession(false, true);
            IList docList = session.GetList("select g.ID from CGenLdItem g where "+ docStatusCondition + " and " + yearEndDateCondition);
            session.Close();
            if (docList.Count > 0 && !CMessengerMgr.Instance().ShowConfirm(ResourceMgr.Instance().GetString("در محدوده زماني مورد نظر اسناد تاييد نشده وجود دارد") + " آيا عمليات ادامه يابد؟".Translate()))
            {
                return null;
            }

            // The three separation flags are passed through to GetOpenClosingList. A null result
            // ends the method with null.
            List<COpenClosingItem> list = Instance().GetOpenClosingList(null, EJournalType.Closing,
                xSeperatePlace, xSeperateCenter, xSeperateProject, xDocKindCnd);

            if (list == null)
            {
                return null;
            }

            foreach (COpenClosingItem c in list)
            {
                // Each item's account is loaded so its HasCenter and HasProject settings can be
                // checked.
                CAccount acc = CPersistable.Get<CAccount>(c.AccountID);

                // ---در صورتي که از فرم قبل مرکز هزينه پيشفرض ارسال شده باشد، در صورت نوع تعلقي بودن و
                //عدم وجود مرکز هزينه، مرکز هزينه پيشفرض تخصيص ميابد---

               if( xDefaultCenter != null && acc.HasCenter && c.Center == null)
                {
                    // The default cost center is applied only when the account tracks centers and
                    // the item has none.
                    c.Center = xDefaultCenter?.Code.ToString() ?? "";
                    c.CenterID = xDefaultCenter != null ? xDefaultCenter.ID : 0;
                }

                // ---در صورتي که از فرم قبل محل پيشفرض ارسال شده باشد، در صورت عدم وجود محل
                //محل پيشفرض تخصيص ميابد---

                if (xDefaultPlace != null && c.Place == null)
                {
                    // The default place fills any item that lacks a place, with no check of the
                    // account, unlike center and project.
                    c.Place = xDefaultPlace?.Code.ToString() ?? "";
                    c.PlaceID = xDefaultPlace != null ? xDefaultPlace.ID : 0;
                }

                // ---در صورتي که از فرم قبل پروژه  پيشفرض ارسال شده باشد، در صورت نوع تعلقي بودن و
                //عدم وجود پروژه ، پروژه پيشفرض تخصيص ميابد---

                if (xDefaultProject != null && acc.HasProject && c.Project == null)
                {
                    // The default project is applied only when the account tracks projects and the
                    // item has none.
                    c.Project = xDefaultProject?.Code.ToString() ?? "";
                    c.ProjectID = xDefaultProject != null ? xDefaultProject.ID : 0;
                }
            }

            string yearTitle = "براي سال مالي ".Translate() + CKernelMgr.Instance().CurrentYear.Title + " منتهي به ".Translate() + CKernelMgr.Instance().CurrentYear.EndDate;
            CReport2 rep = new CReport2("RptOpenClosing");
            rep.ReportTitle = xTitle;
            rep.SetHeaderFont(FontSize.Smaller);
            rep.SetBodyFont(FontSize.Smaller);
            rep.AddText("columnHeader", EReportCellType.String, yearTitle, 0, 1, rep.PageWidth, ETextAnchor.Group, ContentAlignment.TopCenter, false);
            rep.AddColumn(EReportCellType.AccessField, "", "رديف".Translate(), 10, false, "dataBand.LineNumber", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.String, "", "معين".Translate(), 35, true, "Account", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.String, "", "تفصيلي".Translate(), 40, true, "SubSb", ContentAlignment.TopRight, false, false);
            // Place and center columns appear only when they are enabled in the kernel settings.
            // Projects get no column, even when they are filled in.
            if (CKernelMgr.Instance().UsePlace)
            {
                rep.AddColumn(EReportCellType.AccessField, "", "محل".Translate(), 10, false, "Place", ContentAlignment.TopRight, false, false);
            }
            if (CKernelMgr.Instance().UseCenter)
            {
                rep.AddColumn(EReportCellType.AccessField, "", "مركزهزينه".Translate(), 12, false, "Center", ContentAlignment.TopRight, false, false);
            }
            rep.AddColumn(EReportCellType.String, "", "شرح".Translate(), 30, false, "Dsc", ContentAlignment.TopRight, false, false);
            rep.AddColumn(EReportCellType.Money, "", "بدهكار".Translate(), 25, false, "Debit", ContentAlignment.TopRight, true, true);
            rep.AddColumn(EReportCellType.Money, "", "بستانكار".Translate(), 25, false, "Credit", ContentAlignment.TopRight, true, true);
            rep.DataSource = list;
            return rep;
        }
    }
}
