/*
 * Checks a fiscal year's documents for numbering problems and returns a list of report items. It
 * loads documents dated within the year that have ledger items, ordered with DocKind 2 after all
 * other kinds and then by GenNo. It splits them into those two branches. Each branch gets three
 * checks: unnumbered documents, unused numbers and out-of-order dates.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Resource;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        public List<CRptControlGenNoItem> GenNo2Errors(CFYear xYear)
        {
            List<CRptControlGenNoItem> issues = new List<CRptControlGenNoItem>();
            // Rows come back sorted by branch and then GenNo, and the checks below rely on that
            // order within each branch.
            IList<ViewModel> vmItems = CPersistable.GetList<ViewModel, CGenericDoc>( 
                new QueryParam
                {
                    Select = "{0}.GenNo as GenNo, {0}.DocNo as DocNo, {0}.DocDate as DocDate, {0}.DocKind as DocKind",
                    Condition = Condition.Merge(
                                    Condition.Make("{0}.DocDate", 
                                        xYear.StartDate, 
                                        xYear.EndDate),
                                    Condition.Exists<CGenLdItem>("{0}.GenericDoc",  // Only need to check GenNo in existing generic docs
                                        "1=1", "{0}", ""), true)
                                +
                                @" order by case {0}.DocKind when 2 then 2 else 1 end, {0}.GenNo",
                }, true);
            // With no rows there is nothing to group, and indexing the last element below would
            // fail.
            if (vmItems.Count <= 0) return issues;
            // DocKind 2 forms one branch, and every other kind falls into branch 1.
            var branches = from x in vmItems group x by (Convert.ToInt32(x["DocKind"]) == 2 ? 2 : 1) into grp select grp;
            foreach(var branch in branches)
            {
                var vmBranch = branch.ToList();
                int genFirst = 1;
                dynamic vmLast = vmBranch[vmBranch.Count - 1];
                // Because rows are sorted by GenNo, the last row carries the branch's highest
                // number.
                int genLast = Convert.ToInt32(vmLast.GenNo);
                string lastDocDate = vmLast.DocDate;
                
                // Error 1:
                if(genLast > 0)
                {
                    // An unnumbered document is reported only if it is dated before the
                    // highest-numbered document.
                    foreach (dynamic vmItem in vmBranch)
                        if ((vmItem.GenNo ?? 0) == 0 && vmItem.DocDate.CompareTo(lastDocDate) < 0)
                            issues.Add(new CRptControlGenNoItem("رويدادهاي بدون شماره سند".Translate(),
                                "رويداد شماره {0} مورخ {1} فاقد شماره سند ".Translate((int)vmItem.DocNo, (string)vmItem.DocDate)));
                }
                // Error 2
                for (int i = 0, j = genFirst; j <= genLast; j++)
                {
                    while (i < vmBranch.Count && Convert.ToInt32(vmBranch[i]["GenNo"]) < j) i++;
                    // Once i has skipped rows with smaller numbers, a mismatch means j is missing.
                    // For example, with GenNos 1 and 3, j=2 stops at 3 and is reported.
                    if (i < vmBranch.Count &&
                        Convert.ToInt32(vmBranch[i]["GenNo"]) != j)
                        issues.Add(new CRptControlGenNoItem("شماره هاي استفاده نشده".Translate(),
                            "شماره سند {0} استفاده نشده".Translate(j)));
                }
                // Error 3:
                string lastDate = "";
                foreach (dynamic vmItem in vmBranch)
                {
                    if ((vmItem.GenNo ?? 0) == 0) continue;
                    // Dates are compared as strings. Because lastDate starts empty, the first
                    // numbered document is never flagged.
                    if (lastDate.CompareTo(vmItem.DocDate) > 0)
                        issues.Add(new CRptControlGenNoItem("رويدادهاي بدون رعايت توالي تاريخ".Translate(),
                            "رويداد شماره {0} مورخ {1} توالي تاريخ رعايت نشده ".Translate(((int)vmItem.DocNo).ToString() 
                            + ((int)vmItem.DocKind > 1 ?
                            "شعبه {0}".Translate((int)vmItem.DocKind) : ""), (string)vmItem.DocDate)));
                    lastDate = vmItem.DocDate;
                }
            }
            return issues;
        }
    }
}
