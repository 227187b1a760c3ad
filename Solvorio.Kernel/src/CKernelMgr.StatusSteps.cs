/*
 * Moves a financial document between the draft, confirmed and observed statuses, and defines row
 * and comparer types for account turnover and daily or balance reporting. Each status method first
 * checks its preconditions: permissions, referenced or derived documents, and dates. It then calls
 * the document's OnChangeStatus hook, sets the new status and related fields, and saves through
 * the given NHibernate session. Logging is suspended around the save so that ChangeStatusLog
 * records the transition. UpToConfirm also requires the generated ledger items to pass
 * ChkGenldItems, and it may alert when account balances contradict the account nature. The
 * comparers order rows by comparing composed string keys.
 */
using Solvorio.Resource;
using Solvorio.Tree;
using Newtonsoft.Json;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Kernel
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Solvorio.AccessControl;
    using Messenger;
    using Common;
    using NHibernate;
    using NHibernate.Linq;
    using NHibernate.Proxy;
    using NHibernate.Transform;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Dictionary;

    public partial class CKernelMgr
    {
        /// <summary>
        /// A null doc does nothing. The permission check and the derived-document check are skipped
        /// when either the manager-wide UseAdvancedEdit flag or the useAdvancedEdit argument is
        /// true.
        /// </summary>
        public async Task DownToDraft( IFinDoc doc, ISession s, bool generateGenldItems, bool useAdvancedEdit = false)
        {
            if (!(doc is null))
            {
                if (!this.UseAdvancedEdit && !useAdvancedEdit)
                {
                    if (!doc.UserAllowConfirm())
                        throw new Exception("شما اجازه پيش نويس كردن {0} را نداريد".Translate(doc.DocDescription));
                    if (doc.OnChangeStatusControlRefDoc)
                    {
                        // A child session obtained from s loads the derived documents and their
                        // parents. It is flushed in the finally block and disposed by the using
                        // block, whether or not the check throws.
                        using (ISession childDocsSession = s.GetSession(EntityMode.Poco))
                        {
                            try
                            {
                                List<CGenericDoc> childDocs = await GetDerivedDocsAsync(new DBSession(childDocsSession), doc.ID);
                                if (childDocs.Count > 0)
                                {
                                    string childDocsTitle = "";

                                    foreach (CGenericDoc childDoc in childDocs)
                                    {
                                        await childDoc.LoadParentDocAsync(childDocsSession);
                                        // A derived document blocks the move only when its parent
                                        // is neither idle nor a system object. For example, two
                                        // such derived documents A and B produce "A, B" in the
                                        // error.
                                        if (!childDoc.ParentDoc.IsIdle && !childDoc.ParentDoc.IsSystemObj)
                                        {
                                            // The separator is added only after the first title,
                                            // so the list never starts with a comma.
                                            childDocsTitle +=
                                                (childDocsTitle.Empty() ? "" : ", ") + childDoc.DocDescription;
                                        }
                                    }

                                    if (!childDocsTitle.Empty())
                                    {
                                        throw new CException(
                                            "{0} مرجع {1} مي باشد و قابل پيش نويس شدن نيست!".Translate(doc.DocDescription,
                                                childDocsTitle));
                                    }
                                }
                            }
                            finally
                            {
                                await childDocsSession.FlushAsync();
                            }
                        }
                    }
                }
                // The current status is passed as the old status, so the hook sees the state
                // before DocStatus is overwritten on the next line.
                doc.OnChangeStatus(s, doc.DocStatus, EDocStatus.Draft, generateGenldItems);
                doc.DocStatus = EDocStatus.Draft;
                doc.ConfirmDate = "";
                if (generateGenldItems)
                    doc.GenerateGenLdItems(s);
                // Logging is suspended so the field changes and save below are not logged one by
                // one. ChangeStatusLog writes the transition, and the finally block resumes
                // logging even if the save or the hook throws.
                if (doc is CPersistable persistable)
                    persistable.SuspendLogging();
                try
                {
                    doc.Confirmer = null;
                    doc.Observer = null;
                    await s.SaveOrUpdateAsync(doc);
                    // The customization hook runs after the save, in the same session, with null
                    // as its first argument.
                    HandleBizCustomization.Handle(null, "AfterDownToDraft", doc, s);
                    doc.ChangeStatusLog(s);
                }
                finally
                {
                    if (doc is CPersistable resumablePersistable)
                        resumablePersistable.ResumeLogging();
                }
            }
        }

        /// <summary>
        /// A null user falls back to AccessMgr's current user. Unlike DownToDraft, the old status
        /// passed to OnChangeStatus is always Draft, whatever the document's actual status.
        /// </summary>
        public async Task UpToConfirm(IFinDoc doc, CAppUser xCurrentUser, ISession s, bool generateGenldItems)
        {
            if (!(doc is null))
            {
                if (xCurrentUser is null)
                    xCurrentUser = AccessMgr.Instance().CurrentUser;
                // Statuses are compared by enum order, so any status at or beyond Observed rejects
                // confirmation.
                if (doc.DocStatus >= EDocStatus.Observed)
                    throw new CException(
                        "برگشت وضعيت {0} از {0} به تاييد امكان پذير نيست".Translate(doc.DocDescription, doc.DocStatusTitle));
                // Reference checks run only when a reference exists and the document asks for
                // reference control. The reference must not be in draft, and the document date
                // must not sort before the reference date. The dates are compared as strings with
                // CompareTo.
                if (!(doc.RefDoc is null) && doc.OnChangeStatusControlRefDoc)
                {
                    if (doc.RefDoc.DocStatus == EDocStatus.Draft)
                        throw new CException(
                            "مرجع {0} : {1} در وضعيت {2} است".Translate(doc.DocDescription, doc.RefDoc.DocDescription,
                                doc.RefDoc.DocStatusTitle));
                    if (doc.DocDate.CompareTo(doc.RefDoc.DocDate) < 0)
                        throw new CException(
                            "تاريخ '{0}' قبل از مرجع آن '{1}' مي باشد.".Translate(doc.DocDescriptionDate,
                                doc.RefDoc.DocDescriptionDate));
                }
                // System objects skip the permission check.
                if (!doc.IsSystemObj && !doc.UserAllowConfirm())
                    throw new Exception("شما اجازه تاييد كردن {0} را نداريد".Translate(doc.DocDescription));
                doc.OnChangeStatus(s, EDocStatus.Draft, EDocStatus.Confirm, generateGenldItems);
                doc.DocStatus = EDocStatus.Confirm;
                // ConfirmDate is set from CalrenorDateTime.ShamsiToday.
                doc.ConfirmDate = CalrenorDateTime.ShamsiToday();
                if (generateGenldItems)
                    doc.GenerateGenLdItems(s);
                // The document is saved only if ChkGenldItems passes. Otherwise the in-memory
                // status is reset to Draft before throwing, although OnChangeStatus and ledger
                // generation have already run.
                if (doc.GenericDoc.ChkGenldItems(s))
                {
                    if (doc is CPersistable persistable)
                        persistable.SuspendLogging();
                    try
                    {
                        doc.Confirmer = xCurrentUser;
                        await s.SaveOrUpdateAsync(doc);
                        doc.ChangeStatusLog(s);
                    }
                    finally
                    {
                        if (doc is CPersistable resumablePersistable)
                            resumablePersistable.ResumeLogging();
                    }
                }
                else
                {
                    doc.DocStatus = EDocStatus.Draft;
                    throw new CException("سند توليد شده براي {0} موازنه نيست".Translate(doc.DocDescription));
                }

                // When CheckAccountNature is on, each generated ledger item whose account nature
                // is not Both is checked after the document has been saved.
                if (CheckAccountNature)
                {
                    foreach (CGenLdItem item in doc.GenericDoc.GenLdItems)
                    {
                        if (item.Account.Nature != EAccountNature.Both)
                        {
                            // The remain is taken as of the document date. If it is zero, it is
                            // recomputed with the extra EDocStatus.Draft argument, and the alert
                            // text then mentions draft documents.
                            double remain =
                                item.Account.GetRemain(s, item.SubSb, null, doc.DocDate);
                            bool draftStatus = false;
                            if (remain == 0)
                            {
                                remain = item.Account.GetRemain(s, item.SubSb, null, doc.DocDate, EDocStatus.Draft);
                                draftStatus = true;
                            }

                            // A Credit-nature account with a positive remain (e.g. 500) raises an
                            // alert, while -500 does not. Alerts never stop the confirmation.
                            if (item.Account.Nature == EAccountNature.Credit && remain > 0)
                                CMessengerMgr.Instance().ShowAlert(
                                    "ماهيت حساب ".Translate() + item.Account.CodeName
                                                              + (item.SubSb is null
                                                                  ? ""
                                                                  : " با تفصيلي ".Translate() +
                                                                    item.SubSb.CodeName) +
                                                              (draftStatus
                                                                  ? " در اسنادي با وضعيت پيش نويس".Translate()
                                                                  : "")
                                                              + " بستانكار است و مانده آن بدهكار شده است".Translate());
                            // This mirrors the check above: a Debit-nature account with a negative
                            // remain raises the opposite alert.
                            if (item.Account.Nature == EAccountNature.Debit && remain < 0)
                                CMessengerMgr.Instance().ShowAlert(
                                    "ماهيت حساب ".Translate() + item.Account.CodeName
                                                              + (item.SubSb is null
                                                                  ? ""
                                                                  : " با تفصيلي ".Translate() +
                                                                    item.SubSb.CodeName) +
                                                              (draftStatus
                                                                  ? " در اسنادي با وضعيت پيش نويس".Translate()
                                                                  : "")
                                                              +
                                                              " بدهكار است و مانده آن بستانكار شده است".Translate());
                        }
                    }
                }

                // The hook runs only on the success path, after any alerts.
                HandleBizCustomization.Handle(null, "AfterUpToConfirm", doc, s);
            }
        }

        /// <summary>
        /// A null user falls back to the current user. No ledger items are generated, and false is
        /// passed to OnChangeStatus.
        /// </summary>
        public async Task UpToObserved(IFinDoc doc, CAppUser xCurrentUser, ISession s)
        {
            if (!(doc is null))
            {
                if (xCurrentUser is null)
                    xCurrentUser = AccessMgr.Instance().CurrentUser;
                if (doc.OnChangeStatusControlRefDoc && !(doc.RefDoc is null))
                {
                    // The reference must be at least confirmed before this document can be
                    // observed.
                    if (doc.RefDoc.DocStatus < EDocStatus.Confirm)
                        throw new CException(
                            "مرجع {0} : {1} تاييد نشده\u200Cاست".Translate(doc.DocDescription, doc.RefDoc.DocDescription));
                    // The filter is built by appending the reference ID to "{0}.GenericDoc=".
                    // Item1 tells whether any CGenLdItem belongs to the reference.
                    Tuple<bool, int> temp =
                        await CPersistable.ExistAsync<CGenLdItem>(s, "{0}.GenericDoc=" + doc.RefDoc.ID);
                    // Only a reference that has ledger items must itself be observed; a confirmed
                    // reference without items is enough.
                    if (doc.RefDoc.DocStatus < EDocStatus.Observed && temp.Item1)
                        throw new CException(
                            "مرجع ا{0} : {1} رسيدگي نشده\u200Cاست".Translate(doc.DocDescription,
                                doc.RefDoc.DocDescription));
                }

                doc.OnChangeStatus(s, doc.DocStatus, EDocStatus.Observed, false);
                doc.DocStatus = EDocStatus.Observed;
                if (doc is CPersistable persistable)
                    persistable.SuspendLogging();
                try
                {
                    // Only Observer is set; Confirmer keeps its value from confirmation.
                    doc.Observer = xCurrentUser;
                    await s.SaveOrUpdateAsync(doc);
                    doc.ChangeStatusLog(s);
                }
                finally
                {
                    if (doc is CPersistable resumablePersistable)
                        resumablePersistable.ResumeLogging();
                }
            }
        }
    }

    /// <summary>
    /// One account turnover row of debit and credit totals together with ledger, account and level
    /// identification.
    /// </summary>
    public class CAccTurn
    {
        public long LedgerCode { get; set; }
        public string LedgerName { get; set; }
        public int AccID { get; set; }
        public long AccCode { get; set; }
        public string AccName { get; set; }
        public int Level { get; set; }
        public double Debit { get; set; }
        public double Credit { get; set; }

        /// <summary>
        /// For example, Debit 300 and Credit 120 give a Remain of 180; a negative Remain means
        /// credits exceed debits.
        /// </summary>
        public double Remain => Debit - Credit;
    }

    public class CSummarizeDailyItem : ITagedReportRow
    {
        public int RowNo { get; set; }
        public string AccountCodeName { get; set; }
        public int AccountID { get; set; }
        public long AccountCode { get; set; }
        public int DocNo { get; set; }
        public double Credit { get; set; }
        public double Debit { get; set; }
        public string ItemDate { get; set; }
        public string GroupDate { get; set; }
        /// <summary>
        /// IsCredit is true whenever Credit is nonzero, even if Debit is also nonzero.
        /// </summary>
        public bool IsCredit => Credit != 0;

        public bool Taged { get; set; }
    }

    public class CSummarizeDailyItemComparer : IComparer<CSummarizeDailyItem>
    {
        /// <summary>
        /// The key chains DocNo formatted by StrZero(10), ItemDate, "1" for credit or "0" for debit
        /// rows, and AccountCode formatted by StrZeroR(10). Within one document and date, debit
        /// rows therefore sort before credit rows. A null argument throws.
        /// </summary>
        public int Compare(CSummarizeDailyItem x, CSummarizeDailyItem y)
        {
            string xKey = x.DocNo.StrZero(10) + x.ItemDate + (x.IsCredit ? "1" : "0") +
                          x.AccountCode.StrZeroR(10);
            string yKey = y.DocNo.StrZero(10) + y.ItemDate + (y.IsCredit ? "1" : "0") +
                          y.AccountCode.StrZeroR(10);
            return xKey.CompareTo(yKey);
        }
    }

    public class CCBilanItemComparer : IComparer<CBilanItem>
    {
        public int Compare(CBilanItem x, CBilanItem y)
        {
            // A row whose CurCredit exceeds CurDebit gets prefix "1", so debit or balanced rows
            // sort first. Account codes are compared as unpadded trimmed text: debit rows with
            // codes 12 and 9 compare "012" with "09", so 12 sorts before 9.
            bool flag = x.CurCredit > x.CurDebit;
            bool flag2 = y.CurCredit > y.CurDebit;
            return ((flag ? "1" : "0") + x.AccountCode.ToString().Trim())
                   .CompareTo((flag2 ? "1" : "0") + y.AccountCode.ToString().Trim());
        }
    }
}
