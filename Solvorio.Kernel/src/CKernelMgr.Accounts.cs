// CKernelMgr: account turnovers and the staired/grouped print layouts of ledger lines (members its callers use).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Solvorio.Common;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Choices of the turn/remain check lists of the account reviews.
    /// </summary>
    public enum ERemainType
    {
        withRemain = 1,
        withTurn = 2,
        oldRemain = 3,
        debitTurnOnly = 4,
        creditTurnOnly = 5,
    }

    public partial class CKernelMgr
    {
        /// <summary>
        /// Debit and credit turnovers of the second-level nodes of the tree of xType (ledgers of the accounts),
        /// each posted node rolled up to its second-level ancestor. The condition is SQL on GenLdItem g and
        /// GenericDoc d; xDocStatus is a bit mask of EDocStatus (0 for all).
        /// </summary>
        public IList<CAccTurn> GetAccTurns(EAccountType xType, string xCnd, int xDocStatus)
        {
            var nodeType = xType == EAccountType.SubSb ? typeof(CSubSb) : xType == EAccountType.Place ? typeof(CPlace)
                : xType == EAccountType.Center ? typeof(CCenter) : xType == EAccountType.Project ? typeof(CProject) : typeof(CAccount);
            var column = "g." + nodeType.Name.Substring(1) + "ID";
            var sql = "select " + column + ", sum(g.Debit), sum(g.Credit) from GenLdItem g join GenericDoc d on d.ID = g.DocID where "
                + Condition.Merge(column + " is not null", Condition.MakeBitMask<EDocStatus>("d.DocStatus", xDocStatus), xCnd)
                + " group by " + column;
            var turns = new Dictionary<int, CAccTurn>();
            foreach (object[] row in DBSession.GetListSQL(sql))
            {
                var node = (ITreeNode)CPersistable.Get(nodeType, Convert.ToInt32(row[0]));
                var ledger = node.Depth > 1 ? node.Parents[1] : node;
                if (!turns.TryGetValue(ledger.ID, out var turn))
                    turns[ledger.ID] = turn = new CAccTurn { AccID = ledger.ID, AccCode = ledger.Code, AccName = ledger.Name, LedgerCode = ledger.Code, LedgerName = ledger.Name, Level = ledger.Depth + 1 };
                turn.Debit += Convert.ToDouble(row[1] ?? 0);
                turn.Credit += Convert.ToDouble(row[2] ?? 0);
            }
            return turns.Values.OrderBy(t => t.AccCode).ToList();
        }

        /// <summary>
        /// GetAccTurns reduced to remains: a debit remain stays in Debit, a credit remain moves to Credit.
        /// </summary>
        public IList<CAccTurn> GetAccRemains(EAccountType xType, string xCnd, int xDocStatus)
        {
            var turns = GetAccTurns(xType, xCnd, xDocStatus);
            foreach (var turn in turns)
            {
                var remain = turn.Remain;
                turn.Debit = remain > 0 ? remain : 0;
                turn.Credit = remain < 0 ? -remain : 0;
            }
            return turns;
        }

        /// <summary>
        /// Turnovers in two levels, each first-level row (Level 1, the sum of its rows) followed by its second-level
        /// rows (Level 2), both ordered by code (or name) as text. With a SubSb, place, center or project level in
        /// xAccountLevel the first level is the posted account and the second that item; otherwise the first is the
        /// ledger and the second the posted account, or its third-level ancestor when xAccIsLevel3. The conditions are
        /// SQL on GenLdItem g and GenericDoc d; xAccountCnd and xDocKindCnd may name the account and the kind as {0}.
        /// </summary>
        public List<CAccTurn> GetAccTurnsWithSubSb(int xAccountLevel, string xCnd, int xDocStatus, string xAccountCnd, bool xAccIsLevel3,
            string xAccDetailCnd, string xDocKindCnd, bool xOrderByCode = true)
        {
            var type = AccountLevelToAccountType(xAccountLevel);
            var detailType = type == EAccountType.SubSb ? typeof(CSubSb) : type == EAccountType.Place ? typeof(CPlace)
                : type == EAccountType.Center ? typeof(CCenter) : type == EAccountType.Project ? typeof(CProject) : null;
            var detail = detailType == null ? null : "g." + detailType.Name.Substring(1) + "ID";
            var sql = "select g.AccountID, " + (detail ?? "0") + ", sum(g.Debit), sum(g.Credit) from GenLdItem g join GenericDoc d on d.ID = g.DocID where "
                + Condition.Merge("g.AccountID is not null", detail == null ? "" : detail + " is not null", Condition.MakeBitMask<EDocStatus>("d.DocStatus", xDocStatus),
                    xCnd, CalrenorOther.Format(xAccountCnd, "g.AccountID"), xAccDetailCnd, CalrenorOther.Format(xDocKindCnd, "d.DocKind"))
                + " group by g.AccountID" + (detail == null ? "" : ", " + detail);
            var heads = new Dictionary<int, CAccTurn>();
            var rows = new Dictionary<int, Dictionary<int, CAccTurn>>();
            foreach (object[] row in DBSession.GetListSQL(sql))
            {
                var account = (ITreeNode)CPersistable.Get(typeof(CAccount), Convert.ToInt32(row[0]));
                var first = detailType != null ? account : account.Depth > 1 ? account.Parents[1] : account;
                var second = detailType != null ? (ITreeNode)CPersistable.Get(detailType, Convert.ToInt32(row[1]))
                    : xAccIsLevel3 && account.Depth > 2 ? account.Parents[2] : account;
                if (!heads.TryGetValue(first.ID, out var head))
                {
                    heads[first.ID] = head = new CAccTurn { AccID = first.ID, AccCode = first.Code, AccName = first.Name, LedgerCode = first.Code, LedgerName = first.Name, Level = 1 };
                    rows[first.ID] = new Dictionary<int, CAccTurn>();
                }
                if (!rows[first.ID].TryGetValue(second.ID, out var turn))
                    rows[first.ID][second.ID] = turn = new CAccTurn { AccID = second.ID, AccCode = second.Code, AccName = second.Name, LedgerCode = first.Code, LedgerName = first.Name, Level = 2 };
                foreach (var t in new[] { head, turn })
                {
                    t.Debit += Convert.ToDouble(row[2] ?? 0);
                    t.Credit += Convert.ToDouble(row[3] ?? 0);
                }
            }
            Func<CAccTurn, string> order = t => xOrderByCode ? t.AccCode.ToString() : t.AccName;
            var list = new List<CAccTurn>();
            foreach (var head in heads.Values.OrderBy(order, StringComparer.CurrentCulture))
            {
                list.Add(head);
                list.AddRange(rows[head.AccID].Values.OrderBy(order, StringComparer.CurrentCulture));
            }
            return list;
        }

        /// <summary>
        /// Two analysis-tree items are equal when both are missing or both have the same ID.
        /// </summary>
        public static bool GenAccountEqual(IGenericAccount a, IGenericAccount b)
        {
            return a == null ? b == null : b != null && a.ID == b.ID;
        }

        /// <summary>
        /// Merges the lines of one voucher that share side, account, SubSb, place, center and project; a merged
        /// line gets the brief description with its count. Unless xIgnoreSummarizeSingleItems, single lines get
        /// the brief description too.
        /// </summary>
        public IList<IGenLdItem> BriefGenLdItems(IList<IGenLdItem> xGenLdItems, bool xIgnoreSummarizeSingleItems)
        {
            var list = new List<IGenLdItem>();
            var counts = new Dictionary<IGenLdItem, int>();
            foreach (var i in xGenLdItems)
            {
                var same = list.FirstOrDefault(j => j.ParentID == i.ParentID && j.DocID == i.DocID && j.IsCredit == i.IsCredit
                    && GenAccountEqual(j.Account, i.Account) && GenAccountEqual(j.SubSb, i.SubSb) && GenAccountEqual(j.Place, i.Place)
                    && GenAccountEqual(j.Center, i.Center) && GenAccountEqual(j.Project, i.Project));
                if (same == null)
                {
                    list.Add(i);
                    counts[i] = 1;
                    continue;
                }
                same.Debit += i.Debit;
                same.Credit += i.Credit;
                same.DocRefNo = "";
                same.Dsc = GetBriefGenLdDsc(++counts[same]);
            }
            if (!xIgnoreSummarizeSingleItems)
                foreach (var i in list.Where(i => counts[i] == 1))
                    i.Dsc = GetBriefGenLdDsc(1);
            return list;
        }

        /// <summary>
        /// Staired layout: per voucher the debit lines, then the credit lines, each ordered by account code.
        /// StairedCode joins the codes of the printed trees; StairedDsc is the account (under its parent when
        /// xPrintOutline), the printed tree names and the line's description, credit lines one step indented.
        /// </summary>
        public IList<IGenLdItem> SetToStaired(IList<IGenLdItem> xGenLdItems, bool xPrintSubSb, bool xPrintPlace, bool xPrintCenter, bool xPrintOutline, bool xPrintProject)
        {
            var list = xGenLdItems.OrderBy(i => i.ParentID).ThenBy(i => i.DocID).ThenBy(i => i.IsCredit).ThenBy(i => i.AccountCode).ToList();
            int row = 0, parent = -1;
            foreach (var i in list)
            {
                row = i.ParentID == parent ? row + 1 : 1;
                parent = i.ParentID;
                i.RowNo = row;
                i.StairedCode = stairedCode(i, true, xPrintSubSb, xPrintPlace, xPrintCenter, xPrintProject);
                i.StairedDsc = (i.IsCredit ? "    " : "") + stairedName(i, true, xPrintSubSb, xPrintPlace, xPrintCenter, xPrintProject, xPrintOutline)
                    + (string.IsNullOrEmpty(i.Dsc) ? "" : " : " + i.Dsc);
            }
            return list;
        }

        /// <summary>
        /// Grouped layout: per voucher and side, one tagged head line per account (per account and SubSb when
        /// xLevel is SubSb or lower) carrying the group's Debit and Credit, then its lines with their part
        /// amount in Amount and the rest of the printed trees and description as StairedCode/StairedDsc.
        /// </summary>
        public IList<IGenLdItem> SetToGrouped(IList<IGenLdItem> xGenLdItems, bool xPrintSubSb, bool xPrintPlace, bool xPrintCenter, bool xPrintOutline, bool xPrintProject, EAccountLevel xLevel)
        {
            var bySubSb = xPrintSubSb && xLevel >= EAccountLevel.SubSb;
            var list = new List<IGenLdItem>();
            var groups = xGenLdItems.GroupBy(i => new { i.ParentID, i.DocID, i.IsCredit, Account = i.Account?.ID, SubSb = bySubSb ? i.SubSb?.ID : null })
                .OrderBy(g => g.Key.ParentID).ThenBy(g => g.Key.DocID).ThenBy(g => g.Key.IsCredit).ThenBy(g => g.First().AccountCode).ThenBy(g => g.First().SubSbCode);
            foreach (var g in groups)
            {
                var head = (IGenLdItem)typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g.First(), null);
                head.Debit = g.Sum(i => i.Debit);
                head.Credit = g.Sum(i => i.Credit);
                head.Amount = 0;
                head.Taged = true;
                head.StairedCode = stairedCode(head, true, bySubSb, false, false, false);
                head.StairedDsc = (g.Key.IsCredit ? "    " : "") + stairedName(head, true, bySubSb, false, false, false, xPrintOutline);
                list.Add(head);
                foreach (var i in g)
                {
                    i.Amount = i.Debit + i.Credit;
                    i.Debit = 0;
                    i.Credit = 0;
                    i.StairedCode = stairedCode(i, false, xPrintSubSb && !bySubSb, xPrintPlace, xPrintCenter, xPrintProject);
                    var name = stairedName(i, false, xPrintSubSb && !bySubSb, xPrintPlace, xPrintCenter, xPrintProject, false);
                    i.StairedDsc = (g.Key.IsCredit ? "        " : "    ") + name + (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(i.Dsc) ? "" : " : ") + i.Dsc;
                    list.Add(i);
                }
            }
            return list;
        }

        private static string stairedCode(IGenLdItem i, bool account, bool subSb, bool place, bool center, bool project)
        {
            return string.Join("-", new IGenericAccount[] { account ? i.Account : null, subSb ? i.SubSb : null, place ? i.Place : null, center ? i.Center : null, project ? i.Project : null }
                .Where(a => a != null).Select(a => a.Code.ToString()));
        }

        private static string stairedName(IGenLdItem i, bool account, bool subSb, bool place, bool center, bool project, bool outline)
        {
            var names = new List<string>();
            if (account && i.Account != null)
                names.Add((outline && i.Account.Parent is ITreeNode p ? p.Name + " / " : "") + i.Account.Name);
            foreach (var a in new IGenericAccount[] { subSb ? i.SubSb : null, place ? i.Place : null, center ? i.Center : null, project ? i.Project : null })
                if (a != null)
                    names.Add(a.Name);
            return string.Join(" / ", names);
        }
    }
}
