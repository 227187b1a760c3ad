/*
 * Builds one summary review row per goods tree node by totalling raw data rows whose first column
 * holds a tree path. Raw rows are first grouped by that path, ignoring case. Each node then sums
 * every group whose path begins with the node's own path. Units are merged, and quantity is kept
 * only while all units agree. With withTurn set, nodes that matched no rows are dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Solvorio.Tree;
using Solvorio.Good;
using Solvorio.Market;



namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {

        public virtual IList<ReviewRow> ConvertToReviewRow(IList<IGoodNode> nodeList, IList<Object[]> list, bool withTurn)
        {
            List<ReviewRow> returnList = new List<ReviewRow>();
            // Grouping by path lets the per-node scan below visit each distinct path once. Rows
            // that are null, empty or have a null first column are skipped.
            Dictionary<string, List<Object[]>> reviewDict = new Dictionary<string, List<Object[]>>(StringComparer.OrdinalIgnoreCase);
            foreach (var item in list)
            {
                if (item == null || item.Length == 0)
                    continue;
                if (item[0] != null)
                {
                    string treePath = item[0]?.ToString();
                    List<object[]> itemList;
                    if (!reviewDict.TryGetValue(treePath, out itemList))
                    {
                        itemList = new List<object[]>();
                        reviewDict[treePath] = itemList;
                    }
                    itemList.Add(item);
                }
            }
            foreach (IGoodNode item in nodeList)
            {
                ReviewRow reviewRow = new ReviewRow
                {
                    TreeNode = item
                };
                // Fields are set through dynamic, so their names are resolved only at run time.
                // The making and benefit fields are touched only when the gold-pattern flag is on.
                dynamic row = reviewRow;
                row.UnitName = "";
                row.Weight = 0d;
                row.Qty = 0d;
                row.ItemsAmount = 0d;
                row.Discount = 0d;
                row.Tax = 0d;
                row.Amount = 0d;
                if (CMarketMgr.HasGoldPattern)
                {
                    row.MakingAmount = 0d;
                    row.BenefitAmount = 0d;
                }
                bool hasItem = false;
                foreach (var dictItem in reviewDict)
                {
                    // This is a prefix match, so a node with path "A" totals both group "A" and
                    // group "AB".
                    if (dictItem.Key.StartsWith(item.Path, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (object[] listItem in dictItem.Value)
                        {
                            // The first row sets the unit, and a different unit turns it into "-",
                            // which then sticks. For example, rows in kg, kg and pcs end with "-"
                            // and Qty 0.
                            if (!row.UnitName.Equals("-"))
                            {
                                row.Qty += Convert.ToDouble(listItem[3]);
                                if (row.UnitName.Equals(""))
                                    row.UnitName = Convert.ToString(listItem[1]);
                                else if (!row.UnitName.Equals(Convert.ToString(listItem[1])))
                                    row.UnitName = "-";
                            }
                            if (row.UnitName.Equals("-"))
                                row.Qty = 0;
                            row.Weight += Convert.ToDouble(listItem[2]);
                            row.ItemsAmount += Convert.ToDouble(listItem[4]);
                            row.Discount += Convert.ToDouble(listItem[5]);
                            // Columns 6 and 7 both count as tax, and Amount is the items amount
                            // minus the discount plus both tax columns.
                            row.Tax += Convert.ToDouble(listItem[6]) + Convert.ToDouble(listItem[7]);
                            row.Amount += Convert.ToDouble(listItem[4]) -
                                Convert.ToDouble(listItem[5]) +
                                Convert.ToDouble(listItem[6]) +
                                Convert.ToDouble(listItem[7]);
                            if (CMarketMgr.HasGoldPattern)
                            {
                                row.MakingAmount += Convert.ToDouble(listItem[8]);
                                row.BenefitAmount += Convert.ToDouble(listItem[9]);
                            }
                            hasItem = true;
                        }
                    }
                }
                // Without withTurn every node gets a row, even if all its totals are zero.
                if (!withTurn || hasItem)
                    returnList.Add(reviewRow);
            }
            return returnList;

        }
    }
}
