/*
 * Turns raw purchase rows into per-key review totals: rows are grouped on column 6, columns 0 to 3
 * are summed per group, and the remaining columns come from each group's first row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Treasury;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Person;

namespace Solvorio.Purchase
{
    public partial class CPurchaseDocTypeFactory
    {
        public virtual IList<ReviewRow> ListForGoodReviewVendorAgentCenterProjectPlaceDetail(IList<object[]> rows) {
            // Groups keep the order in which their keys first appear, so the returned list follows
            // the input order.
            var query = from x in rows
                group x by x[6]
                    into Y
                  select new
                    {
                        g = Y.Key,
                        itemsAmount = Y.Sum(x => Convert.ToDouble(x[0])), 
                        discount = Y.Sum(x => Convert.ToDouble(x[1])),
                        LtsTax = Y.Sum(x => Convert.ToDouble(x[2])),
                        adjustment = Y.Sum(x => Convert.ToDouble(x[3])),
                        g1 = Y.FirstOrDefault()?[4],
                        g2 = Y.FirstOrDefault()?[5],
                        g3 = (Y.FirstOrDefault())?.ElementAtOrDefault(7) // select element [7]
                    };
            IList<ReviewRow> list = new List<ReviewRow>();
            foreach (var row in query)
            {
                var row2 = new ReviewRow { ID = Convert.ToInt32(row.g), Name = Convert.ToString(row.g1), Code = Convert.ToInt32(row.g2) };
                // These members are bound at run time, so a missing property fails only when these
                // lines run.
                dynamic obj = row2;
                obj.SubSbCode = Convert.ToInt64(row.g3);
                obj.ItemsAmount = Convert.ToDouble(row.itemsAmount);
                obj.Discount = Convert.ToDouble(row.discount);
                // Example: items 100, discount 10, tax 5 and adjustment 1 give Tax 6 and Amount
                // 96.
                obj.Tax = Convert.ToDouble(row.LtsTax) + Convert.ToDouble(row.adjustment);
                obj.Amount = Convert.ToDouble(row.itemsAmount) - Convert.ToDouble(row.discount) + Convert.ToDouble(row.LtsTax) + Convert.ToDouble(row.adjustment);
                list.Add(row2);
            }

            return list;
        }
    }
}
