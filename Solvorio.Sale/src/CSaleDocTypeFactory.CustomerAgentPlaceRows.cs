/*
 * Collapses raw review rows into one ReviewRow per distinct column 12 value, summing numeric
 * columns 0 to 9, and columns 14 and 15 only when the gold pattern is on. It then derives Amount
 * and Remain for each group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Market;
using Solvorio.Tree;

namespace Solvorio.Sale;

public partial class CSaleDocTypeFactory : ISaleDocTypeFactory {
	public virtual IList<ReviewRow> ListForCustomerReviewAgentPlaceDetail(IList<object[]> rows, bool remained) {
		// Columns 10, 11 and 13 are taken from the group's first row, not summed.
		var gGrouping = rows.GroupBy(x => x[12]).Select(g => {
			object[] n1 = [
				g.Key,
				g.Sum(x => Convert.ToDouble(x[0])),
				g.Sum(x => Convert.ToDouble(x[1])),
				g.Sum(x => Convert.ToDouble(x[2])),
				g.Sum(x => Convert.ToDouble(x[3])),
				g.Sum(x => Convert.ToDouble(x[4])),
				g.Sum(x => Convert.ToDouble(x[5])),
				g.Sum(x => Convert.ToDouble(x[6])),
				g.Sum(x => Convert.ToDouble(x[7])),
				g.Sum(x => Convert.ToDouble(x[8])),
				g.Sum(x => Convert.ToDouble(x[9])),
				g.FirstOrDefault()?[10],
				g.FirstOrDefault()?[11],
				null,
				null,
				null
			];
			// ElementAtOrDefault yields null for rows shorter than 14 columns, and Convert.ToInt64
			// turns that null into 0.
			n1[13] = g.FirstOrDefault()?.ElementAtOrDefault(13);
			n1[14] = CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[14])) : 0; 
			n1[15] = CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[15])) : 0;

			return n1;
		});
		var gResult = new List<ReviewRow>();
		foreach (var n in gGrouping) {
			dynamic row = new ReviewRow();
			((BViewModel)row).ID = Convert.ToInt32(n[0]);
			row.Name = Convert.ToString(n[11]);
			row.Code = Convert.ToInt64(n[12]);
			row.SubSbCode = Convert.ToInt64(n[13]);
			row.Weight = Convert.ToDouble(n[1]);
			row.Qty = Convert.ToDouble(n[2]);
			row.ItemsAmount = Convert.ToDouble(n[3]);
			row.Discount = Convert.ToDouble(n[4]);
			row.Tax = Convert.ToDouble(n[5]) + Convert.ToDouble(n[6]);
			row.Apx = Convert.ToDouble(n[8]);
			// Example: items 100, discount 10, taxes 5 and 3, and column 8 of 2 give 100.
			row.Amount = Convert.ToDouble(n[3]) - Convert.ToDouble(n[4]) + Convert.ToDouble(n[5]) + Convert.ToDouble(n[6]) + Convert.ToDouble(n[8]);
			// Example: column 10 of 50 minus column 9 of 30 gives 20.
			row.Remain = Convert.ToDouble(n[10]) - Convert.ToDouble(n[9]);
			// When remained is set, rows with a zero Remain are dropped before the gold fields are
			// filled.
			if (remained && row.Remain == 0)
				continue;
			if (CMarketMgr.HasGoldPattern) {
				row.MakingAmount = Convert.ToDouble(n[14]);
				row.BenefitAmount = Convert.ToDouble(n[15]); 
			}
			gResult.Add(row);
		}
		return gResult;
	}
}
