/*
 * Moves journal items from one account and its sub-ledger, center, project and place to another,
 * and builds journal item and balance data for reports. ChangeJournalAccounts checks the date
 * range and the destination's dimensions, then picks the journals in the range that hold matching
 * items. It edits those items in one DBSession and commits once, after every journal has been
 * saved. BriefJournalItems folds items with the same journal, side and account dimensions into the
 * first such item and keeps a merge count in Tag. RptDtlBilanData runs two grouped HQL queries,
 * one for the opening balance and one for the period, and joins them into CBilanItem rows with
 * debit or credit remainders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Book {
    public partial class CBookMgr {
        /// <summary>
        /// حساب دفتر روزنامه
        /// </summary>
        public void ChangeJournalAccounts(string docNoCnd, string xFromDate, string xToDate, int xSrcAccountID, int xSrcSubSbID, int xSrcCenterID,
        int xSrcProjectID, int xSrcPlaceID, int xDestAccountID, int xDestSubSbID, int xDestCenterID, int xDestProjectID, int xDestPlaceID, bool throwErrorOnDraftDoc = true) {
            // Both dates must pass CalrenorDateTime.ValidDate; a missing bound stops the run
            // before any database query.
            if (!CalrenorDateTime.ValidDate(xFromDate, null) || !CalrenorDateTime.ValidDate(xToDate, null)) {
                throw new Exception("محدوده  تاريخ تعيين نشده است!".Translate());
            }
            // The four dimension IDs go in the same order for source and destination, so
            // SequenceEqual compares them position by position; code below treats zero as not
            // given.
            var srcParts = new int[] { xSrcSubSbID, xSrcCenterID, xSrcProjectID, xSrcPlaceID };
            var destParts = new int[] { xDestSubSbID, xDestCenterID, xDestProjectID, xDestPlaceID };
            // Refuses a move onto itself. For example, source (account 12, sub-ledger 3, rest 0)
            // and destination (12, 3, 0, 0, 0) throw, while changing only the center passes.
            if (xSrcAccountID == xDestAccountID && srcParts.SequenceEqual(destParts)) {
                throw new Exception("حساب هاي مبدا و مقصد يکسان هستند".Translate());
            }
            // A zero destination account means items keep their own accounts, so the checks below
            // must query the existing items' accounts instead of one loaded CAccount.
            var accDest = xDestAccountID == 0 ? null : CPersistable.Get<CAccount>(xDestAccountID);
            // اصلاح شرط حسابهاي مبدا
            var condNewSrcAccount = Condition.Merge("{0}.Account".MakeNumeric(xSrcAccountID),
            "{0}.SubSb".MakeNumeric(xSrcSubSbID),
            "{0}.Center".MakeNumeric(xSrcCenterID),
            "{0}.Project".MakeNumeric(xSrcProjectID),
            "{0}.Place".MakeNumeric(xSrcPlaceID));
            // اصلاح شرط اسناد
            var newDocCnd = Condition.Merge(docNoCnd, "{0}.GenericDoc.DocDate".Make(xFromDate, xToDate), true);
            // Without a destination account, each check asks whether any source item in the range
            // sits on an account whose flag conflicts with the requested change, and throws if one
            // does.
            if (accDest == null) {
                if (xDestSubSbID > 0) {
                    // A destination sub-ledger is refused when any matching item's account has
                    // HasSubSb = 0.
                    if (CPersistable.Exist<CJournalItem>(
                        Condition.Merge(condNewSrcAccount,
                        " {0}.Account.HasSubSb = 0", newDocCnd.Format("{0}.Journal")))) {
                        throw new CException("حساب معين مقصد تفصيلي ندارد!".Translate());
                    }
                }
                else if (xSrcSubSbID > 0 && CPersistable.Exist<CJournalItem>(
                    Condition.Merge(condNewSrcAccount, " {0}.Account.HasSubSb = 1", newDocCnd.Format("{0}.Journal")))) {
                    throw new CException("حساب معين مقصد تفصيلي دارد و تفصيلي تعيين نشده است!".Translate());
                }
                // Same pair of checks for the center, using HasCenter.
                if (xDestCenterID > 0) {
                    if (CPersistable.Exist<CJournalItem>(
                      Condition.Merge(condNewSrcAccount, " {0}.Account.HasCenter = 0", newDocCnd.Format("{0}.Journal")))) {
                        throw new CException("حساب معين مقصد مركزهزينه ندارد!".Translate());
                    }
                }
                else if (xSrcCenterID > 0 && CPersistable.Exist<CJournalItem>(
                 Condition.Merge(condNewSrcAccount, " {0}.Account.HasCenter = 1", newDocCnd.Format("{0}.Journal")))) {
                    throw new CException("حساب معين مقصد مركزهزينه دارد و مركزهزينه تعيين نشده است!".Translate());
                }
                // The HasProject = 0 query runs only when ProjectIsRequired is false; when it is
                // true, a destination project is accepted without that query.
                if (xDestProjectID > 0) {
                    if (!CKernelMgr.Instance().ProjectIsRequired && CPersistable.Exist<CJournalItem>(
                      Condition.Merge(condNewSrcAccount, "{0}.Account.HasProject = 0", newDocCnd.Format("{0}.Journal")))) {
                        throw new CException("حساب معين مقصد پروژه ندارد!".Translate());
                    }
                }
                else if (xSrcProjectID > 0) {
                    // Clearing a source project with no destination is refused outright when
                    // projects are required, whatever the items' accounts say; otherwise only
                    // items on accounts with HasProject = 1 block it.
                    if (CKernelMgr.Instance().ProjectIsRequired) {
                        throw new CException("پروژه اجباري است و پروژه مقصد تعيين نشده است!".Translate());
                    }
                    else if (CPersistable.Exist<CJournalItem>(
                    Condition.Merge(condNewSrcAccount, " {0}.Account.HasProject = 1", newDocCnd.Format("{0}.Journal")))) {
                        throw new CException("حساب معين مقصد پروژه دارد و پروژه تعيين نشده است!".Translate());
                    }
                }
            }
            else {
                // With a loaded destination account, its own HasSubSb, HasCenter and HasProject
                // flags decide directly; the 'has one but none given' case is raised only when a
                // source value is set and the destination value is zero.
                if (!accDest.HasSubSb && xDestSubSbID > 0) {
                    throw new CException("حساب معين مقصد تفصيلي ندارد!".Translate());
                }
                else if (accDest.HasSubSb && xSrcSubSbID != 0 && xDestSubSbID == 0) {
                    throw new CException("حساب معين مقصد تفصيلي دارد و تفصيلي تعيين نشده است!".Translate());
                }
                if (!accDest.HasCenter && xDestCenterID > 0) {
                    throw new CException("حساب معين مقصد مركز هزينه ندارد!".Translate());
                }
                else if (accDest.HasCenter && xSrcCenterID != 0 && xDestCenterID == 0) {
                    throw new CException("حساب معين مقصد مركز هزينه دارد و مركز هزينه تعيين نشده است!".Translate());
                }
                // In this branch projects get only the 'destination account has none' check.
                if (!accDest.HasProject && xDestProjectID > 0) {
                    throw new CException("حساب معين مقصد پروژه ندارد!".Translate());
                }
            }
            // When places are in use, clearing a source place without a destination place is
            // refused, in both branches above.
            if (CKernelMgr.Instance().UsePlace && xDestPlaceID == 0 && xSrcPlaceID > 0) {
                throw new CException("محل تعيين نشده است!".Translate());
            }
            // در اينجا فقط اسنادي از دفتر روزنامه بر مي گردند که داخل آنها
            // حساب هاي مبدا به کار رفته است
            newDocCnd = Condition.Merge(
             newDocCnd,
              Condition.Exists<CJournalItem>("{0}.Journal",
              condNewSrcAccount, "{0}", ""), true);
            var dbSess = new DBSession(false, true);
            try {
                // With throwErrorOnDraftDoc set, any selected journal whose DocStatus is above
                // Draft aborts the whole change, so in that mode only draft journals are edited.
                if(throwErrorOnDraftDoc && 
                    CPersistable.Exist<CJournal>(dbSess, Condition.Merge(newDocCnd, "{0}.GenericDoc.DocStatus".MakeNumericGreaterThan((int)EDocStatus.Draft), true))) {
                    // The session is closed before throwing; the finally block then sees IsOpen
                    // false and skips a second close.
                    dbSess.Close();
                    throw new CException("حساب مبدا در ثبت‌هاي مالي غير پيش نويس به كار رفته است".Translate());
                }
                IList<CJournal> journals = CPersistable.GetXList<CJournal>(dbSess, newDocCnd);
                // An empty result throws instead of returning with no changes made.
                if(journals?.Count <= 0) {
                    throw new CException("موردي يافت نشد".Translate());
                }                
                // Destination entities are read again through dbSess, so what is assigned to the
                // items comes from the same session that saves the journals; each zero ID yields
                // null.
                var accountNew = xDestAccountID == 0 ? null : CPersistable.Get<CAccount>(dbSess, xDestAccountID);
                var subSbNew = xDestSubSbID == 0 ? null : CPersistable.Get<CSubSb>(dbSess, xDestSubSbID);
                var centerNew = xDestCenterID == 0 ? null : CPersistable.Get<CCenter>(dbSess, xDestCenterID);
                var projectNew = xDestProjectID == 0 ? null : CPersistable.Get<CProject>(dbSess, xDestProjectID);
                var placeNew = xDestPlaceID == 0 ? null : CPersistable.Get<CPlace>(dbSess, xDestPlaceID);
                foreach (var j in journals) {
                   
                    foreach (var i in j.Items.Where(x => {
                          // In-memory source filter where zero means any value. Source (account 7,
                          // all else 0) picks every item on account 7, whatever its sub-ledger,
                          // center, project or place. Items in the same journal that don't match
                          // are left untouched.
                          if(xSrcAccountID == 0 || x.AccountID == xSrcAccountID) {
                                if(xSrcSubSbID == 0 || x.SubSbID == xSrcSubSbID) {
                                    if(xSrcCenterID == 0 || x.CenterID == xSrcCenterID) {
                                        if(xSrcProjectID == 0 || x.ProjectID == xSrcProjectID) {
                                            if(xSrcPlaceID == 0 || x.PlaceID == xSrcPlaceID) {
                                                return true;
                                            }
                                        }
                                    }
                                }
                            }
                            return false;
                        }).ToList()) {
                        // A zero destination account keeps each item's own account, and accountNew
                        // stays null, so the dimension rules below take the new values without an
                        // account check.
                        if(xDestAccountID != 0) {
                            i.Account = accountNew;
                        }
                        // A dimension is rewritten only when the source or the destination names
                        // it. With a source set and a zero destination, the new value is null and
                        // the dimension is cleared. Example: source sub-ledger 5 with destination
                        // 0 sets SubSb to null. If accountNew has HasSubSb false, SubSb is nulled
                        // even when a destination was given.
                        if(xSrcSubSbID != 0 || xDestSubSbID != 0) {
                            i.SubSb = (accountNew == null || accountNew.HasSubSb) ? subSbNew : null;
                        }
                        if (xSrcCenterID != 0 || xDestCenterID != 0) {
                            // Center and project are also nulled when UseCenter or UseProject is
                            // off; place is nulled when UsePlace is off.
                            i.Center = CKernelMgr.Instance().UseCenter && (accountNew == null || accountNew.HasCenter) ? centerNew : null;
                        }
                        if (xSrcProjectID != 0 || xDestProjectID != 0) {
                            i.Project = CKernelMgr.Instance().UseProject && (accountNew == null || accountNew.HasProject) ? projectNew : null;
                        }
                        if(xSrcPlaceID != 0 || xDestPlaceID != 0) {
                            i.Place = CKernelMgr.Instance().UsePlace ? placeNew : null;
                        }
                    }
                    // The flag is set on each journal just before its save in dbSess; Commit below
                    // is reached only after every journal has saved without throwing.
                    j.IgnoreCurrentYearValidation = true;
                    j.Save(dbSess);
                }
                dbSess.Commit();
            } finally {
                // Closes the session on every exit path, including a failed save, unless it was
                // already closed before the status throw.
                if (dbSess.Session.IsOpen) {
                dbSess.Close();
                }
            }
        }

        /// <summary>
        /// Folds items that share journal, debit or credit side, and all five account dimensions
        /// into the first such item, keeping first-seen order. Every element must be a CJournalItem
        /// or the foreach cast throws. Kept items are the caller's own objects, so their Debit,
        /// Credit, Tag and Dsc change in place. Each item is compared with every kept one, so cost
        /// grows with input count times kept count.
        /// </summary>
        public IList<IGenLdItem> BriefJournalItems(IList<IGenLdItem> xJournalItems, bool xIgnoreSummarizeSingleItems) {
            var lst = new List<IGenLdItem>();
            foreach (CJournalItem i in new List<IGenLdItem>(xJournalItems)) {
                CJournalItem similar = null;
                foreach (CJournalItem j in lst) {
                    if (j.Journal.ID == i.Journal.ID && j.IsCredit == i.IsCredit
                    && CKernelMgr.GenAccountEqual(j.Account, i.Account)
                    && CKernelMgr.GenAccountEqual(j.SubSb, i.SubSb)
                    && CKernelMgr.GenAccountEqual(j.Place, i.Place)
                    && CKernelMgr.GenAccountEqual(j.Center, i.Center)
                    && CKernelMgr.GenAccountEqual(j.Project, i.Project)
                    ) {
                        similar = j;
                        break;
                    }
                }
                if (similar != null) { // found similar item
                    similar.Debit += i.Debit;
                    similar.Credit += i.Credit;
                    // Tag holds the number of folded items as a string. Null counts as 1, so the
                    // first merge writes "2" and the next "3", and Dsc is rebuilt from that count
                    // each time.
                    similar.Tag = ((similar.Tag == null ? 1 : ((long)similar.Tag.Val())) + 1).ToString();// برای اینکه مشخص باشد که این فاکتور خلاصه شده است
                    similar.Dsc = CKernelMgr.Instance().GetBriefGenLdDsc(((long)similar.Tag.Val()));
                }
                else {
                    lst.Add(i);
                }
            }
            // Unless single items are ignored, every kept item whose trimmed description does not
            // already start with BriefGenLdDsc is given GetBriefGenLdDsc(1).
            if (!xIgnoreSummarizeSingleItems) {
                //روي اقلام تک تک که فاکتورهاي يکي را خلاصه شده اند توضيحاتشان تغيير نکند و اين کار فقط روي فاکتورهايي که خلاصه شده اند انجام شود
                foreach (CJournalItem i in lst) {
                    if (!i.Dsc.Trim().StartsWith(CKernelMgr.Instance().BriefGenLdDsc)) {
                        i.Dsc = CKernelMgr.Instance().GetBriefGenLdDsc(1);
                    }
                }
            }
            return lst;
        }

        /// <summary>
        /// Returns CBilanItem rows: one per sub-ledger when xSummarizeAccounts is set, otherwise
        /// one per account and sub-ledger pair. Each condition parameter is a format template whose
        /// {0} is replaced by the HQL path it filters, such as gi.Account for the account template.
        /// Opening sums come from items before the period, current sums from items inside it.
        /// </summary>
        public IList RptDtlBilanData(int xStartGenNo, int xEndGenNo, string xDocDateFrom, string xDocDateTo, int xDocStatus, string xDocKindCondition,
        string xAccountCondition, string xSubSbCondition, string xPlaceCondition, bool xNonZeroRemain, int? xExcludeJournalTypes,
        bool xCurrentYearOnly, bool xSummarizeAccounts) {

            // Starts from CGenLdItem.GetUserCondition for alias gi; every later filter is merged
            // onto it and applies to both queries.
            var baseCnd = CGenLdItem.GetUserCondition("gi");
            string subSbCnd = null;
            if(!xAccountCondition.Empty()) {
                baseCnd = Condition.Merge(baseCnd, string.Format(xAccountCondition, "gi.Account"));
            }
            if(!xSubSbCondition.Empty()) {
                baseCnd = Condition.Merge(baseCnd, string.Format(xSubSbCondition, "gi.SubSb"));
                // The sub-ledger template is also kept with alias subsb, so the sub-ledger list
                // used in summary mode is filtered the same way.
                subSbCnd = " and " + string.Format(xSubSbCondition, "subsb");
            }
            if(!xPlaceCondition.Empty()) {
                baseCnd = Condition.Merge(baseCnd, string.Format(xPlaceCondition, "gi.Place"));
            }
            // Journal type exclusion is built from xExcludeJournalTypes and the date bounds and
            // applied through gi.GenericDoc.
            baseCnd = Condition.Merge(baseCnd, CKernelMgr.Instance().GetJournalTypeCondition(xExcludeJournalTypes, xDocDateFrom, xDocDateTo, "gi.GenericDoc", false));
            string oldCnd = "";
            string curCnd = Condition.Make("gi.ItemDate", xDocDateFrom, xDocDateTo);
            // With a document number range, both parts keep the date range: opening items have
            // GenNo below xStartGenNo and current ones fall in the range. Example: numbers 100 to
            // 200 make the opening part the dated items with GenNo < 100.
            if (xStartGenNo != 0 || xEndGenNo != 0) {
                oldCnd = Condition.Merge(curCnd, "gi.GenericDoc.GenNo < " + xStartGenNo.ToString());
                curCnd = Condition.Merge(curCnd, "gi.GenericDoc.GenNo".MakeNumeric(xStartGenNo.ToString(), xEndGenNo.ToString()));
            }
            else {
                // Otherwise the opening part is everything dated before xDocDateFrom. Single
                // quotes are doubled because the date goes into the HQL text as a literal, and a
                // null date becomes an empty string.
                oldCnd = "gi.ItemDate < '" + (xDocDateFrom ?? "").Replace("'", "''") + "'";
            }
            // Limits the opening part to items on or after the current year's start date.
            if(xCurrentYearOnly) {
                oldCnd = oldCnd + " and gi.ItemDate >='" + CKernelMgr.Instance().CurrentYear.StartDate + "'";
            }
            // xDocStatus is a bit mask: an item passes when its document status shares any bit
            // with it, so 6 matches statuses with bit 2 or bit 4; zero or less adds no status
            // filter.
            if (xDocStatus > 0) {
                baseCnd = Condition.Merge(baseCnd, "gi.GenericDoc.DocStatus & " + xDocStatus.ToString() + " !=0");
            }
            if(!xDocKindCondition.Empty()) {
                baseCnd = Condition.Merge(baseCnd, string.Format(xDocKindCondition, "gi.GenericDoc.DocKind"));
            }
            var dbs = new DBSession(true, true);// زير حساب هاي ايجاد شده در دوره 
            // All sub-ledgers with a positive ID, ordered by code without leading spaces; only the
            // summary branch reads this list.
            var lst = dbs.GetList("from CSubSb subsb where subsb.ID > 0 " + subSbCnd + " order by ltrim(subsb.Code)");
            string periodCnd = Condition.Merge(baseCnd, oldCnd);
            string groupBy = " Group By " + (xSummarizeAccounts ? "gi.SubSb.Code ,gi.SubSb.Name" : "gi.Account.Code, gi.SubSb.Code,gi.Account.Name,gi.SubSb.Name");
            string orderBy = " Order By " + (xSummarizeAccounts ? "ltrim(gi.SubSb.Code)" : "ltrim(gi.Account.Code), ltrim(gi.SubSb.Code)");
            // Row columns are 0 debit sum, 1 credit sum, 2 sub-ledger code and 3 sub-ledger name;
            // without summary, 4 is the account code and 5 the account name. The loops below read
            // them by these positions.
            string selFields = "Select sum(gi.Debit),sum(gi.Credit), gi.SubSb.Code, gi.SubSb.Name" + (xSummarizeAccounts ? "" : ",gi.Account.Code, gi.Account.Name");
            string hql1 = selFields + " From CGenLdItem gi Where " + periodCnd + groupBy + orderBy;
            // The same select, grouping and ordering run twice: first with the opening condition,
            // then, after periodCnd is rebuilt, with the current one.
            var oldRows = dbs.GetList<object[]>(hql1);
            periodCnd = Condition.Merge(baseCnd, curCnd); ;
            hql1 = selFields + " From CGenLdItem gi Where " + periodCnd + groupBy + orderBy;
            var curRows = dbs.GetList<object[]>(hql1);
            // Both result sets are in memory here, so the session is closed before the rows are
            // combined.
            dbs.Close();
            var bilanItems = new List<CBilanItem>();
            // Summary mode walks the sub-ledger list, so output follows its code order, and
            // sub-ledgers with no rows in either part get all-zero sums and are dropped below.
            if(xSummarizeAccounts) {                
                foreach (CSubSb i in lst) {
                    CBilanItem ni = new CBilanItem();
                    ni.OldDebit = 0;
                    ni.OldCredit = 0;
                    ni.SubSbCode = i.Code;
                    ni.SubSbName = i.Name;
                    // The first opening row with the same code is taken. Current rows have no
                    // break, so if several share the code the last one's sums are kept.
                    foreach (Array arr in oldRows) {
                        if (arr.GetLongArrayValue(2) == i.Code) {
                            ni.OldDebit = Convert.ToDouble(arr.GetValue(0));
                            ni.OldCredit = Convert.ToDouble(arr.GetValue(1));
                            break;
                        }
                    }
                    foreach (Array arr in curRows) {
                        if (arr.GetLongArrayValue(2) == i.Code) {
                            ni.CurDebit = Convert.ToDouble(arr.GetValue(0));
                            ni.CurCredit = Convert.ToDouble(arr.GetValue(1));
                        }
                    }
                    // The period remainder goes on the larger side: debit 500 and credit 200 give
                    // CurRemainDebit 300 and CurRemainCredit 0; equal sums give zero on both.
                    if (ni.CurDebit > ni.CurCredit) {
                        ni.CurRemainCredit = 0;
                        ni.CurRemainDebit = ni.CurDebit - ni.CurCredit;
                    }
                    else {
                        ni.CurRemainDebit = 0;
                        ni.CurRemainCredit = ni.CurCredit - ni.CurDebit;
                    }
                    // Rows whose four sums are all zero are skipped. Final totals add opening and
                    // current sums and split the remainder the same way. With xNonZeroRemain,
                    // opening debit 100 and current credit 100 leave remainder 0, so that row is
                    // also left out.
                    if (ni.OldDebit != 0 || ni.OldCredit != 0 || ni.CurDebit != 0 || ni.CurCredit != 0) {
                        ni.FinDebit = ni.OldDebit + ni.CurDebit;
                        ni.FinCredit = ni.OldCredit + ni.CurCredit;
                        if (ni.FinDebit > ni.FinCredit) {
                            ni.RemainCredit = 0;
                            ni.RemainDebit = ni.FinDebit - ni.FinCredit;
                        }
                        else {
                            ni.RemainDebit = 0;
                            ni.RemainCredit = ni.FinCredit - ni.FinDebit;
                        }
                        if (!xNonZeroRemain || ni.RemainDebit != 0 || ni.RemainCredit != 0) {
                            bilanItems.Add(ni);
                        }
                    }
                }
            }
            else {              
                foreach (var i in curRows.FullOuterJoin(
                                        oldRows, j => new {
                                            subsbCode = Int64.Parse(j.GetValue(2).ToString()),
                                            accCode = Int64.Parse(j.GetValue(4).ToString())
                                        }, j => new {
                                            subsbCode = Int64.Parse(j.GetValue(2).ToString()),
                                            accCode = Int64.Parse(j.GetValue(4).ToString())
                                        },
                                        (list, listOld, key) => new {
                                            curDebit = Convert.ToDouble(list?.GetValue(0)),
                                            curCredit = Convert.ToDouble(list?.GetValue(1)),
                                            oldDebit = Convert.ToDouble(listOld?.GetValue(0)),
                                            oldCredit = Convert.ToDouble(listOld?.GetValue(1)),
                                            subsbName = list != null ? Convert.ToString(list?.GetValue(3)) : Convert.ToString(listOld?.GetValue(3)),
                                            subSbCode = key.subsbCode,
                                            accountCode = key.accCode,
                                            accName = Convert.ToString(listOld?.GetValue(5)),
                                            accCodeName = (listOld != null ? key.accCode.ToString() + " - " + Convert.ToString(listOld?.GetValue(5))
                                                : CPersistable.Get<CAccount>("{0}.Code=" + key.accCode.ToString()).AccountCodeName),
                                        }).Select(i => i).OrderBy(i => (i.accCodeName).TrimStart()).ThenBy(i => (i.subSbCode.ToString()).TrimStart()).ToList()) {
                    CBilanItem ni = new CBilanItem();
                    ni.OldDebit = i.oldDebit;
                    ni.OldCredit = i.oldCredit;
                    ni.AccountCode = i.accountCode;
                    ni.AccountName = i.accCodeName;
                    ni.SubSbCode = i.subSbCode;
                    ni.SubSbName = i.subsbName;
                    ni.CurDebit = i.curDebit;
                    ni.CurCredit = i.curCredit;
                    if (ni.CurDebit > ni.CurCredit) {
                        ni.CurRemainCredit = 0;
                        ni.CurRemainDebit = ni.CurDebit - ni.CurCredit;
                    }
                    else {
                        ni.CurRemainDebit = 0;
                        ni.CurRemainCredit = ni.CurCredit - ni.CurDebit;
                    }
                    // Same zero-row and xNonZeroRemain rules as in summary mode.
                    if(ni.OldDebit != 0 || ni.OldCredit != 0 || ni.CurDebit != 0 || ni.CurCredit != 0) {
                    ni.FinDebit = ni.OldDebit + ni.CurDebit;
                    ni.FinCredit = ni.OldCredit + ni.CurCredit;
                    if (ni.FinDebit > ni.FinCredit) {
                        ni.RemainCredit = 0;
                        ni.RemainDebit = ni.FinDebit - ni.FinCredit;
                    }
                    else {
                        ni.RemainDebit = 0;
                        ni.RemainCredit = ni.FinCredit - ni.FinDebit;
                    }
                        if (!xNonZeroRemain || ni.RemainDebit != 0 || ni.RemainCredit != 0) {
                            bilanItems.Add(ni);
                        }
                    }
                }
            }
            return bilanItems;
        }
    }
}
