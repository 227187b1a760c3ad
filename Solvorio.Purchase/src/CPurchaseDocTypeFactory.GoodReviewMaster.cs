/*
 * Builds one summary row for each good tree node by adding up the rows in list whose first column
 * starts with that node's path. Quantities are summed only while all matched rows share one unit
 * name. When withTurn is true, nodes with no matching rows are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Tree;
using System.Linq.Expressions;

namespace Solvorio.Purchase
{    
    public partial class CPurchaseDocTypeFactory : IPurchaseDocTypeFactory
    {
        public virtual IList<ReviewRow> ListForGoodReviewMaster(IList<IGoodNode> nodeList, IList<object[]> list, bool withTurn)
        {
            List<ReviewRow> retList = new List<ReviewRow>();
            foreach (IGoodNode node in nodeList)
            {
                ReviewRow row = new ReviewRow() { TreeNode = node };
                dynamic obj = row;

                obj.UnitName = "";
                obj.Weight = 0.0;
                obj.Qty = 0.0;
                obj.ItemsAmount = 0.0;
                obj.Discount = 0.0;
                obj.Tax = 0.0;
                obj.Amount = 0.0;

                bool isFlaged = false;
                // Prefix matching means a node with path "01" also takes rows whose first column
                // starts with "012".
                foreach (Object[] arr in list.Where(x => x[0].ToString().StartsWith(node.Path)))
                {
                    // "-" marks mixed units and stops the quantity sum. With units kg then pcs,
                    // the second row sets "-" and the quantity is reset to zero below.
                    if (!obj.UnitName.Equals("-"))
                    {
                        obj.Qty += Convert.ToDouble(arr[3]);

                        if (obj.UnitName.Equals(""))
                        {
                            obj.UnitName = Convert.ToString(arr[1]);
                        }
                        else if (!obj.UnitName.Equals(Convert.ToString(arr[1])))
                        {
                            obj.UnitName = "-";
                        }
                    }

                    if (obj.UnitName.Equals("-"))
                    {
                        obj.Qty = 0;
                    }

                    obj.Weight += Convert.ToDouble(arr[2]);

                    obj.ItemsAmount += Convert.ToDouble(arr[4]);

                    obj.Discount += Convert.ToDouble(arr[5]);

                    obj.Tax += Convert.ToDouble(arr[6]) + Convert.ToDouble(arr[7]);

                    // Each row adds its items amount minus discount plus both tax columns, so 100
                    // - 10 + 5 + 3 gives 98.
                    obj.Amount += (Convert.ToDouble(arr[4]) - Convert.ToDouble(arr[5])
                        + Convert.ToDouble(arr[6]) + Convert.ToDouble(arr[7]));

                    isFlaged = true;
                }
                // Without withTurn, rows with all-zero totals are kept.
                if (withTurn == false || isFlaged == true)
                {
                    retList.Add(row);
                }
            }
            return retList;
        }
    }
}
