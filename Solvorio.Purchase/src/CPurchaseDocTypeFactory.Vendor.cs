// The vendor review's rows. Each query row is one
// document's line sums [items, line discounts, tax, toll] and its [discount, add-ons, paid], returns negated.
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Person;
using Solvorio.Tree;

namespace Solvorio.Purchase
{
    public partial class CPurchaseDocTypeFactory
    {
        /// <summary>
        /// The totals of one document row from column from on: items, discounts (the lines' and the document's), tax
        /// and toll together, add-ons, the invoice's amount and what is left unpaid.
        /// </summary>
        private static void addVendorAmounts(dynamic obj, object[] x, int from)
        {
            double v(int i) => Convert.ToDouble(x[from + i]);
            obj.ItemsAmount += v(0);
            obj.Discount += v(1) + v(4);
            obj.Tax += v(2) + v(3);
            obj.Apx += v(5);
            var amount = v(0) - v(1) - v(4) + v(2) + v(3) + v(5);
            obj.Amount += amount;
            obj.Remain += amount - v(6);
        }

        private static ReviewRow newVendorRow(ReviewRow row)
        {
            dynamic obj = row;
            obj.ItemsAmount = 0.0;
            obj.Discount = 0.0;
            obj.Tax = 0.0;
            obj.Apx = 0.0;
            obj.Amount = 0.0;
            obj.Remain = 0.0;
            return row;
        }

        /// <summary>
        /// One row a purchase agent, cost center, project or place (the row's columns 7 to 10: name, code, ID and the
        /// agent's sub-ledger code); with remained, only those with something left unpaid.
        /// </summary>
        public virtual IList<ReviewRow> ListForVendorReviewAgentCenterProjectPlaceDetail(IList<object[]> rows, bool remained)
        {
            var list = new List<ReviewRow>();
            foreach (var g in rows.GroupBy(x => x[9]))
            {
                var first = g.First();
                var row = newVendorRow(new ReviewRow { ID = Convert.ToInt32(g.Key), Name = Convert.ToString(first[7]), Code = Convert.ToInt64(first[8]) });
                dynamic obj = row;
                obj.SubSbCode = Convert.ToInt64(first.ElementAtOrDefault(10));
                foreach (var x in g)
                    addVendorAmounts(obj, x, 0);
                if (!remained || obj.Remain != 0.0)
                    list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// One row a good: [ID, code, name, unit, weight, quantity, items, line discounts, tax, toll].
        /// </summary>
        public virtual IList<ReviewRow> ListForVendorReviewGoodDetail(IList<object[]> rows)
        {
            var list = new List<ReviewRow>();
            foreach (var g in rows.GroupBy(x => x[0]))
            {
                var first = g.First();
                var row = new ReviewRow { ID = Convert.ToInt32(g.Key), Code = Convert.ToInt64(first[1]), Name = Convert.ToString(first[2]) };
                dynamic obj = row;
                obj.UnitName = Convert.ToString(first[3]);
                obj.Weight = g.Sum(x => Convert.ToDouble(x[4]));
                obj.Qty = g.Sum(x => Convert.ToDouble(x[5]));
                obj.ItemsAmount = g.Sum(x => Convert.ToDouble(x[6]));
                obj.Discount = g.Sum(x => Convert.ToDouble(x[7]));
                obj.Tax = g.Sum(x => Convert.ToDouble(x[8]) + Convert.ToDouble(x[9]));
                obj.Amount = obj.ItemsAmount - obj.Discount + obj.Tax;
                list.Add(row);
            }
            return list;
        }

        /// <summary>
        /// One row a vendor node, in the nodes' order, totalling the rows whose vendor leaf's path (column 0) lies under
        /// it; withTurn leaves out nodes with no documents, remained those with nothing left unpaid.
        /// </summary>
        public virtual IList<ReviewRow> ListForVendorReviewMaster(IEnumerable<IPersonNode> nodes, IList<object[]> list, bool withTurn, bool remained)
        {
            var result = new List<ReviewRow>();
            foreach (var node in nodes)
            {
                var row = newVendorRow(new ReviewRow { TreeNode = node });
                dynamic obj = row;
                obj.SubSbCode = (node as IPersonLeaf)?.BizRef?.SubSb?.Code ?? 0L;
                var rows = list.Where(x => Convert.ToString(x[0]).StartsWith(node.Path)).ToList();
                foreach (var x in rows)
                    addVendorAmounts(obj, x, 1);
                if ((!withTurn || rows.Count > 0) && (!remained || obj.Remain != 0.0))
                    result.Add(row);
            }
            return result;
        }
    }
}
