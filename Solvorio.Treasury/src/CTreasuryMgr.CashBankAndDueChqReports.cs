/*
 * Builds the treasury reports on bank accounts and cheques: daily liquidity per bank account, bank
 * turnover, cheques due by a date, and collections credited to banks. Each report method first
 * gathers rows, using raw SQL, criteria queries through CPersistable, a delegated overload or a
 * list from the caller. It then configures a CReport2 whose columns are bound by property name to
 * those rows and assigns the rows as its DataSource. RptDueChqsGetList fetches cheques of the type
 * RptDueChqs accepts as its list. RptDailyCash alone opens its own DBSession and closes it after
 * its last query.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using NHibernate.Criterion;
using NHibernate.Transform;
using Solvorio.Resource;
using System.Linq;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        #region Reports

        /// <summary>
        /// Builds one row per bank account holding the balance before xDate, that day's debits and
        /// credits, the cheques falling due by that date, and the resulting total. xDate is bound
        /// as a string both as the SQL date parameter and in the title, so its format must match
        /// the stored item and due dates.
        /// </summary>
        public CReport2 RptDailyCash(string xDate, double xFromAmount, double xToAmount, string xBankAccountsCnd)
        {
            // Ledger items are matched on this general-ledger account together with the bank
            // sub-account id, so only postings made under it count toward the balances.
            int bankAccID = CKernelMgr.Instance().BankAccountID;

            // Keeps only bank-account rows of subsb (discriminator 'ba') and adds the caller's
            // account condition; the merged text is concatenated directly into the inner WHERE of
            // the query.
            string bankCnd = Condition.Merge("ba.dscrm='ba'", xBankAccountsCnd);
            DBSession session = new DBSession();

            IList result = new ArrayList();
            // The amount range is applied to the same expression as rsumremain (old balance plus
            // today's debit, minus today's credit and paid cheques due, plus received cheques
            // due), so accounts are filtered on their final total.
            string having = Condition.MakeNumeric(
                            "result.odbt -  result.ocrd + result.tdbt - result.tcrd - result.paychm + result.chm",
                            xFromAmount, xToAmount);

            // The filter goes into a WHERE on the outer query because the derived table exposes
            // the computed columns; with an empty condition every account is returned.
            having = !having.Empty() ? "WHERE " + having : "";
            // brTurn splits ledger sums into before and on the date; its filter on gi.itemdate
            // means accounts with no item up to the date drop out of the inner join. rcvChq sums
            // received cheques transferred ('T') to the account that are due, referred and have no
            // later document dated by then; payChq sums undelivered issued cheques from the
            // account's decks that are due and have no pay event by then. Example: old 1000 debit,
            // 400 credit, today 200 debit, 100 credit, 50 paid, 300 received gives rodoc 600,
            // rtcpa 150, rodoctdpa 650, rsumremain 950.
            string query = @"
                SELECT 
                    result.bnk as rbnk,
                    result.bch as rbch,
                    result.acn as racn,
                    (result.odbt -  result.ocrd) as rodoc,
                    result.tdbt as rtdbt,
                    (result.tcrd + result.paychm) as rtcpa,
                    (result.odbt -  result.ocrd) + result.tdbt - (result.tcrd + result.paychm) as rodoctdpa,
                    result.chm as rchm,
                    (result.odbt -  result.ocrd) + result.tdbt - (result.tcrd + result.paychm) + result.chm as rsumremain,
                    result.bacctype as rbacctype 
                FROM 
                    (select 
                        isnull(ba.BankTypeID,0) as bnk, 
                        ba.branch as bch,
                        ba.AccountNo as acn, 
                        isnull(brTurn.oldDbt,0) as odbt, 
                        isnull(brTurn.oldCrd,0) as ocrd, 
                        isnull(brTurn.todayDbt,0) as tdbt, 
                        isnull(brTurn.todayCrd,0) as tcrd, 
                        isnull(rcvChq.amt,0) as chm,
                        isnull(PayChq.amt,0) as paychm,
                        ba.AccountType as bacctype 
                    FROM subsb ba  
                        inner join 
                        (select 
                            bac.id, 
                            sum(case when gi.itemdate < :toDate then gi.debit else 0 end) as oldDbt, 
                            sum(case when gi.itemdate < :toDate then gi.credit else 0 end) as oldCrd, 
                            sum(case when gi.itemdate = :toDate then gi.debit else 0 end) as todayDbt, 
                            sum(case when gi.itemdate = :toDate then gi.credit else 0 end) as todayCrd 
                        from subsb bac 
                            left join 
                            genlditem  gi on gi.accountid= :accid and gi.subsbid=bac.id 
                        where bac.dscrm='ba' and gi.itemdate <= :toDate 
                        group by bac.id 
                        ) brTurn on brTurn.id=ba.id 
                        left join 
                        (select 
                            bac.id,
                            sum(rpd.amount) amt 
                        from subsb bac 
                            join RcvChqEvent che on che.subsbid = bac.id 
                            join RcvPayDoc rpd on che.chqid=rpd.id
                            join RcvPayMethod m on rpd.MethodID=m.id
                            where bac.dscrm='ba'
                            and che.EventType='T'
                            and not exists (select * from GenericDoc chedrv where chedrv.RefDocID = che.id  and chedrv.DocDate <= :toDate)
                            and rpd.duedate > '0/0/0' and rpd.duedate <= :toDate    
                            and m.Side=1 and m.MethodType=2 and rpd.status=:ChqStatus
                            group by bac.id
                        ) rcvChq on rcvChq.id = ba.id
                        left join
                        (select 
                            bac.id,
                            sum(rpd.amount) amt 
                        from subsb bac 
                            join ChqDeck chd on chd.BankAccountID = bac.id 
                            join RcvPayDoc rpd on chd.id=rpd.ChqDeckID
                            join RcvPayMethod m on rpd.MethodID=m.id
                            where bac.dscrm='ba'
                            and not exists (select * from PayChqEvent pce join GenericDoc pcg on pce.id=pcg.id where pce.ChqId =rpd.id and pcg.DocDate <= :toDate)
                            and rpd.duedate > '0/0/0' and rpd.duedate <= :toDate    
                            and m.Side=2 and m.MethodType=2 and rpd.status=:PayChqStatus
                            group by bac.id
                        ) payChq on payChq.id = ba.id
                        where " + bankCnd + ") result " + having + " order by result.bnk , result.bacctype, result.bch  ";

            // Rows are read by position, so the indices below follow the select list order: 0
            // bank, 1 branch, 2 account number, 3 to 8 the amounts, 9 account type. NHibernate
            // takes the timeout in seconds.
            foreach (object[] row in session.Session.CreateSQLQuery(query).SetTimeout(1000).SetString("toDate", xDate)
            .SetInt32("accid", bankAccID)
            .SetInt32("ChqStatus", (int)ERcvPayDocDueableStatus.refer)
            .SetInt32("PayChqStatus", (int)ERcvPayDocDueableStatus.undelivered)
            .List())
            {
                // bnk is wrapped in isnull, so the parse always gets a number. If no bank is
                // found, bank?.Name is null and the concatenation treats it as empty, leaving only
                // the branch.
                int bankID = int.Parse(row[0].ToString());
                var bank = CPersistable.Get<CBank>(session, bankID);
                // Property names here must equal the field names bound in the AddColumn calls
                // below. payToday already includes paid cheques due, and inFlowAccToday carries
                // the received cheques due.
                var vm = new
                {
                    branchBank = bank?.Name + "  " + row[1],
                    accNo = " حساب ".Translate() + row[9].GetEnumDescription<EBankAccountType>() + row[2],
                    remainuntilToday = row[3],
                    rcvToday = row[4],
                    payToday = row[5],
                    remainToday = row[6],
                    inFlowAccToday = row[7],
                    sumRemain = row[8]
                };

                result.Add(vm);
            }

            var undeliveredChqSum = Convert.ToDouble(CPersistable.Get<double?, CRcvPayDocDueable>(session, new QueryParam
            {
                Select = "sum({0}.Amount)",
                Condition = Condition.Merge(
                    Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.rcv),
                    Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.cheque),
                    Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status", ERcvPayDocDueableStatus.undelivered))
            }));

            // Closed only here because the CBank lookups in the loop and the total query both need
            // the session open.
            session.Close();

            CReport2 report = new CReport2
            {
                Alignment = EAlignment.Top,
                ReportTitle =
                " گزارش وضعيت نقدينگي روزانه بانك‌ها ".Translate() + Environment.NewLine +
                " در تاريخ:".Translate() + xDate

            };

            report.SetHeaderFont(FontSize.medium);
            report.SetBodyFont(FontSize.medium);

            // Reserves an empty page-header cell anchored to the left of the data band.
            report.AddText("PageHeader", EReportCellType.TopReport, "", 40, 2, 12, ETextAnchor.DataBandLeft, ContentAlignment.MiddleCenter, false);
            report.AddColumn(EReportCellType.TopReport, "", "بانك و شعبه".Translate(), 30, false, "branchBank", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.TopReport, "", "حساب بانكي".Translate(), 50, false, "accNo", ContentAlignment.TopRight);
            report.AddColumn(EReportCellType.TopTotal, "", "موجودي تا امروز".Translate(), 20, false, "remainuntilToday", ContentAlignment.TopRight, false, true);
            report.AddColumn(EReportCellType.TopTotal, "", " دريافت هاي امروز ".Translate(), 20, false, "rcvToday", ContentAlignment.TopRight, false, true);
            report.AddColumn(EReportCellType.TopTotal, "", " پرداخت هاي امروز ".Translate(), 20, false, "payToday", ContentAlignment.TopRight, false, true);
            report.AddColumn(EReportCellType.TopTotal, "", " موجودي قطعي امروز ".Translate(), 20, false, "remainToday", ContentAlignment.TopRight, false, true);
            report.AddColumn(EReportCellType.TopTotal, "", " در جريان وصول تا امروز ".Translate(), 20, false, "inFlowAccToday", ContentAlignment.TopRight, false, true);
            report.AddColumn(EReportCellType.TopTotal, "", " جمع موجودي".Translate(), 20, false, "sumRemain", ContentAlignment.TopRight, false, true);
            // The footer pairs a label with the undelivered-cheque total; the widths are multiples
            // of 6 and the value cell uses the report's value font.
            report.AddText("reportFooter", EReportCellType.TopReport, "چك‌هاي نزد صندوق".Translate(), 23 * 6, 3, 45, ETextAnchor.PageLeft, ContentAlignment.MiddleCenter, true);
            report.AddText("reportFooter", EReportCellType.TopTotal, (undeliveredChqSum).ToString(), 15.5 * 6, 3, 40, ETextAnchor.PageLeft, ContentAlignment.MiddleRight, true).TextFont = report.ValueFont;

            // Portrait or landscape is chosen from the summed column widths, so this must come
            // after all AddColumn calls.
            report.SetPageOrientationByColumnsSize();
            report.DataSource = result;
            return report;
        }

        /// <summary>
        /// Merges the bank-account, account and document-status conditions and hands the query to
        /// the overload. It returns null only for an empty list; a null list still yields a report
        /// with a null DataSource.
        /// </summary>
        public CReport2 RptBankTurning(string xFromDate, string xToDate, int xDocStatus, bool xIsBrief, string xBankAccountsCnd, string xAccountsCnd, string xBriefStr, string xDocStatusStr)
        {
            // xDocStatus is a bitmask of EDocStatus tested against g.DocStatus, so several
            // statuses can be selected at once.
            string condition = Condition.Merge(xBankAccountsCnd, xAccountsCnd,
            Condition.MakeBitMask<EDocStatus>("g.DocStatus", xDocStatus));
            // Only a translated date-range phrase for the title, not SQL.
            string query = "از تاريخ {0} تا تاريخ {1}".Translate(xFromDate, xToDate);
            IList<ViewModel> list = Instance().RptBankTurning(condition, xFromDate, xToDate, xIsBrief);
            if (list != null && list.Count == 0)
                return null;
            CReport2 report = new CReport2
            {
                Alignment = EAlignment.Top,
                ReportTitle = "گزارش {0} گردش بانك‌ها {1} {2}".Translate(xBriefStr, query, xDocStatusStr)
            };
            // The brief form shows one row per bank. The detailed form groups by BankID under a
            // BankName header and lists each sub-account as its own row.
            if (xIsBrief)
                report.AddColumn(EReportCellType.TopReport, "", "بانك".Translate(), 30, false, "BankName", ContentAlignment.TopRight);
            else
            {
                report.AddGroup("BankID", "BankName", true, true);
                report.AddColumn(EReportCellType.TopReport, "", "حساب بانكي".Translate(), 70, false, "SubSbName", ContentAlignment.TopRight);
            }

            // The four amount columns pass true for both trailing flags, unlike RptDailyCash whose
            // totals pass false then true.
            report.AddColumn(EReportCellType.TopTotal, "", "مانده از قبل".Translate(), 25, false, "OldRemain", ContentAlignment.TopRight, true, true);
            report.AddColumn(EReportCellType.TopTotal, "", "بدهكار".Translate(), 25, false, "Debit", ContentAlignment.TopRight, true, true);
            report.AddColumn(EReportCellType.TopTotal, "", "بستانكار".Translate(), 25, false, "Credit", ContentAlignment.TopRight, true, true);
            report.AddColumn(EReportCellType.TopTotal, "", "مانده".Translate(), 25, false, "Remain", ContentAlignment.TopRight, true, true);
            report.SetPageOrientationByColumnsSize();
            report.DataSource = list;
            return report;
        }

        /// <summary>
        /// Lays out the cheques passed in. The column choice depends on the type: received cheques
        /// show DocNo and the payer's SubSbName, while paid cheques show ChqNo and the Reciever.
        /// </summary>
        public CReport2 RptDueChqs(ERcvPayType xChqType, string xToDate, bool xAutoMode, string title, IList<CChq> xList)
        {
            CReport2 result = new CReport2
            {
                ReportTitle = title + " در تاريخ ".Translate() + xToDate
            };

            // The row number comes from the data band's line counter, not from a property of the
            // cheque.
            result.AddColumn(EReportCellType.Line, "", "رديف".Translate(), 10, false, "dataBand.LineNumber", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.TopReport, "", "شماره".Translate(), 25, false,
                    xChqType == ERcvPayType.rcv ? "DocNo" : "ChqNo", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.TopReport, "", "سررسيد".Translate(), 20, false, "DueDate", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.TopReport, "", xChqType == ERcvPayType.pay ? "گيرنده".Translate() : "پرداخت كننده".Translate(), 45, false,
                    xChqType == ERcvPayType.pay ? "Reciever" : "SubSbName", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.TopReport, "", "بانك".Translate(), 20, false, "Bank", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.TopReport, "", "شعبه".Translate(), 30, false, "Branch", ContentAlignment.TopRight);
            result.AddColumn(EReportCellType.TopTotal, "", "مبلغ".Translate(), 35, false, "Amount", ContentAlignment.TopRight, false, true);
            result.DataSource = xList;
            return result;
        }

        /// <summary>
        /// Selects cheques of the given side whose due date is on or before xToDate. Received
        /// cheques match status undelivered or refer; paid cheques match only undelivered. The
        /// results are narrowed by the user and doc-kind conditions on the cheque's generic
        /// document and sorted by due date.
        /// </summary>
        public IList<CChq> RptDueChqsGetList(ERcvPayType xChqType, string xToDate)
        {
            bool isRcv = (xChqType == ERcvPayType.rcv);
            var destDocCondition = (
                isRcv ? Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.rcv)
                        : Condition.MakeBitMask<ERcvPayMethodSide>("{0}.Method.Side", ERcvPayMethodSide.payment));

            // For each side one status condition is null, so Merge receives a null in the slot of
            // the branch not taken. The order clause is appended after merging so it stays at the
            // end of the condition text.
            return CPersistable.GetList<CChq>(
                    Condition.Merge(destDocCondition,
                                    Condition.MakeBitMask<ERcvPayMethodType>("{0}.Method.MethodType", ERcvPayMethodType.cheque),
                                    Condition.MakeLessThanOrEqual("{0}.DueDate", xToDate),
                                    isRcv ? Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status",
                                    ERcvPayDocDueableStatus.undelivered, ERcvPayDocDueableStatus.refer) : null,
                                    !isRcv ? Condition.MakeBitMask<ERcvPayDocDueableStatus>("{0}.Status",
                                    ERcvPayDocDueableStatus.undelivered) : null,
                                    CGenericDoc.UserCondition("{0}.GenericDoc"),
                                    AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind")) + " order by {0}.DueDate");
        }

        /// <summary>
        /// Combines up to two sources of receipts credited to bank accounts within the date range:
        /// collected cheques and bank-cash receipts. xBankID narrows both to one account. It
        /// returns null when neither source yields rows.
        /// </summary>
        public CReport2 RptBankCollect(string xFromDate, string xToDate, bool xIsCheq, bool xIsRcvBankCash, int xBankID)
        {
            List<ViewModel> vmList = new List<ViewModel>();

            if (xIsCheq)
            {
                string condition = Condition.Merge(
                    Condition.MakeBitMask<ERcvPayMethodSide>("m.Side", ERcvPayMethodSide.rcv),
                    Condition.MakeBitMask<ERcvPayMethodType>("m.MethodType", ERcvPayMethodType.cheque),
                    Condition.Make("gd.DocDate", xFromDate, xToDate),
                    Condition.MakeNumeric("bnkAcc", xBankID));

                // The aliases become ViewModel keys; SubSbID and DocDate are used later for
                // sorting and grouping, and the rest feed the columns.
                IList<ViewModel> vmChqList = CPersistable.GetList<ViewModel, CChqCollect>(new QueryParam
                {
                    Select = @"gd.DocDate as DocDate, 
                    rpd.DocNo as DocNo,
                    rpd.Amount as Amount, 
                    gd.Comments as Comments, 
                    bnkAcc.ID as SubSbID,
                    bnkAcc.Name as SubSbName",
                    Join = @"join {0}.GenericDoc gd
                    join {0}.Chq rpd
                    join rpd.Method m
                    join {0}.SubSb bnkAcc",
                    Condition = condition + " order by bnkAcc.ID, gd.DocDate",
                    ResultTransformer = new AliasToViewModelResultTransformer()
                });

                vmList.AddRange(vmChqList);
            }

            if (xIsRcvBankCash)
            {
                string condition = Condition.Merge(
                    Condition.MakeBitMask<ERcvPayMethodSide>("m.Side", ERcvPayMethodSide.rcv),
                    Condition.MakeBitMask<ERcvPayMethodType>("m.MethodType", ERcvPayMethodType.bankCash),
                    Condition.Make("gd.DocDate", xFromDate, xToDate),
                    Condition.MakeNumeric("bnkAcc", xBankID));

                IList<ViewModel> vmRpdList = CPersistable.GetList<ViewModel, CRcvPayDocGeneral>(new QueryParam
                {
                    Select = @"gd.DocDate as DocDate, 
                    {0}.DocNo as DocNo,
                    {0}.Amount as Amount, 
                    {0}.Comments as Comments, 
                    bnkAcc.ID as SubSbID,
                    bnkAcc.Name as SubSbName",
                    Join = @"join {0}.GenericDoc gd
                    join {0}.Method m
                    join {0}.SubSb bnkAcc",
                    Condition = condition + " order by bnkAcc.ID, gd.DocDate",
                    ResultTransformer = new AliasToViewModelResultTransformer()
                });

                // Captured before appending, because each query is sorted by account and date on
                // its own but their concatenation is not. Example: cheque rows for accounts 5 and
                // 7 followed by a bank-cash row for account 5 are re-sorted so both account 5 rows
                // sit together, giving one group per account.
                bool anyChq = vmList.Any();

                vmList.AddRange(vmRpdList);

                // if both parents has been fetched so we should sort the result
                if (anyChq)
                    vmList = vmList.OrderBy(vm => vm["SubSbID"]).ThenBy(vm => vm["DocDate"]).ToList();
            }

            // Also covers the case where both flags are false.
            if (!vmList.Any())
                return null;

            CReport2 report = new CReport2("RcvPayRpts")
            {
                ReportTitle = "گزارش اسناد وصولي نزد بانك".Translate(),
                Alignment = EAlignment.Top
            };

            // Appends a second title line with the collection date range, joined only when
            // non-empty.
            report.ReportTitle = CalrenorString.ConcatNonEmpty(
                Environment.NewLine,
                report.ReportTitle,
                CalrenorString.FromToStr(
                    "تاريخ وصول".Translate(), xFromDate, xToDate));

            int row = 1;

            // Groups by bank account, and PagingGroupIndex 0 refers to this first group, so each
            // account starts on a new page.
            report.AddGroup("SubSbID", "SubSbName");

            report.PagingGroupIndex = 0; // page break group header per account


            // row is post-incremented here, so the header text goes in row 1.
            report.AddText("PageHeader", EReportCellType.TopReport, "", 40, row++, 12, ETextAnchor.DataBandLeft, ContentAlignment.MiddleRight, false);
            report.AddColumn(EReportCellType.TopReport, "", "تاريخ وصول".Translate(), 30, false, "DocDate", ContentAlignment.MiddleCenter);
            report.AddColumn(EReportCellType.TopReport, "", "شماره".Translate(), 20, false, "DocNo", ContentAlignment.MiddleRight);
            report.AddColumn(EReportCellType.TopReport, "", "شرح".Translate(), 110, false, "Comments", ContentAlignment.MiddleRight);
            // Only the amount column is totalled, per group and for the whole report.
            report.AddColumn(EReportCellType.TopTotal, "", "مبلغ".Translate(), 30, false, "Amount", ContentAlignment.MiddleRight, true, true);
            report.DataSource = vmList;
            return report;
        }

        #endregion
    }
}
