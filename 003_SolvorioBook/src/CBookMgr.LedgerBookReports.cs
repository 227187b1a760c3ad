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
            
            string backb = Condition.Merge(CGenLdItem.GetUserCondition("genLdItem"), Condition.MakeBitMask<EDocStatus>("genLdItem.GenericDoc.DocStatus", xDocStatus), xPlaceCondition , CalrenorOther.Format(xDocKindCnd, "genLdItem.GenericDoc.DocKind"), AccessMgr.Instance().GetDocKindCondition("genLdItem.GenericDoc.DocKind"));

            // Opening-balance filter. With a starting document number it takes every item up to
            // the end date whose GenNo is below that number; otherwise it takes every item dated
            // before the start date. Both forms also apply the shared filters in backb.
            string oldbackb = xStartGenNo > 0 ? Condition.Merge(Condition.MakeLessThanOrEqual("genLdItem.ItemDate", xEndDocDate),  Condition.MakeNumericLessThan("genLdItem.GenericDoc.GenNo", xStartGenNo), backb) : Condition.Merge(Condition.MakeLessThan("genLdItem.ItemDate", xStartDocDate), backb, true);
            // Period filter: items dated between the start and end date, plus the shared user,
            // status, place and document-kind filters.
            string backbb = Condition.Merge(Condition.Make("genLdItem.ItemDate", xStartDocDate, xEndDocDate), backb, true);
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                backbb = Condition.Merge(backbb, Condition.MakeNumeric("genLdItem.GenericDoc.GenNo", xStartGenNo.ToString(), xEndGenNo.ToString()), true);
            }
            List<CAccountBookItem> xResultData = new List<CAccountBookItem>();
            DBSession session = new DBSession(false, true);
            // With no account condition, only accounts whose parent has no parent are listed, and
            // each one covers its whole cluster through GetClusterCondition below.
            xAccCnd = " where " + (CalrenorOther.Empty(xAccCnd) ? "acc.Parent.Parent is null" : xAccCnd);
            IList<CAccount> accounts = session.GetList<CAccount>("from CAccount acc " + xAccCnd+ " order by ltrim(acc.Code)");
            int lineNumber = 1;
            foreach (CAccount xAccount in accounts)
            {
                // The running balance restarts at zero for each account, so Remain never carries
                // over from one account to the next.
                double remain = 0;
                string accountCond = xAccount.GetClusterCondition("genLdItem.Account");
                string accountUserCond = " Where " + Condition.Merge(backbb, accountCond);

                string oldaccountUserCond = " Where " + Condition.Merge(oldbackb, accountCond);

                string oldParam = "select sum(genLdItem.Debit), sum(genLdItem.Credit)";
                oldParam += " from CGenLdItem  genLdItem";
                oldParam += oldaccountUserCond;
                // Rows are keyed by the generic document number when UseGenNo is on and by the
                // ledger document number otherwise. The same field is used for grouping and
                // ordering.
                string groupField = CKernelMgr.Instance().UseGenNo > 0 ? "genLdItem.GenericDoc.GenNo" : "genLdItem.GenLd.GenLdNo";
                string hql = @"select 
                    {0}(genLdItem.Debit), {0}(genLdItem.Credit), {1} , genLdItem.ItemDate, {2}(genLdItem.Dsc), {3} 
                    from CGenLdItem genLdItem {4} order by genLdItem.ItemDate, {5}";
               
                // Aggregate mode merges the items of one document, date and side into one row.
                // Column 5 then holds the merged item count, which decides the description below.
                if (xIsAggregate)
                {
                   hql = string.Format(hql, "sum"                   /*0*/, groupField                             /*1*/
                       , "max", "count(*)"                          /*2,3 */, accountUserCond + " group by " + groupField + ",genLdItem.ItemDate, genLdItem.IsCredit" /*4*/, groupField + ", genLdItem.IsCredit" /*5*/);
                }
                else
                {
                    // In detail mode column 5 is the literal 1, so every row takes the single-item
                    // description.
                    hql = string.Format(hql, ""                        /*0*/, groupField                             /*1*/
                        , "", "1"                                /*2,3 */, accountUserCond               /*4*/, groupField                             /*5*/);                   
                }


                IList xList = session.GetList(hql);
                IList oldxList = session.GetList(oldParam);

                // Opening balances are skipped when xShowOldRemain is false, when the query
                // returns no row, or when its sums are null.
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
                        // The opening row shows only the net amount, on the larger side. For
                        // example, debit 500 and credit 200 give Debit 300, Credit 0 and Remain
                        // 300. Equal totals produce no row at all, because of the check above.
                        lastbook.Debit = oldDebitOfAccount > oldCreditOfAccount ? oldDebitOfAccount - oldCreditOfAccount : 0;
                        lastbook.Credit = oldCreditOfAccount > oldDebitOfAccount ? oldCreditOfAccount - oldDebitOfAccount : 0;
                        remain += lastbook.Debit - lastbook.Credit;
                        lastbook.Remain = remain;
                        xResultData.Add(lastbook);
                    }
                }

                foreach (Array xArray in xList)
                {
                    // A count of 1 uses BriefGenLdDsc. Any larger count is passed to
                    // GetBriefGenLdDsc.
                    int descIndex = Int32.Parse(xArray.GetValue(5).ToString());                    
                    CAccountBookItem book = new CAccountBookItem()
                    {
                        RowNo = lineNumber++,
                        AccountID = xAccount.ID,
                        AcountCodeName = xAccount.AccountCodeName,
                        Debit = (double)xArray.GetValue(0),
                        Credit = (double)xArray.GetValue(1),
                        GenLdNo = (int)xArray.GetValue(2),
                        DocDate = (string)xArray.GetValue(3),

                        Dsc = descIndex == 1 ? CKernelMgr.Instance().BriefGenLdDsc : CKernelMgr.Instance().GetBriefGenLdDsc(descIndex)
                    };
                    // Remain is the running debit-minus-credit balance within the current account,
                    // including the opening row.
                    remain += book.Debit - book.Credit;
                    book.Remain = remain;
                    xResultData.Add(book);
                }
            }
            session.Close();
            return xResultData;
        }

        public CReport2 GetRptLedgerBook(string xTitle, string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, int xDocStatus, int xLinePerPage, string xPlaceCnd =null, string xPlaceConditionTitle = null, string xAccCnd = null, bool xIsAggregate = false, bool xShowOldRemain = true, string xDocKindCnd ="", IList<CAccountBookItem> xResultData =null)
        {
            if (xResultData == null)
            {
                xResultData = GetRptLedgerBookData(xStartDocDate, xEndDocDate, xStartGenNo, xEndGenNo, xDocStatus, xPlaceCnd, xPlaceConditionTitle, xAccCnd, xIsAggregate, xShowOldRemain, xDocKindCnd);
            }
            string firstHeaderText = "از تاريخ ".Translate() + xStartDocDate + " تا ".Translate() + xEndDocDate;
            string secoendHeaderText = "";
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                firstHeaderText += (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "")
                    + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
            }
            if (xDocStatus > 0)
            {
                secoendHeaderText = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            }
            firstHeaderText += xPlaceCnd == null ? "" : " " + xPlaceConditionTitle;
            CReport2 facelift = new CReport2("RptBooks");
            facelift.ReportTitle = xTitle;
            facelift.AddGroup("AccountID", "AcountCodeName", true, true);
            facelift.PagingGroupIndex = 0;
            // Report-level totals on the amount columns appear only when manual paging is off,
            // because paged output carries its own summary rows.
            bool isShow = xLinePerPage == 0;
            facelift.AddText("columnHeader", EReportCellType.TEXT, firstHeaderText, 0.0, 1, facelift.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(secoendHeaderText))
            {
                facelift.AddText("columnHeader", EReportCellType.TEXT, secoendHeaderText, 0.0, 2, facelift.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            }
           facelift.AddColumn(EReportCellType.INTEGER, "", "رديف".Translate(), 10, false, "RowNo", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.INTEGER, "", "سند".Translate(), 13, false, "GenLdNo", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.TEXT, "", "تاريخ".Translate(), 20, false, "DocDate", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.TEXT, "", "شرح".Translate(), 50, true, "Dsc", ContentAlignment.TopRight, false, false);
            facelift.IncRemainColumnIndex = facelift.AddColumn(EReportCellType.AMOUNT, "", "بدهكار".Translate(), 30, false, "Debit", ContentAlignment.TopRight, isShow, isShow);
            facelift.DecRemainColumnIndex = facelift.AddColumn(EReportCellType.AMOUNT, "", "بستانكار".Translate(), 30, false, "Credit", ContentAlignment.TopRight, isShow, isShow);
            facelift.RemainColumnIndex = facelift.AddColumn(EReportCellType.AMOUNT, "", "مانده".Translate(), 30, false, "Remain", ContentAlignment.TopRight, isShow, isShow);
            if (xLinePerPage > 0)
            {
                // One line per page is reserved on top of xLinePerPage for the inserted summary
                // row.
                facelift.LinePerPage = xLinePerPage + 1;
                double sumDebit = 0;
                double sumCredit = 0;
                List<CAccountBookItem> tempResult = new List<CAccountBookItem>();
                tempResult.AddRange(xResultData);
                int rowIndex__1 = 0;
                bool reset = false;
                CAccountBookItem preAccountBook = tempResult.Count > 0 ? tempResult[0] : null;
                CAccountBookItem preGropuBook = null;
                int addedcount = 0;
                // The loop walks a copy while inserting into xResultData. addedcount tracks where
                // the current row now sits in xResultData: its original index plus the summary
                // rows inserted so far.
                for (int rowIndex__0 = 0; rowIndex__0 < tempResult.Count; rowIndex__0++)
                {
                    CAccountBookItem curBook = tempResult[rowIndex__0];
                    // reset is true on the first row of a new account. That row is kept out of the
                    // previous account's sums and becomes the start of the new sums below.
                    reset = preAccountBook.AccountID != curBook.AccountID;
                    if (reset)
                    {
                        rowIndex__1 = 0;
                    }
                    else
                    {
                        sumDebit += curBook.Debit;
                        sumCredit += curBook.Credit;
                    }
                    // && binds tighter than ||. A summary fires at an in-account page break, on an
                    // account change, or on the last row. With xLinePerPage 10, the in-account
                    // breaks fall at rowIndex__1 9, 19, 29 and so on.
                    if (rowIndex__1 != 0 && (((rowIndex__1) + 1) % xLinePerPage) == 0 || reset || rowIndex__0 == (tempResult.Count - 1))
                    {

                        // On an account change the summary closes the previous account, so it
                        // takes that account's identity and last running balance.
                        CAccountBookItem refBook = reset ? preAccountBook : curBook;
                        // This guard stops a second summary for the same reference row.
                        if (preGropuBook != refBook)
                        {
                            preGropuBook = refBook;
                            CAccountBookItem summerBook = new CAccountBookItem()
                            {
                                AccountID = refBook.AccountID,
                                AcountCodeName = refBook.AcountCodeName,
                                Remain = refBook.Remain,
                
                            };
                            summerBook.Debit = sumDebit;
                            summerBook.Credit = sumCredit;
                            summerBook.Dsc = "جمع";
                            // On an account change the summary goes before the current row.
                            // Otherwise it goes after it.
                            xResultData.Insert(reset ? addedcount : addedcount + 1, summerBook);
                            addedcount++;
                        }
                    }

                    if (reset)
                    {
                        // The new account's sums start from its first row, which the else branch
                        // above did not add.
                        sumDebit = curBook.Debit;
                        sumCredit = curBook.Credit;
                    }
                    rowIndex__1++;
                    addedcount++;
                    preAccountBook = curBook;
                }
            }
            facelift.DataSource = xResultData;
            return facelift;
        }

        public IList<CBilanItem> GetRptBriefGenLdData(string xStartDocDate, string xEndDocDate, int xStartGenNo, int xEndGenNo, int xDocStatus = 0)
        {
            DBSession session = new DBSession(false, true);

            List<CBilanItem> xResultData = new List<CBilanItem>();

            string xHQLFilter = "";
            xHQLFilter = " and a.Parent.Parent is null";
            xHQLFilter += " order by ltrim(a.Code)";
            // Only accounts with positive IDs whose parent has no parent are listed.
            IList xAccounts = session.GetList("select a from CAccount a where a.ID > 0 " + xHQLFilter);
            string userCondition = Condition.Make("d.DocDate", xStartDocDate, xEndDocDate);
            // The document-number range is added only when either bound is non-zero.
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                userCondition = Condition.Merge(userCondition,
                 Condition.MakeNumeric("d.GenNo", xStartGenNo.ToString(), xEndGenNo.ToString()), true);
            }
            IList<CAccTurn> xAccTurns = CKernelMgr.Instance().GetAccTurns(EAccountType.NORMAL, userCondition, xDocStatus);
            // Turnovers for accounts not in the list are dropped. Each matched account yields
            // separate debit and credit rows, and only for the sides that are positive.
            foreach (CAccTurn xAccTurn in xAccTurns)
            {
                foreach (CAccount account in xAccounts)
                {
                    if (account.ID == xAccTurn.AccID)
                    {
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
            string secoendHeaderText = "";
            if (xStartGenNo != 0 || xEndGenNo != 0)
            {
                firstHeaderText += (xStartGenNo > 0 ? " از سند ".Translate() + xStartGenNo.ToString() : "")
                    + (xEndGenNo > 0 ? " تا سند ".Translate() + xEndGenNo.ToString() : "");
            }
            if (xDocStatus > 0)
            {
                secoendHeaderText = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);
            }
            CReport2 facelift = new CReport2("RptBooks");
            facelift.ReportTitle = xTitle;
            facelift.SetHeaderFont(FontSize.LARGE);
            facelift.Orientation = Stimulsoft.Report.Components.StiPageOrientation.Portrait;
            facelift.SetHeaderFont(FontSize.MEDIUM);
            facelift.SetBodyFont(FontSize.MEDIUM);
            facelift.AddColumn(EReportCellType.CODE, "", "رديف".Translate(), 9, false, "LineNumber", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.CODE, "", "كد حساب".Translate(), 18, false, "AccountCode", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.TEXT, "", "عنوان حساب".Translate(), 50, true, "AccountName", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.AMOUNT, "گردش طي دوره".Translate(), "بدهكار".Translate(), 35, false, "CurDebit", ContentAlignment.TopRight, false, true);
            facelift.AddColumn(EReportCellType.AMOUNT, "گردش طي دوره".Translate(), "بستانكار".Translate(), 35, false, "CurCredit", ContentAlignment.TopRight, false, true);
            int tmp = 0;
            facelift.AddText("columnHeader", EReportCellType.TEXT, firstHeaderText, 0.0, ++tmp, facelift.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(secoendHeaderText))
            {
                facelift.AddText("columnHeader", EReportCellType.TEXT, secoendHeaderText, 0.0, ++tmp, facelift.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            }
            facelift.DataSource = xData;
            return facelift;
        }

        public IList<CSummarizeDailyItem> RptDailyGenLdItemSummarizedData(int xFromDocNo, int xToDocNo, string xFromDocDate, string xToDocDate, int xDocStatus, string xPlaceCnd, bool xGaped, string xDocKindCondition)
        {
            // The date range and user condition always apply. The other filters are added only
            // when set.
            string backb = Condition.Merge(CGenLdItem.GetUserCondition("g"), Condition.Make("g.ItemDate", xFromDocDate, xToDocDate));
            if (xFromDocNo != 0 || xToDocNo != 0)
            {
                backb = Condition.Merge(backb, Condition.MakeNumeric("g.GenericDoc.GenNo", xFromDocNo.ToString(), xToDocNo.ToString()));
            }
            if (xDocStatus > 0)
            {
                // The status is a bit mask: a document matches if it shares any bit with
                // xDocStatus.
                backb = Condition.Merge(backb, "g.GenericDoc.DocStatus & " + xDocStatus.ToString() + " >0");
            }
            if (!CalrenorOther.Empty(xPlaceCnd))
            {
                backb = Condition.Merge(backb, xPlaceCnd);
            }
            if (!CalrenorOther.Empty(xDocKindCondition))
            {
                // xDocKindCondition is a format string whose {0} is replaced by the document-kind
                // path.
                backb = Condition.Merge(backb, String.Format(xDocKindCondition,  "g.GenericDoc.DocKind"));
            }
            DBSession session = new DBSession(false, true);
            if (!CalrenorOther.Empty(backb))
            {
                backb = " Where " + backb;
            }
            string hql = @"select g";
            hql += " from CGenLdItem g";
            hql += backb;
            // Rows are ordered by date, then document, then account, so items that merge arrive
            // together.
            hql += " order by g.ItemDate, g.GenericDoc.ID, g.Account.ID";
            IList xGenLdItems = session.GetList(hql);
            session.Close();
            List<CSummarizeDailyItem> xResultData = new List<CSummarizeDailyItem>();
            bool useGenNo = CKernelMgr.Instance().UseGenNo > 0;
            
            foreach (CGenLdItem xItem in xGenLdItems)
            {
                // The merge key is date, then side ("1" credit, "0" debit), then document number
                // padded to 10 digits, then ledger ID padded to 10 digits. For example, a credit
                // on document 25 with ledger 7 gives the date followed by "1", "0000000025" and
                // "0000000007". Padding keeps 1 followed by 23 distinct from 12 followed by 3.
                string compKey = xItem.ItemDate + (xItem.IsCredit ? "1" : "0") +
                   CalrenorString.StrZero(useGenNo ? xItem.GenericDoc.GenNo : xItem.GenLd.GenLdNo, 10) + CalrenorString.StrZero(xItem.Account.Ledger.ID, 10);
                CSummarizeDailyItem compared = null;
                // This is a linear scan over all rows built so far, so the cost grows with the
                // square of the row count.
                foreach (CSummarizeDailyItem xDailyItem in xResultData)
                {
                     if (xDailyItem.ItemDate + (xDailyItem.IsCredit ? "1" : "0") + CalrenorString.StrZero(xDailyItem.DocNo, 10) + CalrenorString.StrZero(xDailyItem.AccountID,10) == compKey)
                    {
                        compared = xDailyItem;
                        break;
                    }
                }
                if (compared == null)
                {
                    compared = new CSummarizeDailyItem();
                    // Items are summarised at the account's Ledger level, not at the posting
                    // account.
                    compared.AccountCode = xItem.Account.Ledger.Code;
                    compared.AccountID = xItem.Account.Ledger.ID;
                    compared.AccountCodeName = xItem.Account.Ledger.AccountCodeName;
                    compared.DocNo = useGenNo ? xItem.GenericDoc.GenNo : xItem.GenLd.GenLdNo;
                    compared.ItemDate = xItem.ItemDate;
                    compared.GroupDate = xItem.ItemDate;
                    xResultData.Add(compared);
                }
                compared.Debit += xItem.Debit;
                compared.Credit += xItem.Credit;
            }
            xResultData.Sort(new CSummarizeDailyItemComparer());
            // Gapped mode inserts a tagged separator row wherever the document number changes,
            // plus one at the very end. newaddededİndex tracks positions in xResultData as rows
            // shift.
            if (xGaped)
            {
                List<CSummarizeDailyItem> temp = new List<CSummarizeDailyItem>();
                temp.AddRange(xResultData);
                int newaddededİndex = -1;
                int preGenNo = temp.Count > 0 ? temp[0].DocNo : 0;
                for (int i = 0; i < temp.Count; i++)
                {
                    newaddededİndex++;
                    CSummarizeDailyItem ass = temp[i];
                    if (ass.DocNo != preGenNo)
                    {
                        preGenNo = ass.DocNo;
                        CSummarizeDailyItem shareed = new CSummarizeDailyItem();
                        shareed.AccountCodeName = "به شرح  سند حسابداري";
                        shareed.GroupDate = ass.GroupDate;
                        shareed.Taged = true;
                        xResultData.Insert(newaddededİndex, shareed);
                        newaddededİndex++;
                    }
                }
                if (temp.Count > 0)
                {
                    CSummarizeDailyItem shareed = new CSummarizeDailyItem();
                    shareed.AccountCodeName = "به شرح  سند حسابداري";
                    shareed.GroupDate = temp[temp.Count - 1].GroupDate;
                    shareed.Taged = true;
                    xResultData.Insert(++newaddededİndex, shareed);
                }
            }
            // Row numbers are assigned after the separators are inserted, so separators are
            // numbered too.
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
                // Data is built only when none was passed in. Passed-in data must already include
                // any separator rows.
                xData = Instance().RptDailyGenLdItemSummarizedData(xFromDocNo, xToDocNo, xFromDocDate, xToDocDate, xDocStatus, xPlaceCnd, xGaped, xDocKindCnd);
            }
            string firstHeaderText;
            string secoendHeaderText = "";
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
                firstHeaderText += " از سند ".Translate() + xFromDocNo.ToString() + " تا ".Translate() + xToDocNo.ToString();
            }
            if (xDocStatus > 0)
            {
                secoendHeaderText = "وضعيت : ".Translate() + AccountLib.GetFarsiBitwiseStatus(xDocStatus);                
            }
            if (!CalrenorOther.Empty(xPlaceTitle))
            {
                secoendHeaderText += xPlaceTitle;
            }
            CReport2 facelift = new CReport2("RptBooks");
            facelift.ReportTitle = xTitle;
            facelift.SetHeaderFont(FontSize.MEDIUM);
            facelift.SetBodyFont(FontSize.LARGE);
            int fontAdj = 25;
            facelift.SetHeaderFont(FontSize.LARGE);
            facelift.SetBodyFont(FontSize.SMALL);
            // Grouping by date applies only when the range spans more than one date and grouping
            // is requested.
            if (xFromDocDate != xToDocDate && xGrouped)
            {
                facelift.AddGroup("GroupDate", "GroupDate", true, true);
                facelift.PagingGroupIndex = 0;
            }
                if (xLinePerPage > 0)
            {
                facelift.LinePerPage = xLinePerPage + 1;
                double sumDebit = 0;
                double sumCredit = 0;
                List<CSummarizeDailyItem> tempResult = new List<CSummarizeDailyItem>();
                tempResult.AddRange(xData);
                // rowIndex__1 follows the current row's position in xData, counting the summary
                // rows already inserted.
                int rowIndex__1 = -1;
                for (int rowIndex__0 = 0; rowIndex__0 < tempResult.Count; rowIndex__0++)
                {
                    rowIndex__1++;
                    CSummarizeDailyItem current = tempResult[rowIndex__0];

                    // The sums are never reset, so each summary row is a running total from the
                    // first row, not a per-page total.
                    sumDebit += current.Debit;
                    sumCredit += current.Credit;
                    // Unlike the ledger book, this break test uses the overall row index. With
                    // xLinePerPage 10, summaries follow rows 9, 19 and so on, plus the last row.
                    if (rowIndex__0 != 0 && (((rowIndex__0) + 1) % xLinePerPage) == 0 || rowIndex__0 == (tempResult.Count - 1))
                    {


                        
                        CSummarizeDailyItem summarizeItem = new CSummarizeDailyItem();
                        summarizeItem.Debit = sumDebit;
                        summarizeItem.Credit = sumCredit;
                        summarizeItem.AccountCodeName = "جمع";
                        rowIndex__1++;
                        xData.Insert(rowIndex__1, summarizeItem);
                    }
                }
            }
            facelift.AddText("columnHeader", EReportCellType.TEXT, firstHeaderText, 0.0, 1, facelift.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            if (!CalrenorOther.Empty(secoendHeaderText))
            {
                facelift.AddText("columnHeader", EReportCellType.TEXT, secoendHeaderText, 0.0, 2, facelift.PageWidth, ETextAnchor.CENTER, ContentAlignment.TopCenter, false);
            }
            facelift.AddColumn(EReportCellType.INTEGER, "", "رديف".Translate(), 10, false, "RowNo", ContentAlignment.TopRight, false, false);
            // When grouped, the group header carries the date, so the date column is added only
            // when there are no groups.
            if (facelift.Groups.Count == 0)
            {
                facelift.AddColumn(EReportCellType.TEXT, "", "تاريخ".Translate(), 21, false, "ItemDate", ContentAlignment.TopRight, false, false);
            }
            facelift.AddColumn(EReportCellType.INTEGER, "", "سند".Translate(), 13, false, "DocNo", ContentAlignment.TopRight, false, false);
            facelift.AddColumn(EReportCellType.TEXT, "", "كل".Translate(), 32, true, "AccountCodeName", ContentAlignment.TopRight, false, false);
            // Column totals show only without manual paging, which has its own summary rows.
            facelift.AddColumn(EReportCellType.FLOAT22, "", "بدهكار".Translate(), fontAdj + 4, false, "Debit", ContentAlignment.TopRight, xLinePerPage == 0, xLinePerPage == 0);
            facelift.AddColumn(EReportCellType.FLOAT22, "", "بستانكار".Translate(), fontAdj + 4, false, "Credit", ContentAlignment.TopRight, xLinePerPage == 0, xLinePerPage == 0);
            // Tagged rows, such as the separators, get this background colour.
            foreach(CReportColumn2 xColumn in facelift.Columns)
            {
                xColumn.TagedBackColor = Color.WhiteSmoke;
            }
            facelift.DataSource = xData;
            return facelift;
        }
    }
}
