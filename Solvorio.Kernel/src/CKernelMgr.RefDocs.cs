/*
 * Moves financial documents between statuses, compares amounts and quantities within a tolerance,
 * and finds the documents linked to a given document. Nearly every operation is a chain of
 * overloads. A session-less overload resolves the current user where it takes one and opens a
 * session through CalrenorOther. A DBSession overload unwraps its session. The ISession overload
 * does the work. Synchronous forms block on the async ones through CalrenorOther.RunSync. Lookups
 * of referenced and derived documents merge three sources: the document's own RefDoc link, CRefDoc
 * link rows, and the callbacks kept in extraRefDocFuncs and extraDerivedDocFuncs.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// Blocks the caller until the ISession async overload finishes, so the null check and the
        /// fallback to the current user happen there.
        /// </summary>
        public void UpToObserved(ISession s, IFinDoc doc, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => UpToObservedAsync(s, doc, xCurrentUser));
        }
        /// <summary>
        /// Opens its own session through DoAsyncWithDBISession, so the status change runs in a
        /// session this call owns. A null document returns before any session is opened.
        /// </summary>
        public async Task UpToObservedAsync(IFinDoc doc, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;
            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;
            await CalrenorOther.DoAsyncWithDBISession(async (s) => await UpToObservedAsync(s, doc, xCurrentUser));
        }
        public async Task UpToObservedAsync(ISession s, IFinDoc doc, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;
            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;
            // Hands off to the UpToObserved overload that takes the document, the user and then
            // the session, in that order, which differs from the public overloads.
            await UpToObserved(doc, xCurrentUser, s);
        }

        /// <summary>
        /// Virtual, so a subclass can change the session-less synchronous entry; the other
        /// overloads do not route through it.
        /// </summary>
        public virtual void DownToDraft(IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(doc, generateGenldItems, xCurrentUser));
        }
        /// <summary>
        /// Reads dbs.Session directly, so a null dbs throws here, unlike the GetRefDocs overloads,
        /// which use dbs?.Session.
        /// </summary>
        public void DownToDraft(DBSession dbs, IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(dbs.Session, doc, generateGenldItems, xCurrentUser));
        }
        public void DownToDraft(ISession s, IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => DownToDraftAsync(s, doc, generateGenldItems, xCurrentUser));
        }
        public async Task DownToDraftAsync(IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;
            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;
            // The user resolved above is passed down, but the ISession overload does not forward
            // it to DownToDraft(doc, s, generateGenldItems).
            await CalrenorOther.DoAsyncWithDBISession(async (s) => await DownToDraftAsync(s, doc, generateGenldItems, xCurrentUser));
        }
        /// <summary>
        /// A null document does nothing; otherwise the document goes back to draft (CKernelMgr.StatusSteps.cs), its GL
        /// items generated on the given session only when generateGenldItems is true.
        /// </summary>
        public async Task DownToDraftAsync(ISession s, IFinDoc doc, bool generateGenldItems = false, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;
            await DownToDraft(doc, s, generateGenldItems);
        }
        public void DownToConfirm(IFinDoc doc, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => DownToConfirmAsync(doc, xCurrentUser));
        }
        public void DownToConfirm(DBSession dbs, IFinDoc doc, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => DownToConfirmAsync(dbs.Session, doc, xCurrentUser));
        }
        public void DownToConfirm(ISession s, IFinDoc doc, CAppUser xCurrentUser = null)
        {
            CalrenorOther.RunSync(() => DownToConfirmAsync(s, doc, xCurrentUser));
        }
        public async Task DownToConfirmAsync(IFinDoc doc, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;
            if (xCurrentUser == null)
                xCurrentUser = AccessMgr.Instance().CurrentUser;
            await CalrenorOther.DoAsyncWithDBISession(async (s) => await DownToConfirmAsync(s, doc, xCurrentUser));
        }
        /// <summary>
        /// Unlike the session-less overload, this one does not resolve a user, and the user it
        /// receives is not passed on.
        /// </summary>
        public async Task DownToConfirmAsync(ISession s, IFinDoc doc, CAppUser xCurrentUser = null)
        {
            if (doc == null) return;
            // The actual move to confirmed status is made by DownOrCustomizeStatusAsync on the
            // given session.
            await DownOrCustomizeStatusAsync(s, doc);
        }

        public event EventHandler OnCurrentYearChanged;

        /// <summary>
        /// The less, equal and greater tests use the same tolerance, so for any pair exactly one of
        /// them is true. For example, if b lies within Epsilon of a, IsEqual is true and IsGreater
        /// and IsLess are both false; only a gap larger than Epsilon counts as greater or less. The
        /// Qty variants do the same with QtyEpsilon.
        /// </summary>
        public static bool IsEqual(double a, double b)
        { return Math.Abs(a - b) <= Epsilon; }
        public static bool IsEqualQty(double a, double b)
        { return Math.Abs(a - b) <= QtyEpsilon; }
        public static bool IsGreater(double a, double b)
        { return a - b > Epsilon; }
        public static bool IsGreaterQty(double a, double b)
        { return a - b > QtyEpsilon; }
        public static bool IsLess(double a, double b)
        { return b - a > Epsilon; }
        public static bool IsLessQty(double a, double b)
        { return b - a > QtyEpsilon; }

        /// <summary>
        /// Decimal forms use EpsilonDecimal and QtyEpsilonDecimal, so they have tolerances of their
        /// own, separate from the double constants.
        /// </summary>
        public static bool IsEqual(decimal a, decimal b)
        { return Math.Abs(a - b) <= EpsilonDecimal; }
        public static bool IsEqualQty(decimal a, decimal b)
        { return Math.Abs(a - b) <= QtyEpsilonDecimal; }
        /// <summary>
        /// Mixed overloads convert the double with Convert.ToDecimal before comparing, which throws
        /// OverflowException for NaN, infinity or a value outside the decimal range.
        /// </summary>
        public static bool IsEqual(decimal a, double b)
        { return IsEqual(a, Convert.ToDecimal(b)); }
        public static bool IsEqualQty(decimal a, double b)
        { return IsEqualQty(a, Convert.ToDecimal(b)); }
        public static bool IsGreater(decimal a, decimal b)
        { return a - b > EpsilonDecimal; }
        public static bool IsGreaterQty(decimal a, decimal b)
        { return a - b > QtyEpsilonDecimal; }
        public static bool IsGreater(decimal a, double b)
        { return IsGreater(a, Convert.ToDecimal(b)); }
        public static bool IsGreaterQty(decimal a, double b)
        { return IsGreaterQty(a, Convert.ToDecimal(b)); }
        public static bool IsGreater(double a, decimal b)
        { return IsGreater(Convert.ToDecimal(a), b); }
        public static bool IsGreaterQty(double a, decimal b)
        { return IsGreaterQty(Convert.ToDecimal(a), b); }

        /// <summary>
        /// Sign tests share the tolerance band: a value between minus Epsilon and Epsilon,
        /// inclusive, counts as neither negative nor positive.
        /// </summary>
        public static bool IsNegetive(double a) { return a < -1 * Epsilon; }
        public static bool IsNegetiveQty(double a) { return a < -1 * QtyEpsilon; }
        public static bool IsNegetive(decimal a) { return a < -1 * EpsilonDecimal; }
        public static bool IsNegetiveQty(decimal a) { return a < -1 * QtyEpsilonDecimal; }
        public static bool IsPosetive(double a) { return a > Epsilon; }
        public static bool IsPosetiveQty(double a) { return a > QtyEpsilon; }
        public static bool IsPosetive(decimal a) { return a > EpsilonDecimal; }
        public static bool IsPosetiveQty(decimal a) { return a > QtyEpsilonDecimal; }

        /// <summary>
        /// Callbacks that outside code assigns; each receives a list of CSubSb.
        /// </summary>
        public Action<IList<CSubSb>> SubSbToPerson { get; set; }
        public Action<IList<CSubSb>> SubSbToCustomer { get; set; }
        public Action<IList<CSubSb>> SubSbToVendor { get; set; }

        /// <summary>
        /// Each registration is appended, so GetRefDocsAsync calls the functions in registration
        /// order with the same session and filters. Registering one function twice calls it twice,
        /// though the final Distinct collapses repeated results.
        /// </summary>
        public void RegisterRefDocFunc(Func<ISession, int, string, string, string, Task<IList<CGenericDoc>>> f)
        {
            extraRefDocFuncs.Add(f);
        }
        /// <summary>
        /// Same as RegisterRefDocFunc, but for the list that GetDerivedDocsAsync consults.
        /// </summary>
        public void RegisterDerivedDocFunc(Func<ISession, int, string, string, string, Task<IList<CGenericDoc>>> f)
        {
            extraDerivedDocFuncs.Add(f);
        }
        public IList<CGenericDoc> GetRefDocs
            (int docId, string refRole = null, string docRole = null, string docType = null)
        {
            // Opens a session through CalrenorOther for the duration of the query and runs the
            // ISession overload inside it.
            return CalrenorOther.RunWithDBISession(s => GetRefDocs(s, docId, refRole, docRole, docType));
        }
        public List<CGenericDoc> GetRefDocs
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            // A null dbs becomes a null session, which is passed on unchanged.
            return GetRefDocs(dbs?.Session, docId, refRole, docRole, docType);
        }
        public List<CGenericDoc> GetRefDocs
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunSync(() => GetRefDocsAsync(s, docId, refRole, docRole, docType));
        }

        public int GetRefDocsCount
            (int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunWithDBISession(s => GetRefDocsCount(s, docId, refRole, docRole, docType));
        }
        public int GetRefDocsCount
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return GetRefDocsCount(dbs?.Session, docId, refRole, docRole, docType);
        }
        public int GetRefDocsCount
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunSync(() => GetRefDocsCountAsync(s, docId, refRole, docRole, docType));
        }

        public async Task<List<CGenericDoc>> GetRefDocsAsync
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return await GetRefDocsAsync(dbs?.Session, docId, refRole, docRole, docType);
        }
        /// <summary>
        /// Collects the documents that the document docId refers to. First come documents reached
        /// through its own RefDoc link, then the RefDoc ends of CRefDoc rows whose Doc is docId,
        /// then whatever the registered extra functions return.
        /// </summary>
        public async Task<List<CGenericDoc>> GetRefDocsAsync
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            var res = new List<CGenericDoc>();
            // An ID of 0 returns an empty list without querying.
            if (docId == 0) return res;
            // The direct RefDoc link has no roles. It is therefore searched only when no docRole
            // is given and refRole is empty or exactly "default" (a case-sensitive match).
            if (string.IsNullOrEmpty(docRole))
            {
                if (string.IsNullOrEmpty(refRole) || refRole.Equals("default"))
                {
                    // The Exists condition selects the CGenericDoc rows that are the RefDoc of the
                    // document with ID docId, narrowed by docType.
                    res.AddRange(await CPersistable.GetListAsync<CGenericDoc>(s, new QueryParam()
                    {
                        Condition = Condition.Merge
                            (Condition.Make("{0}.DocType", docType),
                            Condition.Exists
                            <CGenericDoc>("{0}.RefDoc", Condition.MakeNumeric("{0}", docId), "{0}"))
                    }));
                }
            }
            res.AddRange(await CPersistable.GetListAsync<CGenericDoc, CRefDoc>(s, new QueryParam()
            {
                Select = "{0}.RefDoc",
                Condition = Condition.Merge
                (Condition.MakeNumeric("{0}.Doc", docId),
                            Condition.Make("{0}.DocRole", docRole), //cannot be placed in 'exists'!
                            Condition.Make("{0}.RefDoc.DocType", docType),
                            Condition.Make("{0}.RefRole", refRole))
            }));
            // Each extra function receives the same session and filter values; a null or empty
            // result is skipped.
            foreach (var f in this.extraRefDocFuncs)
            {
                var xres = await f(s, docId, refRole, docRole, docType);
                if (xres != null && xres.Any())
                {
                    res.AddRange(xres);
                }
            }
            // Distinct relies on CGenericDoc's equality, so a document found by more than one
            // source appears once only as far as that equality treats the results as equal.
            return res?.Distinct()?.ToList();
        }
        public async Task<int> GetRefDocsCountAsync
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return await GetRefDocsCountAsync(dbs?.Session, docId, refRole, docRole, docType);
        }
        /// <summary>
        /// Adds up two counts without merging them, and does not consult the extra functions. A
        /// document linked both through RefDoc and through a CRefDoc row gives a list of 1 from
        /// GetRefDocsAsync but a count of 2 here. The long total is cast to int at the end.
        /// </summary>
        public async Task<int> GetRefDocsCountAsync
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            long res = 0;
            if (docId == 0) return (int)res;
            if (string.IsNullOrEmpty(docRole))
            {
                if (string.IsNullOrEmpty(refRole) || refRole.Equals("default"))
                {
                    // Counts distinct IDs, so repeats within this one source are not counted
                    // twice.
                    res += await CPersistable.GetAsync<long, CGenericDoc>(s, new QueryParam()
                    {
                        Select = "count(distinct {0}.ID)",
                        Condition = Condition.Merge
                            (Condition.Make("{0}.DocType", docType),
                            Condition.Exists
                            <CGenericDoc>("{0}.RefDoc", Condition.MakeNumeric("{0}", docId), "{0}"))
                    });
                }
            }
            // Counts distinct referenced document IDs among matching CRefDoc rows; this total is
            // simply added to the first.
            res += await CPersistable.GetAsync<long, CRefDoc>(s, new QueryParam()
            {
                Select = "count(distinct {0}.RefDoc.ID)",
                Condition = Condition.Merge
                (Condition.MakeNumeric("{0}.Doc", docId),
                            Condition.Make("{0}.DocRole", docRole),
                            Condition.Make("{0}.RefDoc.DocType", docType),
                            Condition.Make("{0}.RefRole", refRole))
            });
            return (int)res;
        }

        public IList<CGenericDoc> GetDerivedDocs
            (int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunWithDBISession
                (s => GetDerivedDocs(s, docId, refRole, docRole, docType));
        }
        /// <summary>
        /// Passes dbs itself to the DBSession async overload, which unwraps it with dbs?.Session.
        /// </summary>
        public List<CGenericDoc> GetDerivedDocs
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunSync(() => GetDerivedDocsAsync
                (dbs, docId, refRole, docRole, docType));
        }
        public List<CGenericDoc> GetDerivedDocs
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunSync(() => GetDerivedDocsAsync
                (s, docId, refRole, docRole, docType));
        }

        public int GetDerivedDocsCount
            (int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunWithDBISession
                (s => GetDerivedDocsCount(s, docId, refRole, docRole, docType));
        }
        public int GetDerivedDocsCount
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunSync(() => GetDerivedDocsCountAsync
                (dbs, docId, refRole, docRole, docType));
        }
        public int GetDerivedDocsCount
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return CalrenorOther.RunSync(() => GetDerivedDocsCountAsync
                (s, docId, refRole, docRole, docType));
        }

        public async Task<List<CGenericDoc>> GetDerivedDocsAsync
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return await GetDerivedDocsAsync(dbs?.Session, docId, refRole, docRole, docType);
        }
        /// <summary>
        /// Works in the opposite direction to GetRefDocsAsync. It finds documents whose own RefDoc
        /// is docId, then the Doc ends of CRefDoc rows whose RefDoc is docId, then the results of
        /// the extra derived-document functions.
        /// </summary>
        public async Task<List<CGenericDoc>> GetDerivedDocsAsync
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            var res = new List<CGenericDoc>();
            // An ID of 0 returns an empty list without querying.
            if (docId == 0) return res;
            if (string.IsNullOrEmpty(docRole))
            {
                if (string.IsNullOrEmpty(refRole) || refRole.Equals("default"))
                {
                    // Only role-free lookups search the direct RefDoc column, following the same
                    // docRole and refRole rule as GetRefDocsAsync.
                    res.AddRange(await CPersistable.GetListAsync<CGenericDoc>(s, Condition.Merge
                        (Condition.MakeNumeric("{0}.RefDoc", docId),
                        Condition.Make("{0}.DocType", docType))));
                }
            }
            res.AddRange(await CPersistable.GetListAsync<CGenericDoc, CRefDoc>(s, new QueryParam()
            {
                Select = "{0}.Doc",
                Condition = Condition.Merge
                (Condition.MakeNumeric("{0}.RefDoc", docId),
                            Condition.Make("{0}.RefRole", refRole),
                            Condition.Make("{0}.DocRole", docRole), //cannot be placed in 'exists'!
                            Condition.Make("{0}.Doc.DocType", docType))
            }));
            foreach (var f in this.extraDerivedDocFuncs)
            {
                var xres = await f(s, docId, refRole, docRole, docType);
                if (xres != null && xres.Any())
                {
                    res.AddRange(xres);
                }
            }
            // Duplicates across the sources are removed with CGenericDoc's equality, as in
            // GetRefDocsAsync.
            return res.Distinct()?.ToList();
        }
        public async Task<int> GetDerivedDocsCountAsync
            (DBSession dbs, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            return await GetDerivedDocsCountAsync(dbs?.Session, docId, refRole, docRole, docType);
        }
        /// <summary>
        /// Adds the distinct count from the direct RefDoc column to the distinct count from CRefDoc
        /// rows. It does not remove overlap between the two and ignores the extra functions, so it
        /// can differ from the length of the GetDerivedDocsAsync list.
        /// </summary>
        public async Task<int> GetDerivedDocsCountAsync
            (ISession s, int docId, string refRole = null, string docRole = null, string docType = null)
        {
            long res = 0;
            if (docId == 0) return (int)res;
            if (string.IsNullOrEmpty(docRole))
            {
                if (string.IsNullOrEmpty(refRole) || refRole.Equals("default"))
                {
                    res += await CPersistable.GetAsync<long, CGenericDoc>(s, new QueryParam()
                    {
                        Select = "count(distinct {0}.ID)",
                        Condition = Condition.Merge
                        (Condition.MakeNumeric("{0}.RefDoc", docId),
                        Condition.Make("{0}.DocType", docType))
                    });
                }
            }
            res += await CPersistable.GetAsync<long, CRefDoc>(s, new QueryParam()
            {
                Select = "count(distinct {0}.Doc.ID)",
                Condition = Condition.Merge
                (Condition.MakeNumeric("{0}.RefDoc", docId),
                            Condition.Make("{0}.RefRole", refRole),
                            Condition.Make("{0}.DocRole", docRole), //cannot be placed in 'exists'!
                            Condition.Make("{0}.Doc.DocType", docType))
            });
            return (int)res;
        }

        /// <summary>
        /// NONE matches any kind, and INTERNAL matches only INTERNAL. For example, (INTERNAL, NONE)
        /// is true because the NONE test comes first, (INTERNAL, X) is false for any other X, and
        /// any two kinds that are neither NONE nor INTERNAL match.
        /// </summary>
        public static bool IsMatchDocKind(EDocKind DocKind1, EDocKind DocKind2)
        {
            if (DocKind1 == EDocKind.NONE || DocKind2 == EDocKind.NONE) return true;
            if (DocKind1 == EDocKind.INTERNAL && DocKind2 != EDocKind.INTERNAL) return false;
            if (DocKind2 == EDocKind.INTERNAL && DocKind1 != EDocKind.INTERNAL) return false;
            return true;
        }
        /// <summary>
        /// When DefaultYear is null, CurrentYear keeps its previous value; otherwise it is replaced
        /// by the default year.
        /// </summary>
        public void SetCurrentYear()
        {
            var yr = this.DefaultYear;
            if (yr != null)
            {
                this.CurrentYear = yr;
            }
        }
    }
}
