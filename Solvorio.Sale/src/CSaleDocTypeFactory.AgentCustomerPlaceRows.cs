/*
 * Collapses flat per-document review rows into one ReviewRow per customer place. Input arrays are
 * grouped by element 10. Indexes 0–7 are summed, while the name, code and place id come from the
 * group's first row. Indexes 12 and 13 are summed only when CMarketMgr.HasGoldPattern is set. The
 * second loop reads the shifted grouped layout back by index to fill each view model.
 */
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;

using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Tree;
using NHibernate.Criterion;
using NHibernate.Linq;
using NHibernate.Mapping;
using NHibernate.Type;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;


namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {
        /// <summary>
        /// Input arrays need at least 11 elements, with amounts convertible to double. When
        /// remained is true, places whose Remain is exactly zero are dropped.
        /// </summary>
        public virtual IList<ReviewRow> ListForAgentReviewCustomerPlaceDetail(IList<object[]> rows, bool remained)
        {
            var groupedRows = rows
             .GroupBy(x => x[10]) // group by CustomerPlace
             .Select(g =>
             {
                 var row = new object[]
                 {
                    g.Key, // CustomerPlace
                    g.Sum(x => Convert.ToDouble (x[0])), // ItemsAmount
                    g.Sum(x => Convert.ToDouble(x[1])), // Discount
                    g.Sum(x => Convert.ToDouble(x[2])), // Tax
                    g.Sum(x => Convert.ToDouble(x[3])), // Toll
                    g.Sum(x => Convert.ToDouble(x[4])), // document Discount
                    g.Sum(x => Convert.ToDouble(x[5])), // Apx
                    g.Sum(x => Convert.ToDouble(x[6])), // Pay
                    g.Sum(x => Convert.ToDouble(x[7])), // Audit
                    g.FirstOrDefault()?[8], // CustomerName
                    g.FirstOrDefault()?[9], //  CustomerCode
                    null,
                    null,
                    null
                 };
                 // ElementAtOrDefault yields null for arrays without an element 11, and
                 // Convert.ToInt64 later turns that null into 0.
                 row[11] = (object)g.FirstOrDefault()?.ElementAtOrDefault(11); //  CustomerPlaceId
                 // Without the gold pattern, slots 12 and 13 hold 0 and input indexes 12 and 13
                 // are never read.
                 row[12] = (object)(CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[12])) : 0); // MakingAmount
                 row[13] = (object)(CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[13])) : 0); // BenefitAmount
                 return row;
             }).ToList();

            var res = new List<ReviewRow>();
            foreach (var r in groupedRows)
            {
                var o = new ReviewRow();
                ((BViewModel)o).ID = Convert.ToInt32(r[0]);
                // Slot 0 holds the group key, so slot 9 carries input index 8 (name) and slot 10
                // carries input index 9 (code).
                o.Name = Convert.ToString(r[9]);
                o.Code = Convert.ToInt64(r[10]);
                dynamic d = o;
                d.SubSbCode = Convert.ToInt64(r[11]);
                d.ItemsAmount = Convert.ToDouble(r[1]);
                // Both discounts are merged into one column, and tax and toll are merged
                // into another.
                d.Discount = Convert.ToDouble(r[2]) + Convert.ToDouble(r[5]);
                d.Tax = Convert.ToDouble(r[3]) + Convert.ToDouble(r[4]);
                d.Apx = Convert.ToDouble(r[6]);
                // For example, items 100, discounts 5 + 3, tax 9 + toll 2 and Apx 1 give 100 -
                // 8 + 11 + 1 = 104.
                d.Amount = Convert.ToDouble(r[1]) - (Convert.ToDouble(r[2]) + Convert.ToDouble(r[5]))
                    + Convert.ToDouble(r[3]) + Convert.ToDouble(r[4])
                    + Convert.ToDouble(r[6]);
                // Slot 8 is the summed Audit and slot 7 the summed Pay, so Audit 120 and Pay 100
                // give a Remain of 20.
                d.Remain = Convert.ToDouble(r[8]) - Convert.ToDouble(r[7]);
                // The zero test is exact, so a tiny floating-point residue keeps the row even when
                // remained is true.
                if (!(remained && d.Remain == 0))
                {
                    if (CMarketMgr.HasGoldPattern)
                    {
                        d.MakingAmount = Convert.ToDouble(r[12]);
                        d.BenefitAmount = Convert.ToDouble(r[13]);
                    }
                    res.Add(o);
                }
            }
            return res;
        }
    }
}
