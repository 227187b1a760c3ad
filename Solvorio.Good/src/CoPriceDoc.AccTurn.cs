// The ledger turnover of the
// accounts that the cost price draws its wages and overhead from.
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;

namespace Solvorio.Good
{
    public partial class CCostPriceDoc
    {
        /// <summary>
        /// The turnover from FromDate to DocDate of the accounts whose IDs xAccIDs lists (comma-separated): the balance
        /// in total and per ledger. xTitle names the cost whose accounts are not set.
        /// </summary>
        public Tuple<Double, IList<CAccTurn>> GetAccTurn(string xTitle, string xAccIDs, string xExtraCnd = "")
        {
            var ids = (xAccIDs ?? "").Split(',').Where(i => !CalrenorOther.Empty(i)).Select(i => Convert.ToInt32(i.Trim())).ToList();
            if (ids.Count == 0)
                throw new CException("حسابهاي {0} تعيين نشده است".Translate(xTitle));
            var turns = CKernelMgr.Instance().GetAccTurns(EAccountType.Account,
                Condition.Merge(Condition.MakeInNumeric("g.AccountID", ids), Condition.Make("d.DocDate", FromDate, DocDate), xExtraCnd), 0);
            return Tuple.Create(turns.Sum(t => t.Remain), turns);
        }
    }
}
