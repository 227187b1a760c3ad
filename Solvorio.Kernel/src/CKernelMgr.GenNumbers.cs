/*
 * Assigns document numbers (GenNo) and reference numbers (GenLdRefNo) to selected generic
 * documents, and reverts a document from Observed to Confirm status. The documents are numbered in
 * groups of kind and date, and only within the current fiscal year. The numbering methods use a
 * two-call protocol. A call without a selected number may return the candidate numbers for the
 * user to pick from. The caller then calls again with the chosen number. A null return means the
 * numbers were written, cleared or the user cancelled. A separate static helper appends a
 * customization handler to a linked chain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Messenger;
using Solvorio.Resource;
using NHibernate;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// Returns a tuple only when the user must pick a number, holding the sorted candidates and
        /// how many groups were already numbered. Otherwise it writes the numbers and returns null.
        /// </summary>
        public Tuple<IList<int>, int> SetGenNo(IList<GenericDocProxy> xDocs, int? xUserSelectedNo = null)
        {
            if (xDocs.Count == 0)
            {
                throw new Exception("رويدادي انتخاب نشده است".Translate());
            }
            // Only Observed documents can be numbered; one document in any other status rejects
            // the whole selection.
            if (xDocs.Any(x => x.DocStatus != EDocStatus.Observed))
            {
                throw new Exception("رويدادهاي انتخاب شده بايد داراي وضعيت رسيدگي باشند");
            }
            // ReceiptOperational is folded into ReceiptAccounting so both share one numbering
            // group. For example, (ReceiptOperational, d1) and (ReceiptAccounting, d1) collapse
            // into one pair. Pairs are sorted by kind, then date, so earlier dates are numbered
            // first.
            var kinds = xDocs.Select(x => new { DocKind = x.DocKind == EDocKind.ReceiptOperational ? EDocKind.ReceiptAccounting : x.DocKind, x.DocDate})
                    .Distinct().OrderBy(x => x.DocKind).ThenBy(x => x.DocDate)
                    .ToList();
            // Checks that the earliest and latest selected dates both fall inside the current
            // year.
            if (CalrenorOther.Between(kinds.Min(x => x.DocDate), kinds.Max(x => x.DocDate), Instance().CurrentYear.StartDate, Instance().CurrentYear.EndDate) == false)
            {
                throw new Exception("تاريخ رويداد انتخاب شده در محدوده سال مالي جاري نيست".Translate());
            }
            List<GenericDocProxy> gdocs0 = xDocs.Where(x => x.GenNo != 0).ToList();
            // If any selected document already has a number and the user confirms, only those
            // documents are cleared to 0 and nothing is assigned. If the user declines, numbering
            // proceeds.
            if (gdocs0.Any() && CMessengerMgr.Instance().ShowConfirm("آيا مايل به حذف شماره سند هستيد؟".Translate()))
            {
                CGenericDoc.UpdateDocsGenNo("GenNo", gdocs0, 0);
                return null;
            }
            // True when some kind appears with more than one date. That switches to per-date
            // numbering with plain max+1 numbers, which skips candidate choice and shifting.
            var havingMultipleDataKinds = kinds.GroupBy(x => x.DocKind).Any(x => x.Count() > 1);
            if (havingMultipleDataKinds && !CMessengerMgr.Instance().ShowConfirm("رويدادهاي انتخاب شده تاريخ هاي متفاوت دارند آيا تخصيص شماره سند به تفكيك تاريخ انجام شود؟".Translate()))
            {
                return null;
            }
            // Counts the groups written so far; it is returned with the candidate list.
            int cnt = 0;
            foreach (var kdt in kinds)
            {
                var docs = xDocs.Where(x => x.DocDate == kdt.DocDate && (x.DocKind == kdt.DocKind || ((x.DocKind == EDocKind.ReceiptOperational && kdt.DocKind == EDocKind.ReceiptAccounting )))).ToList();
                // A non-empty result rejects this group, and the message names that date. This
                // keeps earlier dates of the kind from staying unnumbered.
                var docd = CGenericDoc.GetMinDocDateWithoutGenNo("GenNo", kdt.DocDate, kdt.DocKind);
                if (docd.Empty() == false)
                {
                    throw new Exception("رويدادهاي {0} كه قبل از {1} ميباشد شماره گذاري نشده اند.".Translate(docd, kdt.DocDate + (kdt.DocKind == EDocKind.ReceiptBranch2 ? "شعبه دو".Translate() : "")));
                }
                // Only the first document's number is read as the group's current number.
                var lockedGenNo = docs.First().GenNo;
                int genNo = 0;
                int genChange = 0;
                var isLastGenNoDate = CGenericDoc.IsLastGenNoDate("GenNo", kdt.DocDate, kdt.DocKind);
                if (!havingMultipleDataKinds)
                {
                    // True when the group has a number and the count reported for that number
                    // equals the group's size, meaning the group alone holds it.
                    var justGenNo = lockedGenNo > 0 && docs.Count == CGenericDoc.GetGenNoCount("GenNo", lockedGenNo, kdt.DocKind);
                    var otherGens = CGenericDoc.GetOtherGenNoList(kdt.DocDate, kdt.DocKind, "GenNo", lockedGenNo, justGenNo);
                    var firstGenNo = CGenericDoc.GetFirstGenNo("GenNo", kdt.DocDate, kdt.DocKind);
                    var lastGenNo = justGenNo && lockedGenNo > 0 ? lockedGenNo : CGenericDoc.GetLastGenNo("GenNo", kdt.DocDate, kdt.DocKind);
                    // Fills the range from the first to the last number, skipping the group's own
                    // number. Example: first 3, last 6, locked 5, other list {8} gives candidates
                    // {3,4,6,8} after sorting.
                    for (int i = firstGenNo; i <= lastGenNo; i++)
                    {
                        if (i != lockedGenNo && otherGens.Contains(i) == false)
                        {
                            otherGens.Add(i);
                        }
                    }
                    otherGens = otherGens.OrderBy(x => x).ToList();
                    if (otherGens.Count > 0)
                    {
                        if (xUserSelectedNo == null)
                        {
                            // On the first call the method stops here with no write for this
                            // group. The caller re-invokes it with xUserSelectedNo.
                            return new Tuple<IList<int>, int>(otherGens, cnt);
                        }
                        else
                        {
                            genNo = xUserSelectedNo.GetValueOrDefault();
                            // Cleared so the chosen number applies to this group only; a later
                            // group with candidates returns its own list again.
                            xUserSelectedNo = null;
                            if (lockedGenNo == 0 && genNo == 0)
                            {
                                // Picking 0 for an unnumbered group whose date isn't the last
                                // numbered date means inserting a number mid-sequence, so later
                                // numbers must move up.
                                if (isLastGenNoDate == false)
                                {
                                    genChange = 1;
                                }
                            }
                            else if (lockedGenNo != 0 && genNo != 0)
                            {
                                // Renumbering a group that alone held its number leaves a gap, so
                                // the numbers from it onward move down.
                                if (justGenNo)
                                {
                                    genChange = -1;
                                }
                            }
                        }
                    }
                }
                if (genNo == 0)
                {
                    // After the last numbered date, the new number is the kind's overall max plus
                    // one. Otherwise the max is taken with this date passed in.
                    if (isLastGenNoDate)
                    {
                        genNo = CGenericDoc.GetMaxGenNo("GenNo", null, kdt.DocKind) + 1;
                    }
                    else
                    {
                        genNo = CGenericDoc.GetMaxGenNo("GenNo", kdt.DocDate, kdt.DocKind) + 1;
                    }
                }
                if (!havingMultipleDataKinds && genChange != 0)
                {
                    string message = "";
                    if (genChange > 0)
                    {
                        message = "با انجام اين كار، شماره اسناد " + genNo + " به بعد، يك واحد اضافه مي‌شود";
                    }
                    else
                    {
                        message = "با انجام اين كار، شماره اسناد " + lockedGenNo + " به بعد، يك واحد كم مي‌شود";
                    }
                    // Declining aborts before this group is written; groups handled earlier in the
                    // loop stay written.
                    if (CMessengerMgr.Instance().ShowConfirm(message + " آيا عمليات ادامه يابد؟ ") == false)
                        throw new Exception("عمليات متوقف شد");
                    var query = "update GenericDoc";
                    if (genChange > 0)
                    {
                        // Example with genNo 7: numbers 7, 8, 9 become 8, 9, 10, freeing 7 for
                        // this group. ObjVer is bumped on every shifted row.
                        query += " set GenNo = GenNo + 1, ObjVer = ObjVer + 1";
                        query += " where GenNo >= " + genNo;
                    }
                    else
                    {
                        query += " set GenNo = GenNo - 1, ObjVer = ObjVer + 1";
                        query += " where GenNo >= " + lockedGenNo;
                    }
                    // Single quotes are doubled so each year bound stays inside its SQL string
                    // literal.
                    query += " and DocDate between '" + (Instance().CurrentYear.StartDate ?? "").Replace("'", "''") + "' and '" + (Instance().CurrentYear.EndDate ?? "").Replace("'", "''") + "'";
                    // Only documents that have ledger items take part in the shift, and only those
                    // of the same numbering kind, as GetMaxGenNo counts them.
                    query += " and exists(select ID from GenLdItem where DocID = GenericDoc.ID)";
                    // DocKind2 maps to stored code 2; every other kind maps to codes 1 and 4.
                    query += " and DocKind in (" + (kdt.DocKind == EDocKind.DocKind2 ? "2" : "1, 4") + ")";
                    DBOpr.ExecuteQuery(query, false);
                }
                // Writes the chosen or computed number to every document in the group.
                CGenericDoc.UpdateDocsGenNo("GenNo", docs, genNo);
                cnt++;
            }
            return null;
        }
        /// <summary>
        /// Follows the same protocol as SetGenNo for reference numbers. It accepts a null list, has
        /// no status or earlier-date checks, and never shifts other documents.
        /// </summary>
        public Tuple<IList<int>, int> SetGenLdRefNo(IList<GenericDocProxy> xDocs, int? xUserSelectedNo = null)
        {
            if (xDocs == null || xDocs.Count == 0)
            {
                throw new Exception("رويدادي انتخاب نشده است".Translate());
            }
            var kinds = xDocs.Select(x => new { DocKind = x.DocKind == EDocKind.ReceiptOperational ? EDocKind.ReceiptAccounting : x.DocKind, x.DocDate })
                    .Distinct().OrderBy(x => x.DocKind).ThenBy(x => x.DocDate)
                    .ToList();
            if (CalrenorOther.Between(kinds.Min(x => x.DocDate), kinds.Max(x => x.DocDate), Instance().CurrentYear.StartDate, Instance().CurrentYear.EndDate) == false)
            {
                throw new Exception("تاريخ رويداد انتخاب شده در محدوده سال مالي جاري نيست".Translate());
            }
            List<GenericDocProxy> gdocs0 = xDocs.Where(x => x.GenLdRefNo != 0).ToList();
            if (gdocs0.Any() && CMessengerMgr.Instance().ShowConfirm("آيا مايل به حذف شماره عطف هستيد؟".Translate()))
            {
                CGenericDoc.UpdateDocsGenNo("GenLdRefNo", gdocs0, 0);
                return null;
            }
            var havingMultipleDataKinds = kinds.GroupBy(x => x.DocKind).Any(x => x.Count() > 1);
            if (havingMultipleDataKinds && !CMessengerMgr.Instance().ShowConfirm("رويدادهاي انتخاب شده تاريخ هاي متفاوت دارند آيا تخصيص عطف به تفكيك تاريخ انجام شود؟".Translate()))
            {
                return null;
            }
            int cnt = 0;
            foreach (var kdt in kinds)
            {
                var docs = xDocs.Where(x => x.DocDate == kdt.DocDate && (x.DocKind == kdt.DocKind || ((x.DocKind == EDocKind.ReceiptOperational && kdt.DocKind == EDocKind.ReceiptAccounting)))).ToList();
                var lockedGenLdRefNo = docs.First().GenLdRefNo;
                int refno = 0;
                if (!havingMultipleDataKinds)
                {
                    // Candidates come only from this list; no range is filled in, and the false
                    // argument is passed where SetGenNo passes justGenNo.
                    var otherGens = CGenericDoc.GetOtherGenNoList(kdt.DocDate, kdt.DocKind, "GenLdRefNo", lockedGenLdRefNo, false);
                    if (otherGens.Count > 0)
                    {
                        if (xUserSelectedNo == null)
                        {
                            return new Tuple<IList<int>, int>(otherGens, cnt);
                        }
                        else
                        {
                            refno = xUserSelectedNo.GetValueOrDefault();
                            xUserSelectedNo = null;
                        }
                    }
                }
                if (refno == 0)
                {
                    // A new reference number is always the kind's overall max plus one, whatever
                    // the date.
                    refno = CGenericDoc.GetMaxGenNo("GenLdRefNo", null, kdt.DocKind) + 1;
                }
                CGenericDoc.UpdateDocsGenNo("GenLdRefNo", docs, refno);
            }
            return null;
        }
        /// <summary>
        /// Walks the chain from HandleBizCustomization and appends next at the tail. Nothing
        /// happens when next is already present, when the head is null, or when the walk returns to
        /// the head.
        /// </summary>
        public static void SetNextBizCustomizeHandler(CPersistableBizCustomizeHandler next)
        {
            var curr = HandleBizCustomization;
            while (curr != null)
            {
                if (curr == next)
                    break;
                if (curr.Next == null)
                {
                    curr.Next = next;
                    break;
                }
                else
                {
                    curr = curr.Next;
                    if (curr == HandleBizCustomization)
                        break;
                }
            }
        }
        /// <summary>
        /// Returns a document from Observed to Confirm; a null doc does nothing.
        /// </summary>
        internal async Task DownOrCustomizeStatusAsync(ISession s, IFinDoc doc)
        {
            if (doc != null)
            {
                if (doc.OnChangeStatusControlRefDoc)
                {
                    // Counts documents in Observed status or past it that reference this one; any
                    // such document blocks the status change.
                    var c = await s.CreateQuery("select Count(g.ID) from CGenericDoc g where g.DocStatus >= ? and g.RefDoc=?")
                        .SetInt32(0, (int)EDocStatus.Observed)
                        .SetEntity(1, doc)
                        .SetMaxResults(1)
                        .UniqueResultAsync();
                    // A null or zero count lets the revert proceed.
                    if (c != null && (long)c > 0)
                        throw new CException("اين سند مرجع اسناد ديگري است كه رسيدگي شده‌اند،لذا نمي توان آنرا به وضعيت تاييد برگرداند".Translate());
                }
                // The status-change hook runs before DocStatus is assigned.
                doc.OnChangeStatus(s, EDocStatus.Observed, EDocStatus.Confirm, false);
                doc.DocStatus = EDocStatus.Confirm;
                // With UseGenNo set to 2, the revert also clears the document number.
                if (Instance().UseGenNo == 2)
                {
                    doc.GenericDoc.GenNo = 0;
                }

                // Logging is suspended while saving and writing the status log, and the finally
                // block resumes it even if the save throws. A document that isn't a CPersistable
                // skips both calls.
                var loggingSuspendedCpersistable = (IDoc)doc as CPersistable;
                loggingSuspendedCpersistable?.SuspendLogging();
                try
                {
                    // Clears the observer recorded for the Observed status before saving.
                    doc.Observer = null;
                    await s.SaveOrUpdateAsync(doc);
                    doc.ChangeStatusLog(s);
                }
                finally
                {
                    loggingSuspendedCpersistable?.ResumeLogging();
                }
            }
        }
    }
}
