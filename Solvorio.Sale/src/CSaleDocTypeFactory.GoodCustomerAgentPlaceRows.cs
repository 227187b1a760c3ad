/*
 * Collapses detail rows into one ReviewRow per key at input index 6, summing the amount columns
 * and taking the descriptive fields from each group's first row. The grouping builds an
 * intermediate array whose positions differ from the input's, and the second loop reads those new
 * positions.
 */
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Print;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {
        public virtual IList<ReviewRow> ListForGoodReviewCustomerAgentPlaceDetail(IList<object[]> rows)
        {
            // Each input row must supply indexes 0 to 6; index 7 is optional, and 8 and 9 are read
            // only when the gold pattern is on.
            var q = rows.GroupBy(x => x[6]).Select(g => {
                var row = new object[] {
                    g.Key,
                    g.Sum(x => Convert.ToDouble(x[0])),
                    g.Sum(x => Convert.ToDouble(x[1])),
                    g.Sum(x => Convert.ToDouble(x[2])),
                    g.Sum(x => Convert.ToDouble(x[3])),
                    g.FirstOrDefault()?[4],
                    g.FirstOrDefault()?[5],
                    g.FirstOrDefault()?.ElementAtOrDefault(7),
                    CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[8])) : 0.0,
                    CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[9])) : 0.0,
                };
                return row;
            }).ToList();
            var result = new List<ReviewRow>();
            foreach (var x in q)
            {
                // Here x[5] and x[6] carry input indexes 4 and 5, and x[0] is the group key.
                dynamic r = new ReviewRow() { ID = Convert.ToInt32(x[0]), Name = Convert.ToString(x[5]), Code = Convert.ToInt64(x[6]) };
                // A missing input index 7 arrives as null and converts to 0.
                r.SubSbCode = Convert.ToInt64(x[7]);
                r.ItemsAmount = Convert.ToDouble(x[1]);
                r.Discount = Convert.ToDouble(x[2]);
                r.Tax = Convert.ToDouble(x[3]) + Convert.ToDouble(x[4]);
                // For sums 100, 10, 5 and 3, Tax is 8 and Amount is 98.
                r.Amount = Convert.ToDouble(x[1]) - Convert.ToDouble(x[2]) +
                    Convert.ToDouble(x[3]) + Convert.ToDouble(x[4]);
                if (CMarketMgr.HasGoldPattern)
                {
                    r.MakingAmount = Convert.ToDouble(x[8]);
                    r.BenefitAmount = Convert.ToDouble(x[9]);
                }
                result.Add(r);
            }
            return result;
        }
    }
}
