/*
 * Moves the subsidiary, center and project parts of receive and pay subject items from a source
 * combination to a destination one, for documents in a date range that match an optional
 * document-number and account filter. The checks all run before any data is changed, so most
 * invalid requests fail without touching the database. It then loads the matching documents in one
 * session, rewrites the matching items in memory, saves each document and commits once at the end.
 * A zero id on either side means that part is not specified: a zero destination clears the field
 * on the items that match.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Resource;

namespace Solvorio.Treasury
{
    public partial class CTreasuryMgr
    {
        public void ChangeRcvPayAccounts(string docNoCnd, string xFromDate, string xToDate, bool rcvSbj, bool paySbj,
            string xAccountCnd,
            int xSrcSubSbID, int xSrcCenterID, int xSrcProjectID,
            int xDestSubSbID, int xDestCenterID, int xDestProjectID,
            bool draftDocs)
        {
            // Returns quietly when neither item kind is selected, because there would be nothing
            // to query or change.
            if (!rcvSbj && !paySbj)
                return;
            if (!CalrenorDateTime.ValidDate(xFromDate) || !CalrenorDateTime.ValidDate(xToDate))
                throw new Exception("محدوده  تاريخ تعيين نشده است!".Translate());
            // The ids are loaded only when an account filter is given, so the list is null
            // otherwise. The filter at 127 checks that the account filter is empty before it
            // touches this list.
            IList<int> accountIds = CalrenorOther.Empty(xAccountCnd) ? null : CPersistable.GetList<int, CAccount>(new QueryParam { Select = "{0}.ID", Condition = xAccountCnd });
            // Compares the whole ordered triple: source (5,0,0) against destination (5,0,0) is
            // refused, but (5,0,0) against (7,0,0) is allowed.
            if (new[] { xSrcSubSbID, xSrcCenterID, xSrcProjectID }.SequenceEqual(new[] { xDestSubSbID, xDestCenterID, xDestProjectID }))
                throw new Exception("اجزاء حساب مبدا و مقصد يکسان هستند".Translate());
            // Item-level filter: the account condition is moved onto the item's Sbj.Account path
            // and combined with the source parts.
            var condition1 = Condition.Merge(
                CalrenorOther.Format(xAccountCnd, "{0}.Sbj.Account"),
                Condition.MakeNumeric("{0}.SubSb", xSrcSubSbID),
                Condition.MakeNumeric("{0}.Center", xSrcCenterID),
                Condition.MakeNumeric("{0}.Project", xSrcProjectID)
                );
            // Document-level filter on the document number and the date range. Later it is
            // formatted with "{0}.RcvPay" so it can be used from an item.
            var condition2 = Condition.Merge(
                docNoCnd,
                Condition.Make("{0}.GenericDoc.DocDate", xFromDate, xToDate));
            // A destination subsidiary cannot go on an account without subsidiaries. Clearing one
            // (only a source given) cannot leave empty an account that needs one. The center and
            // project blocks below follow the same pattern.
            if (xDestSubSbID > 0)
            {
                var cond = Condition.Merge(condition1, "{0}.Sbj.Account.HasSubSb = 0", CalrenorOther.Format(condition2, "{0}.RcvPay"));
                if (rcvSbj && CPersistable.Exist<CRcvSbjItem>(cond))
                    throw new CException("حساب معين موضوعات دريافت تفصيلي ندارد!".Translate());
                if (paySbj && CPersistable.Exist<CPaySbjItem>(cond))
                    throw new CException("حساب معين موضوعات پرداخت تفصيلي ندارد!".Translate());
            }
            else if (xSrcSubSbID > 0)
            {
                var cond = Condition.Merge(condition1, "{0}.Sbj.Account.HasSubSb = 1", CalrenorOther.Format(condition2, "{0}.RcvPay"));
                if (rcvSbj && CPersistable.Exist<CRcvSbjItem>(cond))
                    throw new CException("حساب معين موضوعات دريافت تفصيلي دارد و تفصيلي تعيين نشده است!".Translate());
                if (paySbj && CPersistable.Exist<CPaySbjItem>(cond))
                    throw new CException("حساب معين موضوعات پرداخت تفصيلي دارد و تفصيلي تعيين نشده است!".Translate());
            }

            if (xDestCenterID > 0)
            {
                var cond = Condition.Merge(condition1, "{0}.Sbj.Account.HasCenter = 0", CalrenorOther.Format(condition2, "{0}.RcvPay"));
                if (rcvSbj && CPersistable.Exist<CRcvSbjItem>(cond))
                    throw new CException("حساب معين موضوعات دريافت مركزهزينه ندارد!".Translate());
                if (paySbj && CPersistable.Exist<CPaySbjItem>(cond))
                    throw new CException("حساب معين موضوعات پرداخت مركزهزينه ندارد!".Translate());
            }
            else if (xSrcCenterID > 0)
            {
                var cond = Condition.Merge(condition1, "{0}.Sbj.Account.HasCenter = 1", CalrenorOther.Format(condition2, "{0}.RcvPay"));
                if (rcvSbj && CPersistable.Exist<CRcvSbjItem>(cond))
                    throw new CException("حساب معين موضوعات دريافت مركزهزينه دارد و مركزهزينه تعيين نشده است!".Translate());
                if (paySbj && CPersistable.Exist<CPaySbjItem>(cond))
                    throw new CException("حساب معين موضوعات پرداخت مركزهزينه دارد و مركزهزينه تعيين نشده است!".Translate());
            }

            // When projects are required, a destination project needs no account check. Clearing a
            // project is refused for each selected kind without any query.
            if (xDestProjectID > 0)
            {
                if (!CKernelMgr.Instance().ProjectIsRequired)
                {
                    var cond = Condition.Merge(condition1, "{0}.Sbj.Account.HasProject = 0", CalrenorOther.Format(condition2, "{0}.RcvPay"));
                    if (rcvSbj && CPersistable.Exist<CRcvSbjItem>(cond))
                        throw new CException("حساب معين موضوعات دريافت پروژه ندارد!".Translate());
                    if (paySbj && CPersistable.Exist<CPaySbjItem>(cond))
                        throw new CException("حساب معين موضوعات پرداخت پروژه ندارد!".Translate());
                }
            }
            else if (xSrcProjectID > 0)
            {
                if (!CKernelMgr.Instance().ProjectIsRequired)
                {
                    var cond = Condition.Merge(condition1, "{0}.Sbj.Account.HasProject = 1", CalrenorOther.Format(condition2, "{0}.RcvPay"));
                    if (rcvSbj && CPersistable.Exist<CRcvSbjItem>(cond))
                        throw new CException("حساب معين موضوعات دريافت پروژه دارد و پروژه تعيين نشده است!".Translate());
                    if (paySbj && CPersistable.Exist<CPaySbjItem>(cond))
                        throw new CException("حساب معين موضوعات پرداخت پروژه دارد و پروژه تعيين نشده است!".Translate());
                }
                else
                {
                    if (rcvSbj)
                        throw new CException("براي حساب معين موضوعات دريافت پروژه اجباري است و پروژه تعيين نشده است!".Translate());
                    if (paySbj)
                        throw new CException("براي حساب معين موضوعات پرداخت پروژه اجباري است و پروژه تعيين نشده است!".Translate());
                }
            }
            var session = new DBSession(false, true);
            try
            {
                // Narrows the documents to those holding at least one matching item of a selected
                // kind. When both kinds are selected, either one is enough.
                condition2 = Condition.Merge(condition2,
                    Condition.MergeOr(
                        rcvSbj ? Condition.Exists<CRcvSbjItem>("{0}.RcvPay", condition1) : "",
                        paySbj ? Condition.Exists<CPaySbjItem>("{0}.RcvPay", condition1) : ""
                        ));
                // With draftDocs set, any matching document whose status is above Draft aborts the
                // whole run before anything is loaded for saving.
                if (draftDocs && CPersistable.Exist<CRcvPay>(session, Condition.Merge(condition2, Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocStatus", (int)EDocStatus.Draft))))
                {
                    // Closed here before the throw. The finally block checks IsOpen, so it does
                    // not close the session a second time.
                    session.Close();
                    throw new CException("حساب مبدا در مستندات غير پيش نويس به كار رفته است".Translate());
                }

                var items = CPersistable.GetXList<CRcvPay>(session, condition2);
                // An empty result stops the run before any destination entity is loaded.
                if (items?.Count <= 0)
                    throw new CException("موردي يافت نشد".Translate());
                // Each destination is loaded once in the same session and shared by every item. A
                // zero id gives null, and assigning it clears the field.
                var subSb = xDestSubSbID == 0 ? null : CPersistable.Get<CSubSb>(session, xDestSubSbID);
                var center = xDestCenterID == 0 ? null : CPersistable.Get<CCenter>(session, xDestCenterID);
                var project = xDestProjectID == 0 ? null : CPersistable.Get<CProject>(session, xDestProjectID);
                foreach (var item in items)
                {
                    // Both collections are gathered as ISbjItem so one rewrite loop handles
                    // receive and pay items alike.
                    var allSbjItems = new List<ISbjItem>();
                    if (rcvSbj)
                        allSbjItems.AddRange(item.RcvSbjItems);
                    if (paySbj)
                        allSbjItems.AddRange(item.PaySbjItems);
                    // A loaded document carries all its items, not only the ones that matched, so
                    // the source filter is applied again here. Example: for a document with items
                    // on subsidiary 5 and 8 and a source of 5, only the item on 5 changes.
                    foreach (var sbjItem in allSbjItems.Where(x => (((CalrenorOther.Empty(xAccountCnd) || accountIds.Contains(x.Account.ID))
                        && (xSrcSubSbID == 0 || x.SubSb?.ID == xSrcSubSbID)
                        && (xSrcCenterID == 0 || x.Center?.ID == xSrcCenterID))
                        && (xSrcProjectID == 0 || x.Project?.ID == xSrcProjectID))))
                    {
                        // Only parts that have a source or destination id are touched. If only
                        // subsidiary ids are given, center and project stay as they are. When the
                        // item has an account that does not take subsidiaries, the field is set to
                        // null instead of the destination.
                        if (xSrcSubSbID != 0 || xDestSubSbID != 0)
                            sbjItem.SubSb = sbjItem.Account == null || sbjItem.Account.HasSubSb ? subSb : null;

                        // Also depends on the global UseCenter setting: if it is off, the center
                        // is cleared instead of set.
                        if (xSrcCenterID != 0 || xDestCenterID != 0)
                            sbjItem.Center = CKernelMgr.Instance().UseCenter && (sbjItem.Account == null || sbjItem.Account.HasCenter) ? center : null;

                        if (xSrcProjectID != 0 || xDestProjectID != 0)
                            sbjItem.Project = CKernelMgr.Instance().UseProject && (sbjItem.Account == null || sbjItem.Account.HasProject) ? project : null;
                    }
                    // Each document is saved in the shared session with
                    // IgnoreCurrentYearValidation set.
                    item.IgnoreCurrentYearValidation = true;
                    item.Save(session);
                }
                // Commits only after every document has saved, so nothing is committed if any save
                // throws.
                session.Commit();
            }
            finally
            {
                if (session.Session.IsOpen)
                    session.Close();
            }
        }
    }
}
