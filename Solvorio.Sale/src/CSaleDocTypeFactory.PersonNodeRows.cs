/*
 * Builds one review row per person tree node by totaling result rows whose path, in column 0,
 * begins with the node's path, ignoring case. Result rows are grouped by path first, so each node
 * scans distinct paths instead of every row. The matching groups' numeric columns are then summed
 * into the row's dynamic totals. Two flags filter the output: withTurn drops nodes with no
 * matching rows, and remained drops nodes whose remain total is zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using NHibernate.Criterion;
using NHibernate.Type;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Treasury;
using Solvorio.Person;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Market;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Sale
{
   public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
   {
      
      public virtual IList<ReviewRow> ConvertToReviewRow( IList<IPersonNode> nodeList, IList<object[]> list, bool withTurn, bool remained)
      {
         List<ReviewRow> ls = new List<ReviewRow>();

         // Paths differing only in case share one group, matching the case-insensitive prefix test
         // below.
         Dictionary<string, List<object[]>> dic = new Dictionary<string, List<object[]>>(StringComparer.OrdinalIgnoreCase);

         foreach( object[] objs in list)
         {
            // Rows that are empty or have a null path are skipped, so they never reach any node's
            // totals.
            if( objs == null || objs.Length == 0 == true ) continue;
            if( objs[0] == null == true) continue;
            string path = objs[0]?.ToString();
            List<object[]> pathRows;

            if( dic.TryGetValue( path, out pathRows) == false)
            {
                pathRows = new List<object[]>();
                dic[path] = pathRows;
            }

            pathRows.Add(objs);
         }
         
         
         foreach( IPersonNode node in nodeList)
         {
            ReviewRow row = new ReviewRow(){ TreeNode = node};
            dynamic rowDy = row;
            CPerson person = node.BizRef as CPerson;

            rowDy.SubSbCode = (person as CBasePerson)?.SubSb?.Code;
            rowDy.Weight=0d;
            rowDy.Qty=0d;
            rowDy.ItemsAmount=0d;
            rowDy.Discount=0d;
            rowDy.Tax=0d;
            rowDy.Apx=0d;
            rowDy.Amount=0d;
            rowDy.Remain=0d;

            // The making and benefit totals exist only when the gold pattern is on, and are summed
            // only under the same check.
            if( CMarketMgr.HasGoldPattern )
            {
               rowDy.MakingAmount=0d;
               rowDy.BenefitAmount=0d;
            }

            bool  flag=false;

            foreach( KeyValuePair<string , List<object[]>> kv in dic)
            {
               // A prefix match counts the node's own path and every path starting with it, such
               // as its descendants' paths.
               if( kv.Key.StartsWith( node.Path, StringComparison.OrdinalIgnoreCase) == true)
               {
                  foreach( object[] objAry in kv.Value)
                  {
                     rowDy.Weight += Convert.ToDouble( objAry[1]);

                     rowDy.Qty += Convert.ToDouble( objAry[2]);

                     rowDy.ItemsAmount += Convert.ToDouble( objAry[3]);

                     rowDy.Discount += Convert.ToDouble( objAry[4]);

                     rowDy.Tax += Convert.ToDouble( objAry[5]) + Convert.ToDouble( objAry[6]);

                     rowDy.Apx += Convert.ToDouble( objAry[8]);

                     // For example, items 100, discount 10, taxes 5 and 0, and column 8 at 2 give
                     // 100 - 10 + 5 + 0 + 2 = 97.
                     rowDy.Amount += Convert.ToDouble( objAry[3]) - Convert.ToDouble( objAry[4]) + Convert.ToDouble( objAry[5]) + Convert.ToDouble( objAry[6]) + Convert.ToDouble( objAry[8]);

                     // Column 10 minus column 9: for example, 50 and 30 add 20.
                     rowDy.Remain += Convert.ToDouble( objAry[10]) - Convert.ToDouble( objAry[9]);

                     flag=true;

                     if( CMarketMgr.HasGoldPattern )
                     {
                        rowDy.MakingAmount += Convert.ToDouble( objAry[11]);
                        rowDy.BenefitAmount += Convert.ToDouble( objAry[12]);
                     }
                  }
               }
            }

            // With withTurn set, a node is kept only if at least one row matched, even when its
            // sums come to zero.
            if( withTurn == false || flag == true)
            {
               if( !( remained && rowDy.Remain == 0 ) )
               {
                  ls.Add( row);
               }
            }
         }
         
         return ls;
         
      }
      
   }
}
