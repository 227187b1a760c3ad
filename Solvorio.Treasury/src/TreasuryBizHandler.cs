/*
 * Adds Treasury behaviour to the persistable business-handler chain, chosen by action name. On
 * sale-document delete or save, when AccessMgr.UseMarketAsVaset is on, it clears the DerivedDoc
 * link on bank transaction items that point to that document. For "AllocateProjectToMethodList" it
 * splits the method items of the parent receipt or payment into per-project copies. Subject items
 * are grouped by project, opposing items first use up group balances, and method amounts then fill
 * what remains in group order. Every other action, and the sale actions after their work, goes to
 * the base handler with preRes.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using static Solvorio.Kernel.CKernelMgr;

namespace Solvorio.Treasury
{
    public class TreasuryBizHandler : CPersistableBizCustomizeHandler
    {
        /// <summary>
        /// Default handler to perform bizHandler operations
        /// </summary>
        public override object Handle(CPersistable biz, string action = null, object preRes = null, NHibernate.ISession s = null, params object[] otherParams)
        {
            var res = preRes;
            switch (action)
            {
                case "DeleteSaleDoc":
                case "CAbstractSaleDoc.Save":
                {
                    if (!AccessMgr.UseMarketAsVaset)
                        break;
                    // A save clears links only when biz.IsIdle; a delete always clears them.
                    if (action == "CAbstractSaleDoc.Save" && !biz.IsIdle)
                        break;

                    // Finds the bank transaction items whose DerivedDoc is this business
                    // document's ID.
                    foreach (CBankTransactionItem child in CPersistable.GetList<CBankTransactionItem>(s, Condition.MakeNumeric("{0}.DerivedDoc", biz.ID, true), false))
                    {
                        var derivedDoc = child.DerivedDoc;
                        child.DerivedDoc = null;
                        child.Save(s);
                        // Evicted after the cleared link is saved, so the session stops tracking
                        // the formerly linked document.
                        s.Evict(derivedDoc);
                    }
                    break;
                }
                case "AllocateProjectToMethodList":
                    // Returns without calling the base handler; the result is null when projects
                    // are not required or the parent is not a receipt or payment.
                    return AllocateProjectsToMethods(biz as CFinDoc);
            }

            return base.Handle(biz, action, res, s, otherParams);
        }

        private List<CRcvPayDoc> AllocateProjectsToMethods(CFinDoc xBiz)
        {
            if (CKernelMgr.Instance().ProjectIsRequired)
            {
                // بین اقلام موضوع و طرف حسابشان، پروژه تخصیص داده می‌شود.
                List<CRcvPayDoc> res = new List<CRcvPayDoc>();

                if ((xBiz.GenericDoc?.ParentDoc as CRcvPay) is CRcvPay rcvPay)
                {
                    // Rows without a project form their own group. RemainAmount starts equal to
                    // TotalAmount and is reduced by both allocation steps.
                    List<GroupedSubjectItem> groupSubjectItems(IEnumerable<ISbjItem> items) =>
                        items.GroupBy(h => h.Project)
                        .Select(group => new GroupedSubjectItem
                        {
                            Project = group.Key,
                            TotalAmount = group.Sum(i => i.Amount),
                            RemainAmount = group.Sum(o => o.Amount)
                        }).ToList();

                    // Receipts use their receipt subject items as subjects and their payment items
                    // as opposing items; payments do the reverse.
                    var sbjItems = (xBiz.GenericDoc?.ParentDoc as CRcvPay) is CRcv ?
                        groupSubjectItems(rcvPay.RcvSbjItems.Cast<ISbjItem>()) : groupSubjectItems(rcvPay.PaySbjItems.Cast<ISbjItem>());

                    var barterItems = (xBiz.GenericDoc?.ParentDoc as CRcvPay) is CRcv ?
                        rcvPay.PaySbjItems.Cast<ISbjItem>() : rcvPay.RcvSbjItems.Cast<ISbjItem>();

                    // Opposing items must be applied first so that method amounts only fill what
                    // they leave.
                    ApplyBarterItemsToSubjects(barterItems, sbjItems);

                    // Allocating funds by method
                    AllocateToMethods(rcvPay.DocItems, sbjItems, res);

                    return res;
                }
            }

            return null;
        }

        /// <summary>
        /// Each opposing amount fills same-project groups first and then any other group. An amount
        /// beyond all group balances is dropped.
        /// </summary>
        private void ApplyBarterItemsToSubjects(IEnumerable<ISbjItem> xBarterItems, List<GroupedSubjectItem> xSbjItems)
        {
            foreach (var item in xBarterItems)
            {
                var barterItemamount = item.Amount;

                var sameProjectRpmItems = xSbjItems.Where(g => g.Project?.ID == item.Project?.ID).ToList();
                barterItemamount = AllocateAmountToGroups(barterItemamount, sameProjectRpmItems);

                if (barterItemamount > 0)
                {
                    var diffProjectRpmItems = xSbjItems.Where(g => g.Project?.ID != item.Project?.ID).ToList();
                    AllocateAmountToGroups(barterItemamount, diffProjectRpmItems);
                }
            }
        }

        /// <summary>
        /// Greedy split: a method of 100 against groups with 60 and 70 remaining yields copies of
        /// 60 and 40, leaving 30 in the second group. A method amount beyond all balances yields no
        /// copy for the excess.
        /// </summary>
        private void AllocateToMethods(IEnumerable<CRcvPayDoc> xMethods, List<GroupedSubjectItem> xSbjItems, List<CRcvPayDoc> xMethodAllocations)
        {
            foreach (var method in xMethods)
            {
                var subjectsAmount = method.Amount;

                foreach (var item in xSbjItems)
                {
                    if (item.RemainAmount != 0 && subjectsAmount != 0)
                    {
                        // Copies are numbered consecutively across all methods in allocation
                        // order.
                        CRcvPayDoc doc = method.Clone() as CRcvPayDoc;
                        doc.ItemNo = xMethodAllocations.Count + 1;
                        var allocationAmount = Math.Min(subjectsAmount, item.RemainAmount);
                        doc.Amount = allocationAmount;
                        doc.Project = item.Project;
                        item.RemainAmount -= allocationAmount;
                        xMethodAllocations.Add(doc);
                        subjectsAmount -= allocationAmount;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the part of remainingAmount that the groups could not absorb. Both zero tests
        /// use exact double comparison.
        /// </summary>
        private double AllocateAmountToGroups(double remainingAmount, List<GroupedSubjectItem> groupedItems)
        {
            foreach (var group in groupedItems)
            {
                // Skips an exhausted group, so later groups in the list can still receive an
                // amount.
                if (group.RemainAmount == 0) continue;
                if (remainingAmount == 0) break;

                var allocationAmount = Math.Min(remainingAmount, group.RemainAmount);
                group.RemainAmount -= allocationAmount;
                remainingAmount -= allocationAmount;
            }
            return remainingAmount;
        }
    }

    public class GroupedSubjectItem
    {
        public CProject Project { get; set; }
        /// <summary>
        /// Never set by this handler.
        /// </summary>
        public ISbj Subject { get; set; }
        public double TotalAmount { get; set; }
        public double RemainAmount { get; set; }
    }
}
