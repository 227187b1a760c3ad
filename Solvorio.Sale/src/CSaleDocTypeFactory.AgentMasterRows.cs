/*
 * Builds one summary row per person node from raw stat rows. The rows are first grouped by the
 * path text in their first column. Each node then sums every group whose key starts with the
 * node's own path, so a node's totals also take in rows keyed under longer paths. Two flags can
 * then drop nodes that matched no rows or whose summed remain is zero.
 */
using Solvorio.Kernel;
using Solvorio.Resource;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using Solvorio.Market;
using Solvorio.Good;
using Solvorio.Tree;
using Solvorio.Person;

namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory :ISaleDocTypeFactory
    {
        /// <summary>
        /// Each row is read by position: 1 items amount, 2 discount, 3 and 4 tax parts, 6 apx, 7
        /// and 8 remain inputs, and 9 and 10 for the gold pattern; a shorter row throws.
        /// </summary>
        public virtual IList<ReviewRow> ListForAgentReviewMaster(IList<IPersonNode> nodeList, IList<object[]> list,bool withTurn, bool remained)
        {
            List<ReviewRow> result = new List<ReviewRow>();
            // Grouping ignores case to match the prefix test below; rows that are null, empty or
            // have a null first entry are skipped.
            Dictionary<string, List<Object[]>> dic = new Dictionary<string, List<object[]>>(StringComparer.OrdinalIgnoreCase);
            String kPath;
            List<object[]> subList;
            foreach (var item in list)
            {
                if (item != null && item.Length != 0 && item[0] != null)
                {
                    kPath = item[0]?.ToString();
                    if (!dic.TryGetValue(kPath, out subList))
                    {
                        subList = new List<object[]>();
                        dic[kPath] = subList;
                    }
                    subList.Add(item);
                }
            }
            ReviewRow r;
            dynamic d;
            Boolean gotResult;
            foreach (IPersonNode sbNode in nodeList)
            {
                r = new ReviewRow()
                {
                    TreeNode = sbNode
                };
                // The extra members are set through dynamic, so they are resolved at run time
                // rather than checked when compiled.
                d = r;
                d.SubSbCode = (sbNode.BizRef as CPerson)?.SubSb?.Code;
                d.ItemsAmount = 0d;
                d.Discount = 0d;
                d.Tax = 0d;
                d.Apx = 0d;
                d.Amount = 0d;
                d.Remain = 0d;
                if (CMarketMgr.HasGoldPattern)
                {
					d.MakingAmount = 0d;
                    d.BenefitAmount = 0d;
                }
                gotResult = false;
                foreach (var goodNode in dic)
                {
                    // With node path "01", keys "01" and "0102" both match; an empty node path
                    // matches every group.
                    if (goodNode.Key.StartsWith(sbNode.Path, StringComparison.OrdinalIgnoreCase))
                    {
                        foreach (var goodNodeStat in goodNode.Value)
                        {
                            d.ItemsAmount += Convert.ToDouble(goodNodeStat[1]);
                            d.Discount += Convert.ToDouble(goodNodeStat[2]);
                            d.Tax += Convert.ToDouble(goodNodeStat[3]) + Convert.ToDouble(goodNodeStat[4]);
                            d.Apx += Convert.ToDouble(goodNodeStat[6]);
                            // For columns 1 to 4 and 6 of 100, 10, 5, 2, 3, the amount added is
                            // 100 - 10 + 5 + 2 + 3 = 100.
                            d.Amount += Convert.ToDouble(goodNodeStat[1]) - Convert.ToDouble(goodNodeStat[2]) + Convert.ToDouble(goodNodeStat[3]) + Convert.ToDouble(goodNodeStat[4]) + Convert.ToDouble(goodNodeStat[6]);
                            d.Remain += Convert.ToDouble(goodNodeStat[8]) - Convert.ToDouble(goodNodeStat[7]);
                            if (CMarketMgr.HasGoldPattern)
                            {
                                d.MakingAmount += Convert.ToDouble(goodNodeStat[9]);
                                d.BenefitAmount += Convert.ToDouble(goodNodeStat[10]);
                            }
                            gotResult = true;
                        }
                    }
                }
                // withTurn keeps only nodes with at least one matched row; remained then drops
                // nodes whose remain totals exactly zero.
                if (!withTurn || gotResult)
                {
                    if (!(remained && d.Remain == 0))
                    {
                        result.Add(r);
                    }
                }
            }
            return result;
        }
    }
}
