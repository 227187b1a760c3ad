/*
 * Both methods turn raw query rows (object arrays) into one ReviewRow per distinct value in column
 * 0, for an agent's goods review. Rows sharing that key are merged: code, name and, in the first
 * method, unit come from the group's first row, and every numeric column is summed. Tax and Amount
 * are then derived from the summed totals. The two gold-only totals are summed and copied only
 * while CMarketMgr.HasGoldPattern is set.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Sale {
    public partial class CSaleDocTypeFactory: ISaleDocTypeFactory {

        public virtual IList<ReviewRow> ListForAgentReviewGoodDetail(IList<object[]> rows)
        {
            // Keys are compared with object equality, so the resulting rows follow the order in
            // which each key first appears. Columns 4 to 9 hold weight, qty, items amount,
            // discount and two tax parts; 10 and 11 are read only with the gold flag, otherwise 0
            // is stored.
            var t = rows.GroupBy(x => x[0])
                .Select(g => new object[]{ g.Key, g.FirstOrDefault()?[1], g.FirstOrDefault()?[2], g.FirstOrDefault()?[3], g.Sum(x => System.Convert.ToDouble(x[4])), g.Sum(x => System.Convert.ToDouble(x[5])), g.Sum(x => System.Convert.ToDouble(x[6])), g.Sum(x => System.Convert.ToDouble(x[7])), g.Sum(x => System.Convert.ToDouble(x[8])), g.Sum(x => System.Convert.ToDouble(x[9])), CMarketMgr.HasGoldPattern ? g.Sum(x => System.Convert.ToDouble(x[10])): 0d, CMarketMgr.HasGoldPattern ? g.Sum(x => System.Convert.ToDouble(x[11])): 0d })
                .ToList();
            var l = new List<ReviewRow>();
            foreach(var x in t) {
                var s = new ReviewRow();
                ((BViewModel)s).ID = Convert.ToInt32(x[0]);
                s.Code = Convert.ToInt64(x[1]);
                s.Name = Convert.ToString(x[2]);
                // Properties set through the dynamic reference are bound at run time, so a missing
                // or mistyped property throws then, not at compile time.
                dynamic a = s;
                a.UnitName = Convert.ToString(x[3]);
                a.Weight = Convert.ToDouble(x[4]);
                a.Qty = Convert.ToDouble(x[5]);
                a.ItemsAmount = Convert.ToDouble(x[6]);
                a.Discount = Convert.ToDouble(x[7]);
                a.Tax = Convert.ToDouble(x[8]) + Convert.ToDouble(x[9]);
                // For example, summed items 150, discount 10 and tax parts 5 and 3 give Tax 8 and
                // Amount 150 - 10 + 5 + 3 = 148.
                a.Amount = Convert.ToDouble(x[6]) - Convert.ToDouble(x[7]) + Convert.ToDouble(x[8]) + Convert.ToDouble(x[9]);
                if (CMarketMgr.HasGoldPattern) {
                    a.MakingAmount = Convert.ToDouble(x[10]);
                    a.BenefitAmount = Convert.ToDouble(x[11]);
                }
                l.Add(s);
            }
            return l;
        }

        public virtual IList<ReviewRow> ListForAgentReviewGoodNodeDetail(IList<object[]> rows)
        {
            // Same merge without a unit column, so every later index is one lower than in
            // ListForAgentReviewGoodDetail.
            var t = rows.GroupBy(x => x[0])
                .Select(g => new object[]{ g.Key, g.FirstOrDefault()?[1], g.FirstOrDefault()?[2], g.Sum(x => System.Convert.ToDouble(x[3])), g.Sum(x => System.Convert.ToDouble(x[4])), g.Sum(x => System.Convert.ToDouble(x[5])), g.Sum(x => System.Convert.ToDouble(x[6])), g.Sum(x => System.Convert.ToDouble(x[7])), g.Sum(x => System.Convert.ToDouble(x[8])), CMarketMgr.HasGoldPattern ? g.Sum(x => System.Convert.ToDouble(x[9])): 0d, CMarketMgr.HasGoldPattern ? g.Sum(x => System.Convert.ToDouble(x[10])): 0d })
                .ToList();
            var l = new List<ReviewRow>();
            foreach(var x in t) {
                var s = new ReviewRow();
                ((BViewModel)s).ID = Convert.ToInt32(x[0]);
                s.Code = Convert.ToInt64(x[1]);
                s.Name = Convert.ToString(x[2]);
                dynamic a = s;
                a.Weight = Convert.ToDouble(x[3]);
                a.Qty = Convert.ToDouble(x[4]);
                a.ItemsAmount = Convert.ToDouble(x[5]);
                a.Discount = Convert.ToDouble(x[6]);
                a.Tax = Convert.ToDouble(x[7]) + Convert.ToDouble(x[8]);
                // Same formula as the goods version: items minus discount plus both tax parts.
                a.Amount = Convert.ToDouble(x[5]) - Convert.ToDouble(x[6]) + Convert.ToDouble(x[7]) + Convert.ToDouble(x[8]);
                if (CMarketMgr.HasGoldPattern) {
                    a.MakingAmount = Convert.ToDouble(x[9]);
                    a.BenefitAmount = Convert.ToDouble(x[10]);
                }
                l.Add(s);
            }
            return l;
        }

    }
}
