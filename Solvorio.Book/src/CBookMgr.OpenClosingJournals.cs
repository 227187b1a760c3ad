/*
 * Builds year-end closing and opening journals, converts an account into a sub-ledger entry, lists
 * the balances a closing or opening would carry, and drafts a journal that corrects remainders
 * whose detail assignments disagree with their account's settings. CreateOpenClosingJournal takes
 * a closing journal from CreateClosingJournal and mirrors it into the next year's opening journal.
 * It saves both journals in one DBSession and rolls that session back on any failure.
 * GetOpenClosingList works on its own: it sums ledger rows per account and detail and balances
 * them against the closing or opening account. CreateAccountRemainDetailCorrectionJournal returns
 * an unsaved journal, or null when nothing matches.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Messenger;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Transform;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Solvorio.Book
{
    public partial class CBookMgr
    {
        /// <summary>
        /// Returns the closing journal in three cases: after both journals are committed, as an
        /// unsaved journal marked with a warning comment when any step throws, or null if the user
        /// declines the inventory prompt. The opening journal is dated at xNextYear.StartDate and
        /// copies each closing row with its debit and credit swapped. Rows on the closing account
        /// are moved to the opening account.
        /// </summary>
        public CJournal CreateOpenClosingJournal(CFYear xCurrentYear, string xDocKindCnd, bool xWithPlace, CPlace xDefaultPlace, bool xWithCenter, CCenter xDefaultCenter, bool xWithProject, CProject xDefaultProject, bool xSetDocKind2, CFYear xNextYear)
        {
            // Declared outside the try so the catch block can still tag and return a journal that
            // was built before a failure.
            CJournal closingJournal = null;
            Common.DBSession xDBSession = null;
            try
            {
                // The confirmation appears only when inventory is enabled. Declining returns
                // before any session is opened, so there is nothing to roll back.
                if (AppConfig.Instance().UseInventory &&
                    !CMessengerMgr.Instance().ShowConfirm("لطفا از انجام قيمت گذاری بصورت كامل و انبارگردانی در صورت نياز در سيستم انبار تا تاريخ سند اختتاميه اطمينان حاصل نماييد تا در محاسبه هزينه ها اعمال گردد. \nآيا عمليات ادامه يابد؟"))
                    return closingJournal;

                // One session covers validation, both saves and the commit, so the two journals
                // are committed together or not at all.
                xDBSession = new DBSession(false, true);
                Instance().Validate2OpenClosingJournal(xDBSession, xCurrentYear, xDocKindCnd);

                closingJournal = Instance().CreateClosingJournal(xCurrentYear, xWithPlace, xDefaultPlace, xWithCenter, xDefaultCenter, xWithProject, xDefaultProject, xDocKindCnd);
                // Both journals set IgnoreCurrentYearValidation, because the closing and opening
                // journals straddle two fiscal years.
                closingJournal.IgnoreCurrentYearValidation = true;
                if (xSetDocKind2)
                    closingJournal.SetDocKind(EDocKind.ForceDomestic);
                // An empty closing journal means no balances were found; the throw sends control
                // to the catch, which rolls back.
                if (closingJournal.Items.Count == 0)
                    throw new CException("موردي يافت نشد".Translate());

                // Validate returns a bit set of EJournalError flags. Only the unbalanced
                // debit/credit and account balance warnings can be overridden by the user.
                int result = closingJournal.Validate(true, xDBSession);
                // convert error to confirmation
                if ((result & ((int)EJournalError.Warning_UnbalancedDebitCredit | (int)EJournalError.Warning_AccountBalance)) != 0)
                {
                    string msg = CJournal.GetErrorMessage((EJournalError)result);
                    if (CMessengerMgr.Instance().ShowConfirm(msg + "آيا عمليات ادامه يابد؟".Translate()))
                    {
                        // Clearing just these two bits after confirmation leaves any other error
                        // bit set. The check below then still throws for it.
                        result &= ~((int)EJournalError.Warning_UnbalancedDebitCredit);
                        result &= ~((int)EJournalError.Warning_AccountBalance);
                    }
                    else
                        throw new CException("عمليات با درخواست كاربر متوقف شد".Translate());
                }

                if (result != (int)EJournalError.No_Error)
                    throw new CException(CJournal.GetErrorMessage((EJournalError)result));

                // A missing closing account gives 0 here, so the swap below only matches items
                // whose AccountID is also 0.
                int closingAccountID = CKernelMgr.Instance().ClosingAccount == null ? 0 : CKernelMgr.Instance().ClosingAccount.ID;
                // The doc kind follows xSetDocKind2, as the closing journal's did, so both
                // journals share one numbering kind.
                CJournal OpeningJournal = Instance().GetNewJournal(xNextYear.StartDate, xSetDocKind2 ? EDocKind.ForceDomestic : EDocKind.Auto);

                // Number 1 is claimed only when no document of that kind already uses it;
                // otherwise GetNewJournal's number stands.
                if (CFinDoc.GetDocIDByDocNo(OpeningJournal, 1) == 0)
                    OpeningJournal.DocNo = 1;

                OpeningJournal.Comments = Instance().JournalTitle + " " + "افتتاحيه".Translate();
                OpeningJournal.JournalType = EJournalType.Opening;
                OpeningJournal.IgnoreCurrentYearValidation = true;
                CAccount oAccount = CKernelMgr.Instance().OpeningAccount;
                // Credit rows come first, then RowNo order. After the swap they become the opening
                // journal's debit rows, so its debits are listed first.
                foreach (CJournalItem xClosingItem in closingJournal.Items.OrderByDescending(x => x.IsCredit).ThenBy(x => x.RowNo))
                {
                    CJournalItem xClosing2OpeningItem = new CJournalItem
                    {
                        Account = xClosingItem.Account,
                        SubSb = xClosingItem.SubSb,
                        Place = xClosingItem.Place,
                        Center = xClosingItem.Center,
                        Project = xClosingItem.Project,
                        Credit = xClosingItem.Debit,
                        Debit = xClosingItem.Credit,
                        DocRefNo = xClosingItem.DocRefNo,
                        Dsc = "بابت انتقال از سند افتتاحيه".Translate()
                    };
                    // The balancing row of the closing journal sits on the closing account. In the
                    // opening journal it is carried by the opening account.
                    if (xClosing2OpeningItem.AccountID == closingAccountID)
                        xClosing2OpeningItem.Account = oAccount;
                    OpeningJournal.AddItem(xClosing2OpeningItem);
                }
                if (OpeningJournal.Items.Count == 0)
                    throw new CException("موردي يافت نشد".Translate());

                // This applies the same warning-to-confirmation rule as for the closing journal,
                // now to the mirrored opening rows.
                result = OpeningJournal.Validate(true, xDBSession);
                // convert error to confirmation
                if ((result & ((int)EJournalError.Warning_UnbalancedDebitCredit | (int)EJournalError.Warning_AccountBalance)) != 0)
                {
                    string msg = CJournal.GetErrorMessage((EJournalError)result);
                    if (CMessengerMgr.Instance().ShowConfirm(msg + "آيا عمليات ادامه يابد؟".Translate()))
                    {
                        result &= ~((int)EJournalError.Warning_UnbalancedDebitCredit);
                        result &= ~((int)EJournalError.Warning_AccountBalance);
                    }
                    else
                        throw new CException("عمليات با درخواست كاربر متوقف شد".Translate());
                }

                if (result != (int)EJournalError.No_Error)
                    throw new CException(CJournal.GetErrorMessage((EJournalError)result));
                // The opening journal is saved before the closing journal. Nothing is persisted
                // until Commit, so if either save throws, the catch rolls both back.
                OpeningJournal.Save(xDBSession);

                closingJournal.Save(xDBSession);
                xDBSession.Commit();
                // Log entries and the final alert are written only after the commit. A failure
                // never logs a journal that was not stored.
                Common.Log.AddLog(System: "BOOK", LogDocTitle: Instance().JournalTitle, LogDocDate: OpeningJournal.DocDate, LogDocNo: OpeningJournal.DocNo, LogDescriotion: "تاريخ ".Translate() + OpeningJournal.DocDate,
                                        CustomAction: "صدور سند افتتاحيه".Translate(), ObjectID: OpeningJournal.ID);
                // The description adds the place-based or cost-centre-based label. Place takes
                // precedence when both flags are set.
                Common.Log.AddLog(System: "BOOK", LogDocTitle: Instance().JournalTitle, LogDocDate: closingJournal.DocDate, LogDocNo: closingJournal.DocNo, LogDescriotion: "تاريخ ".Translate() + closingJournal.DocDate + (xWithPlace ? " بر اساس محل".Translate() : xWithCenter ? "بر اساس ".Translate() + "مركزهزينه".Translate() : ""),
                                        CustomAction: "صدور سند اختتاميه".Translate(), ObjectID: closingJournal.ID);
                CMessengerMgr.Instance().ShowAlert("نتيجه عمليات در {0} و {1} ثبت شد".Translate(closingJournal.DocDescriptionDate, OpeningJournal.DocDescriptionDate));
                return closingJournal;
            }
            catch (Exception ex)
            {
                // Rollback runs only if the session was created, that is, if the exception came
                // after the inventory prompt.
                if (xDBSession != null)
                    xDBSession.Rollback();
                CMessengerMgr.Instance().ShowAlert(ex.Message);
                // The returned unsaved journal keeps its rows, so the caller can inspect the
                // errors. Its comment tells users to delete it and issue the closing again.
                if (closingJournal != null)
                    closingJournal.Comments = "اخطار : تنها براي رفع خطاها استفاده شود و حذف شود و مجدد اختتاميه صادر شود.".Translate();
                return closingJournal;

            }
        }

        /// <summary>
        /// Replaces an account with a new sub-ledger entry under xParentSubSb. Every journal and
        /// ledger row on the account is moved to the account's parent with that sub-ledger, and
        /// then the account is deleted. This is allowed only while the account appears in
        /// preliminary documents alone.
        /// </summary>
        public void CovertAcountToSubSb(CAccount xAccount, CSubSb xParentSubSb)
        {
            // A short-lived session is used just for the usage check and is closed before the
            // possible throw.
            DBSession xDBSession = new DBSession(false, true);
            string sqlCnd = "select g.ID from CGenLdItem g";
            sqlCnd += " where g.Account.ID = " + xAccount.ID.ToString();
            // Ledger rows from preliminary documents are ignored by this check. Any other status
            // blocks the conversion.
            sqlCnd += " and g.GenericDoc.DocStatus != " + ((int)EDocStatus.Preliminary).ToString();
            IList Rows = xDBSession.GetList(sqlCnd);
            xDBSession.Close();
            if (Rows.Count > 0) throw new CException("حساب معين در اسناد غير پيش نويس به كار رفته است".Translate());
            xDBSession = new DBSession(false, true);
            // The account is reloaded in the second session so its deletion and its Parent
            // navigation run in the session that commits.
            xAccount = (CAccount)xDBSession.Get(typeof(CAccount), xAccount.ID);
            // The new sub-ledger copies the account's name, comments and brief description. It
            // must be saved before the rows below can point to it.
            CSubSb newSubSb = CSubSb.New(xParentSubSb, true);
            newSubSb.Name = xAccount.Name;
            newSubSb.Comments = xAccount.Comments;
            newSubSb.BriefDsc = xAccount.BriefDsc;
            try
            {
                newSubSb.Save(xDBSession);
                // Both CJournalItem and CGenLdItem rows are repointed. If only one set moved, the
                // other would keep a reference to the deleted account.
                IList xJournalList = xDBSession.GetList("from CJournalItem i where i.Account.ID = " + xAccount.ID.ToString());
                foreach (CJournalItem xItem in xJournalList)
                {
                    xItem.Account = xAccount.Parent;
                    xItem.SubSb = newSubSb;
                }
                IList xGenLdList = xDBSession.GetList("from CGenLdItem i where i.Account.ID = " + xAccount.ID.ToString());
                foreach (CGenLdItem xItem in xGenLdList)
                {
                    xItem.Account = xAccount.Parent;
                    xItem.SubSb = newSubSb;
                }
                xDBSession.Session.Delete(xAccount);
                xDBSession.Commit();
            }
            catch (Exception ex)
            {
                // Any failure is rethrown with the underlying message added to a fixed
                // deletion-error text.
                throw new CException("خطا در حذف : تفصيلي مبدا در رويدادها به كار رفته است".Translate() + CalrenorOther.newline + ex.Message);
            }
        }

        /// <summary>
        /// Returns one row per non-zero balance, grouped by account and sub-ledger, plus place,
        /// center and project when those flags are set. One or two balancing rows on the closing or
        /// opening account are added at the end. It returns null when there is no year to read. For
        /// an opening, the balances read are those of the year before xYear.
        /// </summary>
        public List<COpenClosingItem> GetOpenClosingList(CFYear xYear, EJournalType xOpenClosing, bool xWithPlace, bool xWithCenter, bool xWithProject, string xDocKindCnd)
        {
            xYear = xYear == null ? CKernelMgr.Instance().CurrentYear : xYear;
            // An opening reads the previous year's ledger. If the current year is the first one,
            // GetPreviousYear can give null and the method returns null.
            xYear = (xOpenClosing == EJournalType.Opening ? CKernelMgr.Instance().GetPreviousYear(xYear) : xYear);
            if (xYear == null)
                return null;

            string Dsc = xOpenClosing == EJournalType.Opening ? "بابت انتقال از سند افتتاحيه".Translate() : "بابت انتقال به سند اختتاميه".Translate();
            CAccount oAccount = xOpenClosing == EJournalType.Opening ? CKernelMgr.Instance().OpeningAccount : CKernelMgr.Instance().ClosingAccount;
            // Ledger rows are taken up to the year's end date with no start bound, so balances
            // carried from earlier years are included.
            string xGenLdItemCondition = Condition.MakeLessThanOrEqual("g.ItemDate", xYear.EndDate);
            DBSession xDBSession = new DBSession(false, true);
            if (xYear != null)
            {
                string sql = "select j.ID from CJournal j";
                sql += " where " + Condition.Merge(AccessMgr.Instance().GetDocKindCondition("j.GenericDoc.DocKind"),
                                                   CalrenorOther.Format(xDocKindCnd, "j.GenericDoc.DocKind"),
                                                   Condition.Make("j.GenericDoc.DocDate", xYear.StartDate, xYear.EndDate)
                                                   );
                sql += " and j.JournalType = " + ((int)EJournalType.Closing).ToString();
                sql += " order by j.GenericDoc.DocDate desc";
                // The latest closing journal of the year is found by date in descending order. Its
                // rows are excluded so that balances are not already zeroed by a previous closing.
                object o = xDBSession.GetFirstResult(sql);
                int journalID = (o == null ? 0 : (int)o);
                if (journalID != 0)
                    xGenLdItemCondition = Condition.Merge(xGenLdItemCondition, "g.GenericDoc.ID <> " + journalID.ToString(), true);
            }
            string sqlGroup = "";
            int placeColIndex = 0, centerColIndex = 0, projectColIndex = 0;
            // Fixed columns take indexes 0 to 7: sum debit, sum credit, account ID, code and name,
            // then sub-ledger ID, code and name. sqlGroupColCount holds the last used index.
            string sql2 = "select sum(g.Debit), sum(g.Credit), a.ID, a.Code, a.Name, s.ID, s.Code, s.Name";
            int sqlGroupColCount = 7;
            if (xWithPlace)
            {
                sql2 += ", p.ID, p.Code";
                // Each optional pair takes the next two indexes, and the stored index points to
                // its ID. With place and center on, place is at 8/9 and center at 10/11. With only
                // center on, center is at 8/9.
                placeColIndex = sqlGroupColCount + 1;
                sqlGroupColCount += 2;
            }
            if (xWithCenter)
            {
                sql2 += ", c.ID, c.Code";
                centerColIndex = sqlGroupColCount + 1;
                sqlGroupColCount += 2;
            }
            if (xWithProject)
            {
                sql2 += ", prj.ID, prj.Code";
                projectColIndex = sqlGroupColCount + 1;
                sqlGroupColCount += 2;
            }

            sql2 += " from CGenLdItem g left join g.Account a left join g.SubSb s";
            if (xWithPlace) sql2 += " left join g.Place p";
            if (xWithCenter) sql2 += " left join g.Center c";
            if (xWithProject) sql2 += " left join g.Project prj";
            sql2 += " where " + Condition.Merge(AccessMgr.Instance().GetDocKindCondition("g.GenericDoc.DocKind"),
                                                CalrenorOther.Format(xDocKindCnd, "g.GenericDoc.DocKind"),
                                                xGenLdItemCondition);
            // The group by must list exactly the selected non-aggregate columns, in the same
            // optional order as the select.
            sql2 += " group by a.ID, a.Code, a.Name, s.ID, s.Code, s.Name";
            if (xWithPlace) sql2 += ", p.ID, p.Code";
            if (xWithCenter) sql2 += ", c.ID, c.Code";
            if (xWithProject) sql2 += ", prj.ID, prj.Code";

            // ltrim is applied to the codes in the ordering.
            sql2 += " order by ltrim(a.Code), ltrim(s.Code)";

            if (xWithPlace) sql2 += ", ltrim(p.Code)";
            if (xWithCenter) sql2 += ", ltrim(c.Code)";
            if (xWithProject) sql2 += ", ltrim(prj.Code)";

            // The session is closed right after the query. All further work uses the returned rows
            // in memory.
            IList rows = xDBSession.GetList(sql2);
            xDBSession.Close();
            double offsetDebit = 0, offsetCredit = 0;
            List<COpenClosingItem> xDebitPart = new List<COpenClosingItem>();
            List<COpenClosingItem> xCreditPart = new List<COpenClosingItem>();
            foreach (Array xFlds in rows)
            {
                // Both sums are rounded to the system's decimal digits before subtracting, so tiny
                // float residues are not treated as balances.
                double debit = System.Math.Round((double)xFlds.GetValue(0), CKernelMgr.Instance().DecimalDigits);
                double credit = System.Math.Round((double)xFlds.GetValue(1), CKernelMgr.Instance().DecimalDigits); ;

                // balance is debit minus credit. For a closing, a debit balance is credited away
                // and adds to offsetDebit, the debit of the closing account. A credit balance is
                // debited and adds to offsetCredit. For an opening the sides are reversed. For
                // example, in a closing with debit 700 and credit 200, balance is 500: the account
                // is credited 500 and offsetDebit grows by 500.
                double balance = debit - credit;
                if (!CKernelMgr.IsEqual(balance, 0))
                {
                    if (CKernelMgr.IsPosetive(balance))
                    {
                        if (xOpenClosing == EJournalType.Opening)
                            offsetCredit += balance;
                        else
                            offsetDebit += balance;
                    }
                    else
                    {
                        if (xOpenClosing == EJournalType.Opening)
                            offsetDebit -= balance;
                        else
                            offsetCredit -= balance;
                    }

                    // Index 3 is a.Code and 6 is s.Code. The +1 offsets likewise read the Code
                    // column of each optional pair.
                    long accCode = CalrenorOther.GetLongArrayValue(xFlds, 3);
                    long subsbCode = CalrenorOther.GetLongArrayValue(xFlds, 6);
                    long placeCode = xWithPlace ? CalrenorOther.GetLongArrayValue(xFlds, placeColIndex + 1) : 0;
                    long centerCode = xWithCenter ? CalrenorOther.GetLongArrayValue(xFlds, centerColIndex + 1) : 0;
                    long projectCode = xWithProject ? CalrenorOther.GetLongArrayValue(xFlds, projectColIndex + 1) : 0;

                    // A code of 0 yields empty text. For place, center and project it also yields
                    // ID 0, so a row without that dimension carries no detail ID.
                    COpenClosingItem xClosingItem = new COpenClosingItem
                    {
                        Account = accCode == 0 ? "" : accCode.ToString() + " - " + CalrenorOther.GetStringArrayValue(xFlds, 4),
                        SubSb = subsbCode == 0 ? "" : subsbCode.ToString() + " - " + CalrenorOther.GetStringArrayValue(xFlds, 7),
                        Place = placeCode == 0 ? "" : placeCode.ToString(),
                        Center = centerCode == 0 ? "" : centerCode.ToString(),
                        Project = projectCode == 0 ? "" : projectCode.ToString(),
                        AccountID = CalrenorOther.GetIntArrayValue(xFlds, 2),
                        SubSbID = CalrenorOther.GetIntArrayValue(xFlds, 5),
                        PlaceID = placeCode == 0 ? 0 : CalrenorOther.GetIntArrayValue(xFlds, placeColIndex),
                        CenterID = centerCode == 0 ? 0 : CalrenorOther.GetIntArrayValue(xFlds, centerColIndex),
                        ProjectID = projectCode == 0 ? 0 : CalrenorOther.GetIntArrayValue(xFlds, projectColIndex),
                        Debit = (xOpenClosing == EJournalType.Opening && CKernelMgr.IsPosetive(balance) || xOpenClosing == EJournalType.Closing && CKernelMgr.IsNegetive(balance)) ? System.Math.Abs(balance) : 0,
                        Credit = (xOpenClosing == EJournalType.Opening && CKernelMgr.IsPosetive(balance) || xOpenClosing == EJournalType.Closing && CKernelMgr.IsNegetive(balance)) ? 0 : System.Math.Abs(balance),
                        Dsc = Dsc
                    };
                    // Rows are split by side so that all debit rows come before all credit rows in
                    // the result.
                    if (xClosingItem.Debit > 0)
                        xDebitPart.Add(xClosingItem);
                    else
                        xCreditPart.Add(xClosingItem);
                }
            }
            // Without a configured closing or opening account, no balancing rows are added and the
            // list stays unbalanced.
            if (oAccount != null)
            {
                // Offsets are added as separate rows. When both are positive, the balancing
                // account appears once on each side.
                if (CKernelMgr.IsPosetive(offsetDebit))
                    xDebitPart.Add(new COpenClosingItem
                    {
                        Account = ((CTree)oAccount).Code.ToString() + " - " + ((CTree)oAccount).Name,
                        AccountID = oAccount.ID,
                        SubSb = "",
                        Dsc = Dsc,
                        Debit = offsetDebit
                    });
                if (CKernelMgr.IsPosetive(offsetCredit))
                    xCreditPart.Add(new COpenClosingItem
                    {
                        Account = ((CTree)oAccount).Code.ToString() + " - " + ((CTree)oAccount).Name,
                        AccountID = oAccount.ID,
                        SubSb = "",
                        Dsc = Dsc,
                        Credit = offsetCredit
                    });
            }
            // Debit rows are followed by credit rows.
            return xDebitPart.Union(xCreditPart).ToList();
        }


        /// <summary>
        /// Drafts a journal for rows whose sub-ledger, center, project or place assignment
        /// disagrees with their account's settings. Each remainder is credited off its current
        /// combination and debited back on the same account with corrected details. It returns null
        /// when no rows match. The journal is not saved here.
        /// </summary>
        public CJournal CreateAccountRemainDetailCorrectionJournal(string xFromDate, string xToDate, int xDocStatus, EDocKind? xDocKind 
            , string xAccountCnd, int xDestSubSbID, int xDestCenterID, int xDestProjectID, int xDestPlaceID
            )
        {
            // A null doc kind becomes Auto, both for the filter and for the new journal.
            EDocKind xTempDocKind = xDocKind == null ? EDocKind.Auto : (EDocKind)xDocKind;

            bool oPlaceCatIsOn = CKernelMgr.Instance().UsePlace;
            bool oCenterCatIsOn = CKernelMgr.Instance().UseCenter; 
            bool oProjectCatIsOn = CKernelMgr.Instance().UseProject;
            bool oProjectCatIsRequierd = CKernelMgr.Instance().ProjectIsRequired;

            // The "{0}" placeholder stands for the ledger item alias. Any one of the OR branches
            // selects a row: a sub-ledger missing or present against HasSubSb, a center mismatch,
            // a missing project when required or flagged, or a missing place.
            String xBaseCondition = Condition.Merge(
                            Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate),
                            Condition.MakeBitMask<EDocStatus>("{0}.GenericDoc.DocStatus", xDocStatus, true),
                            Condition.MakeBitMask<EDocKind>("{0}.GenericDoc.DocKind", new[] { xTempDocKind }),
                            CalrenorOther.Format(xAccountCnd, "a"),
                            Condition.MergeOr(
                                "(a.HasSubSb = 1 and s.ID is null)",
                                "(a.HasSubSb = 0 and s.ID is not null)",
                                oCenterCatIsOn ? "(a.HasCenter = 1 and c is null)" : null,
                                oCenterCatIsOn ? "(a.HasCenter = 0 and c is not null)" : null,
                                oProjectCatIsRequierd ? "(r is null)" : (oProjectCatIsOn ? "(a.HasProject = 1 and r is null)" : null),
                                oPlaceCatIsOn ? "(p is null)" : null
                            )
                        );

            // Rows are summed as debit minus credit per account and detail combination. Optional
            // columns and joins are added only for the categories in use, so later lookups of
            // CenterID, ProjectID or PlaceID are guarded by the same flags.
            IList<ViewModel> xResult = CPersistable.GetList<ViewModel, CGenLdItem>(
                new QueryParam
                {
                    Select =
                      @"sum({0}.Debit-{0}.Credit) as Rem,
                    a.ID as AccountID, 
                    s.ID as SubSbID " + (oCenterCatIsOn ? ", c.ID as CenterID" : "") + (oProjectCatIsOn ? ", r.ID as ProjectID" : "") + (oPlaceCatIsOn ? ", p.ID as PlaceID" : ""),
                    Join =
                    @"join {0}.Account a
                    left join {0}.SubSb s " + (oCenterCatIsOn ? " left join {0}.Center c " : "")
                      + (oProjectCatIsOn ? " left join {0}.Project r " : "") + (oPlaceCatIsOn ? " left join {0}.Place p " : ""),
                    Condition = @xBaseCondition + @"
                    group by a.ID, s.ID " + (oCenterCatIsOn ? ", c.ID " : "") + (oProjectCatIsOn ? ", r.ID " : "") + (oPlaceCatIsOn ? ", p.ID " : "")
                }, false);

            if (xResult.Any())
            {
                // Grouping by account lets each account's combinations be processed together, in
                // the account order loaded below.
                var xGroupedResult = xResult.GroupBy(x => (int)x["AccountID"]);
                IList<CAccount> xAccountList = null;
                // Accounts are loaded by the grouped IDs and ordered by trimmed code, then
                // HasSubSb, then HasCenter. This ordering decides the row order of the journal.
                xAccountList = CPersistable.GetList<CAccount>(Condition.MakeInNumeric<int>("{0}", xGroupedResult.Select(x => x.Key)) + " order by ltrim({0}.Code), {0}.HasSubSb, {0}.HasCenter");
                // Null detail IDs are replaced by -1 so the IN list stays numeric. The -1 matches
                // no record, and rows with null IDs never look it up.
                IList<CSubSb> oSubSbList = CPersistable.GetList<CSubSb>(Condition.MakeInNumeric<int>("{0}", xResult.Select(x => (object)((x["SubSbID"] is int) ? x["SubSbID"] : -1)).OfType<int>()));
                IList<CCenter> oCenterList = oCenterCatIsOn ? CPersistable.GetList<CCenter>(Condition.MakeInNumeric<int>("{0}", xResult.Select(x => (object)((x["CenterID"] is int) ? x["CenterID"] : -1)).OfType<int>())) : null;
                IList<CProject> oProjectList = oProjectCatIsOn ? CPersistable.GetList<CProject>(Condition.MakeInNumeric<int>("{0}", xResult.Select(x => (object)((x["ProjectID"] is int) ? x["ProjectID"] : -1)).OfType<int>())) : null;
                IList<CPlace> oPlaceList = oPlaceCatIsOn ? CPersistable.GetList<CPlace>(Condition.MakeInNumeric<int>("{0}", xResult.Select(x => (object)((x["PlaceID"] is int) ? x["PlaceID"] : -1)).OfType<int>())) : null;

                // The journal is dated at the start of the range and built as a regular journal.
                CJournal xResultJournal = Instance().GetNewJournal(xFromDate, xTempDocKind);
                xResultJournal.JournalType = EJournalType.Regular;


                foreach (CAccount oAcc in xAccountList)
                {
                    // Each loaded account has its group, because the accounts were fetched by
                    // these group keys.
                    foreach (ViewModel oItem in xGroupedResult.First(x => x.Key == oAcc.ID))
                    {

                        CJournalItem oItem1 = xResultJournal.NewItem();
                        oItem1.Account = oAcc;
                        // The credit is the raw remainder, so a negative remainder gives a
                        // negative credit. The debit row below mirrors it with the same sign.
                        oItem1.Credit = (double)oItem["Rem"];

                        object idValue = oItem["SubSbID"];
                        // Each dimension is copied only when its ID is present. A null ID leaves
                        // the dimension empty on the credit row.
                        if (idValue is int)
                        {
                            int id = (int)idValue;
                            oItem1.SubSb = oSubSbList.First(x => x.ID == id);
                        }
                        if (oCenterCatIsOn)
                        {
                            idValue = oItem["CenterID"];
                            if (idValue is int)
                            {
                                int id = (int)idValue;
                                oItem1.Center = oCenterList.First(x => x.ID == id);
                            }


                        }
                        if (oProjectCatIsOn)
                        {
                            idValue = oItem["ProjectID"];
                            if (idValue is int)
                            {
                                int id = (int)idValue;
                                oItem1.Project = oProjectList.First(x => x.ID == id);
                            }


                        }
                        if (oPlaceCatIsOn)
                        {
                            idValue = oItem["PlaceID"];
                            if (idValue is int)
                            {
                                int id = (int)idValue;
                                oItem1.Place = oPlaceList.First(x => x.ID == id);
                            }
                        }

                        oItem1.Dsc = "اصلاح مانده".Translate();
                        xResultJournal.AddItem(oItem1);

                        CJournalItem oItem2 = xResultJournal.NewItem();
                        oItem2.Account = oAcc;
                        // The debit equals the net of the credit row's two sides, so each pair
                        // cancels on the account. A remainder of 300 gives credit 300 and debit
                        // 300.
                        oItem2.Debit = oItem1.Credit - oItem1.Debit;

                        // Details are kept only where the account expects them. On an account
                        // without HasSubSb, a stray sub-ledger is dropped, which moves the
                        // remainder off it.
                        if (oAcc.HasSubSb)
                        {
                            if (oItem1.SubSb != null)
                                oItem2.SubSb = oItem1.SubSb;
                            else if (xDestSubSbID > 0)
                                oItem2.SubSbID = xDestSubSbID;
                        }
                        if (oCenterCatIsOn && oAcc.HasCenter)
                        {
                            if (oItem1.Center != null)
                                oItem2.Center = oItem1.Center;
                            else if (xDestCenterID > 0)
                                oItem2.CenterID = xDestCenterID;
                        }
                        if (oProjectCatIsOn && oAcc.HasProject)
                        {
                            if (oItem1.Project != null)
                                oItem2.Project = oItem1.Project;
                            else if (xDestProjectID > 0)
                                oItem2.ProjectID = xDestProjectID;
                        }

                        // Unlike center and project, place is handled whenever places are in use,
                        // without an account flag.
                        if (oPlaceCatIsOn)
                        {
                            if (oItem1.Place != null)
                                oItem2.Place = oItem1.Place;
                            else if (xDestPlaceID > 0)
                                oItem2.PlaceID = xDestPlaceID;
                        }

                        oItem2.Dsc = "انتقال مانده اصلاحي".Translate();
                        xResultJournal.AddItem(oItem2);
                    }
                }

                return xResultJournal;
            }

            // Reached when no ledger rows match the filter, so callers must handle a null journal.
            return null;

        }
    }
}
