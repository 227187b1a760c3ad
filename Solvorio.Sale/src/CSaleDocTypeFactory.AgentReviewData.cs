/*
 * Builds one grouped HQL-style query over sale invoices for an agent review report and runs it.
 * Optionally it runs the same query over reject invoices and adds their rows with the amounts
 * negated. The "detail" parameter picks the grouping: by good, by top-level good node, by
 * customer, by place, or by the agent tree leaf path. Select, join, group and order strings are
 * built in step, so their column positions must stay aligned with the index arithmetic in the
 * reject loop. The merged rows then go to one of four list builders for the chosen detail.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Market;
using Solvorio.Person;
using Solvorio.Tree;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {
        public virtual async Task<IList<ReviewRow>> GetAgentReviewDataAsync(Dictionary<string, object> param)
        {
            // The keys "nodeCnd" and "docCnd" carry condition text; the three flags decide whether
            // rejects are merged, and are passed on to the list builders.
            var nodeCondition = param.CalrenorVal<string>("nodeCnd");
            var condition = param.CalrenorVal<string>("docCnd");
            var withReject = param.CalrenorVal<bool>("withReject");
            var withTurn = param.CalrenorVal<bool>("withTurn");
            var remained = param.CalrenorVal<bool>("remained");
            var detail = param.CalrenorVal<ReviewDataInfo>("detail");

            // When no detail is given, all four flags are false and the query groups by agent leaf
            // path.
            var dtlIsCustomer = detail?.Name.Equals("Customer") ?? false;
            var dtlIsPlace = detail?.Name.Equals("Place") ?? false;
            var dtlIsGood = detail?.Name.Equals("Good") ?? false;
            var dtlIsGoodNode = detail?.Name.Equals("GoodNode") ?? false;

            // These four sums come right after any leading key columns, and the reject loop relies
            // on that position.
            var select = @"
                    Sum(i.PureAmount),
                    Sum(i.DiscountAmount),
                    Sum(i.TaxAmount),
                    Sum(i.TollAmount)";
            // The {0} tokens stay literal here; string.Format later inserts this join as an
            // argument and does not reparse it.
            var join = "left join {0}.Items i left join {0}.GenericDoc gd left join {0}.Agent ag";
            var group = "";
            var order = "";
            if (dtlIsGood)
            {
                select = "god.ID, god.Code, god.Name, u.Name, sum(god.Weight*i.Qty), sum(i.Qty), " + select;
                join += " join i.Good god join god.Unit u";
                group = "god.ID, god.Code, god.Name, u.Name";
                order = "god.Code, god.Name";
            }
            else if (dtlIsGoodNode)
            {
                select = "firstNode.ID as firstNodeID,firstNode.Code as firstNodeCode, firstNode.Name as firstNodeName, sum(god.Weight*i.Qty), sum(i.Qty), " + select;
                // The first node is found by taking the text of the good's tree path before the
                // first '/' as an integer ID, so goods roll up to their top-level node.
                join += $@" left join i.Good god left join {CSaleMgr.GoodFactory.LeafType} godTree with isnull(godTree.BizRef.ID,0) = god.ID
                            left join {CSaleMgr.GoodFactory.NodeType} firstNode with isnull(firstNode.ID,0) = cast(substring(godTree.Path, 1, locate('/', godTree.Path) - 1) as integer)";
                group = "firstNode.ID, firstNode.Code, firstNode.Name";
                order = "firstNode.Code, firstNode.Name";
            }
            else
            {
                // Document-level columns are grouped per document ({0}.ID) rather than summed,
                // since they are not per item.
                select += @",
                    {0}.Discount, 
                    {0}.PersistApxAmount,
                    {0}.Paid,
                    {0}.DebitPayable";
                if (dtlIsCustomer)
                {
                    select += ", a.Name, a.Code, a.ID, a.SubSb.Code";
                    join += " join {0}.Customer a";
                    group = "{0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, {0}.DebitPayable, a.Name, a.Code, a.ID, a.SubSb.Code";
                    order = "a.Name";
                }
                else if (dtlIsPlace)
                {
                    select += ", a.Name, a.Code, a.ID";
                    join = join + " join {0}." + detail.Name + " a";
                    group = "{0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, {0}.DebitPayable, a.Name, a.Code, a.ID";
                    order = "a.Code, a.Name";
                }
                else
                {
                    // With leaf.Path first, every later column shifts by one, which is why the
                    // reject loop starts at index 1 in this case.
                    select = "leaf.Path," + select;
                    group = "leaf.Path, {0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, {0}.DebitPayable";
                    order = "leaf.Path";
                }
            }
            // Appended last in every branch, so these two columns are always the final two of a
            // row.
            if (CMarketMgr.HasGoldPattern)
            {
                select +=
                    ", Sum(i.MakingAmount) as MakingAmount," +
                    "Sum(i.BenefitAmount) as BenefitAmount";
            }
            string leafCond = null;
            // The leaf tree condition is only built with a detail; without one, nodeCondition
            // filters the master agent rows further down.
            if (!nodeCondition.Empty() && detail != null)
            {
                leafCond = CTree.GetTreeCondition(Person.CPersonMgr.GetFactory<ISaleAgent>().NodeType, Common.ETreePart.Leaf, "leaf", nodeCondition, null, false);
            }
            // A fresh invoice made by its parameterless constructor supplies the current user's
            // access condition.
            var condOfUser = ((CAbstractSaleDoc)CSaleMgr.SaleDocTypeFactory.InvoiceType.GetConstructor(Type.EmptyTypes).Invoke(null)).GetUserCondition();
            leafCond = Condition.Merge(leafCond, condOfUser, true);
            if (!condition.Empty())
                leafCond = Condition.Merge(condition, leafCond, true);
            leafCond = leafCond.Replace("{0}.GenericDoc", "gd");

            QueryParam qp = null;
            qp = new QueryParam()
            {
                Select = select,
                Join = string.Format("{0} left join {1} leaf with isnull(leaf.BizRef.ID,0) = ag.ID", join, Solvorio.Person.CPersonMgr.GetFactory<ISaleAgent>().LeafType),
                Condition = leafCond + $@"
                Group by {group}
                Order By {order}"
            };

            //Invoice
            var data = await CSaleMgr.SaleDocTypeFactory.InvoiceType.GetListAsync<object[]>(qp);
            //Reject Invoice
            if (withReject)
            {
                // Rejects have no stored debit, so it is selected as 0.0 and also removed from the
                // GROUP BY so that the query stays valid.
                qp.Select = qp.Select.Replace("{0}.DebitPayable", "0.0");
                qp.Condition = qp.Condition.Replace(", {0}.DebitPayable", "");
                var rejects = await CSaleMgr.SaleDocTypeFactory.RejectInvoiceType.GetListAsync<object[]>(qp);
                foreach (var x in rejects)
                {
                    // Customer/Place rows run PureAmount(0)…DebitPayable(7); master rows shift by
                    // one (1..8). Good rows negate weight through the last sum (4..9), and
                    // GoodNode rows negate 3..8.
                    var start = (dtlIsCustomer || dtlIsPlace) ? 0 : dtlIsGood ? 4 : dtlIsGoodNode ? 3 : 1;
                    var counter = (dtlIsCustomer || dtlIsPlace) ? 7 : dtlIsGood ? 9 : 8;
                    if (!dtlIsGood && !dtlIsGoodNode)
                    {
                        // The debit column is rebuilt. With gross 100, item discount 10, document
                        // discount 5, tax 9, toll 1 and persisted amount 2, this gives 100-15+10+2
                        // = 97, which is then negated.
                        x[counter] = Convert.ToDouble(x[start])      //gross          
                            - (Convert.ToDouble(x[start + 1])        //discount
                            + Convert.ToDouble(x[start + 4]))        //document discount
                            + (Convert.ToDouble(x[start + 2])        //tax
                            + Convert.ToDouble(x[start + 3]))        //toll
                            + Convert.ToDouble(x[start + 5]);
                    }
                    // Negating the reject rows lets the list builders simply sum invoice and
                    // reject rows.
                    for (int index = start; index <= counter; index++)
                        x[index] = -1 * Convert.ToDouble(x[index]);
                    if (CMarketMgr.HasGoldPattern)
                        for (int index = x.Length - 2; index < x.Length; index++)
                            x[index] = -1 * Convert.ToDouble(x[index]);

                    data.Add(x);
                }
            }

            if (dtlIsCustomer || dtlIsPlace)
            {
                return ListForAgentReviewCustomerPlaceDetail(data, remained);
            }
            else if (dtlIsGood)
            {
                return ListForAgentReviewGoodDetail(data);
            }
            else if (dtlIsGoodNode)
            {
                return ListForAgentReviewGoodNodeDetail(data);
            }
            else
            {
                var masterCond = nodeCondition;
                // The order depends on the customer factory's UseCode, trimming codes when they
                // are used.
                masterCond += " Order By " + (Person.CPersonMgr.GetFactory<ICustomer>().UseCode ? "ltrim({0}.Code)" : "{0}.Name");
                var rows = Person.CPersonMgr.GetFactory<ISaleAgent>().GetTreeListForUser(null, masterCond, null);

                return ListForAgentReviewMaster(rows, data, withTurn, remained);
            }
        }
    }
}
