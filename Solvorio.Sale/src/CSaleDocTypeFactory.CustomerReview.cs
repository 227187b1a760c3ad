/*
 * Builds the customer review: a master list of customers, a detail list by good, and optional
 * details by sale agent and by place, each with its own column set. ConfigCustomerReview creates
 * the views and names each one before calling ConfigCustomerReviewColumns, which picks columns by
 * that name. Every view loads rows through GetCustomerReviewDataAsync. That method reads the
 * detail view from its parameters and runs one grouped query over invoices, plus the same query
 * over return invoices with signs flipped when asked. It then hands the object-array rows to a
 * shaper chosen by the detail name.
 */
using System;
using Solvorio.Person;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.Market;
using Solvorio.Good;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {
        /// <summary>
        /// Fills view.Columns from view.Name. SaleAgent and Place share one layout, Good has a
        /// per-good layout with quantity and unit, and any other name, such as the master Customer,
        /// gets the per-customer layout. Columns switched off by settings are written as null
        /// entries inside the array.
        /// </summary>
        public virtual void ConfigCustomerReviewColumns(ReviewDataInfo view)
        {
            var cols = new ReviewColumn[0];
            // SaleAgent and Place differ in just two slots: SaleAgent drops Code and adds a
            // SubSbCode column hidden from reports, while Place keeps Code. The Name column takes
            // the view's own title as its header.
            if (view.Name.Equals("SaleAgent")||view.Name.Equals("Place"))
                cols = new[] {
                    view.Name.Equals("SaleAgent") ? null : new ReviewColumn("Code", "شماره".Translate()),
                    new ReviewColumn("Name", view.Title),
                    view.Name.Equals("SaleAgent") ? new ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(Int64), showInReport: false) : null,
                    new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Discount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    CMarketMgr.HasGoldPattern? new ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat):null,
                    CMarketMgr.HasGoldPattern? new ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat):null,
                    new ReviewColumn("Apx", "ذيل فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Amount", "جمع فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Remain", "مانده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110)
                };
            else if (view.Name.Equals("Good"))
                cols = new[] {
                    CSaleMgr.GoodFactory.UseCode? new ReviewColumn("Code", "شماره".Translate()):null,
                    new ReviewColumn("Name", "عنوان كالا".Translate()),
                    new ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-"),
                    new ReviewColumn("UnitName", "واحد".Translate(), typeof(String), 70, false, false),
                    CSaleMgr.ShowSaleWeight? new ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0"):null,
                    new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    CMarketMgr.HasGoldPattern? new ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat):null,
                    CMarketMgr.HasGoldPattern? new ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat):null,
                    new ReviewColumn("Amount", "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                };
            else
                cols = new[] {
                    new ReviewColumn("Name", "نام".Translate()),
                    new ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(Int64), showInReport: false),
                    new ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-"),
                    CSaleMgr.ShowSaleWeight? new ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0"):null,
                    new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Discount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    CMarketMgr.HasGoldPattern? new ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat):null,
                    CMarketMgr.HasGoldPattern? new ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat):null,
                    new ReviewColumn("Apx", "ذيل فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Amount", "جمع فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110),
                    new ReviewColumn("Remain", "مانده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110)
                };
            // The array still holds the null placeholders for disabled columns when it is added,
            // and ClearNullColumns is called only after that.
            view.Columns.AddRange(cols);
            view.ClearNullColumns();
        }

        public virtual ReviewInfo ConfigCustomerReview(ITreeFactory factory)
        {
            // A null factory falls back to the vendor factory, which becomes the review's
            // TreeFactory and supplies node and business types to the master cache.
            factory = factory ?? CPersonMgr.GetFactory<IVendor>();
            var info = new ReviewInfo {
                TreeFactory = factory,
            };
            info.Master.CacheTypes = new Type[] {
                CSaleMgr.SaleDocTypeFactory.SaleDocItemType,
                CSaleMgr.SaleDocTypeFactory.InvoiceType, CSaleMgr.SaleDocTypeFactory.RejectInvoiceType,
                factory.NodeType, factory.BizType
            };
            // Name is set before the column call because ConfigCustomerReviewColumns branches on
            // it. Customer matches none of SaleAgent, Place or Good, so the master gets the
            // per-customer columns.
            info.Master.Name = "Customer";
            info.Master.Title = "مرور مشتري".Translate();
            ConfigCustomerReviewColumns(info.Master);
            // All views share this loader, which tells them apart only by the detail entry in its
            // parameters; a missing detail means the master list.
            info.Master.GetListAsync = GetCustomerReviewDataAsync;
            ReviewDataInfo detail = null;
            // The Good detail is always added, while the agent and place details depend on
            // settings read each time this method runs.
            detail = new ReviewDataInfo {
                Name = "Good",
                Title = CSaleMgr.GoodFactory.BizTitle,
                CacheTypes = new[] {
                    CSaleMgr.GoodFactory.NodeType, CSaleMgr.GoodFactory.BizType
                }
            };
            ConfigCustomerReviewColumns(detail);
            detail.GetListAsync = GetCustomerReviewDataAsync;
            info.Details.Add(detail);

            if (CSaleMgr.UseSaleAgent)
            {
                detail = new ReviewDataInfo {
                    Name = "SaleAgent",
                    Title = CPersonMgr.GetFactory<ISaleAgent>().BizTitle,
                    CacheTypes = new[] {
                        CPersonMgr.GetFactory<ISaleAgent>().NodeType
                    }
                };
                ConfigCustomerReviewColumns(detail);
                detail.GetListAsync = GetCustomerReviewDataAsync;
                info.Details.Add(detail);
            }
            if (CKernelMgr.Instance().UsePlace)
            {
                detail = new ReviewDataInfo {
                    Name = "Place",
                    Title = CKernelMgr.PlaceFactory.BizTitle,
                    CacheTypes = new[] {
                        CKernelMgr.PlaceFactory.NodeType
                    }
                };
                ConfigCustomerReviewColumns(detail);
                detail.GetListAsync = GetCustomerReviewDataAsync;
                info.Details.Add(detail);
            }

            return info;
        }

        /// <summary>
        /// Loads rows for the master or a detail view. The keys nodeCnd and docCnd hold extra
        /// condition text, withReject adds return invoices, and withTurn and remained go on to the
        /// row shapers. The query text uses {0} in place of the document alias.
        /// </summary>
        public virtual async Task<IList<ReviewRow>> GetCustomerReviewDataAsync(Dictionary<string, object> param)
        {
            var nodeCondition = param.CalrenorVal<string>("nodeCnd");
            var docCondition = param.CalrenorVal<string>("docCnd");
            var withReject = param.CalrenorVal<bool>("withReject");
            var withTurn = param.CalrenorVal<bool>("withTurn");
            var remained = param.CalrenorVal<bool>("remained");

            var detail = param.CalrenorVal<ReviewDataInfo>("detail");
            var dtlIsAgent = detail?.Name.Equals("SaleAgent") ?? false;
            var dtlIsPlace = detail?.Name.Equals("Place") ?? false;
            var dtlIsGood = detail?.Name.Equals("Good") ?? false;

            // Six aggregates shared by all views. For Good they sit at columns 4 to 9 after four
            // identity columns, for agent and place at 0 to 5, and for the master at 1 to 6 after
            // leaf.Path.
            var select = @"
                    sum(god.Weight*i.Qty), 
                    sum(i.Qty), 
                    Sum(i.PureAmount),
                    Sum(i.DiscountAmount),
                    Sum(i.TaxAmount),
                    Sum(i.TollAmount)";
            var join = @"join {0}.Items i join {0}.GenericDoc gd join {0}.Customer cu join i.Good god";
            var groupBy = "";
            var orderBy = "";
            if (dtlIsGood)
            {
                select = @"god.ID, god.Code, god.Name, u.Name, " + select;
                join += " join god.Unit u";
                groupBy = @"god.ID, god.Code, god.Name, u.Name";
                orderBy = @"god.Code, god.Name";
            }
            else
            {
                // Non-Good views add four document-level values right after the aggregates:
                // columns 6 to 9 for agent and place, and 7 to 10 for the master. Grouping by
                // document ID makes each such row cover one document.
                select += @",
                    {0}.Discount, 
                    {0}.PersistApxAmount,
                    {0}.Paid,
                    {0}.DebitPayable";
                if (dtlIsAgent)
                {
                    select += @", a.Name, a.Code, a.ID, a.SubSb.Code";
                    join += " join {0}.Agent a";
                    groupBy = @"{0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, {0}.DebitPayable, a.Name, a.Code, a.ID, a.SubSb.Code";
                    orderBy = "a.Name";
                }
                else if (dtlIsPlace)
                {
                    select += @", a.Name, a.Code, a.ID";
                    // The join path is taken from the detail name, so the Place view joins
                    // {0}.Place.
                    join += " join {0}." + detail.Name + " a";
                    groupBy = @"{0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, {0}.DebitPayable, a.Name, a.Code, a.ID";
                    orderBy = @"a.Code, a.Name";
                }
                else
                {
                    // The master joins no person; it groups by the customer leaf path, which is
                    // prepended and so shifts every later column by one.
                    select = @"leaf.Path," + select;
                    groupBy = @"leaf.Path, {0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, {0}.DebitPayable";
                    orderBy = @"leaf.Path";
                }
            }
            if (CMarketMgr.HasGoldPattern)
            {
                // Making and benefit sums are appended last in every view, which is why return
                // rows negate the final two columns.
                select += @", Sum(isnull(i.MakingAmount,0)+0) as MakingAmount,Sum(isnull(i.BenefitAmount,0)+0) as BenefitAmount";
            }

            var nodeCond = (string)null;
            // The tree condition from nodeCnd enters the query only for detail views. For the
            // master, nodeCnd instead filters the customer list fetched after the query.
            if (!nodeCondition.Empty() && detail != null)
                nodeCond = CTree.GetTreeCondition(CPersonMgr.GetFactory<ICustomer>().NodeType,
                    ETreePart.Leaf, "leaf", nodeCondition);
            // Ties the comma-joined customer leaf to each document's customer; without it every
            // document would pair with every leaf.
            nodeCond = Condition.Merge(nodeCond, "leaf.BizRef.ID = cu");
            // A fresh invoice built through its parameterless constructor supplies the per-user
            // condition, written against the {0} alias.
            nodeCond = Condition.Merge(nodeCond,
                ((CAbstractSaleDoc)CSaleMgr.SaleDocTypeFactory.InvoiceType.GetConstructor(Type.EmptyTypes).Invoke(null))
                    .GetUserCondition("{0}"));
            if (!docCondition.Empty())
                nodeCond = Condition.Merge(docCondition, nodeCond);
            // References to {0}.GenericDoc are rewritten to the gd alias already joined above.
            nodeCond = nodeCond.Replace("{0}.GenericDoc", "gd");
            // The group and order clauses ride at the end of Condition, where the return pass
            // below edits them.
            var qp = new QueryParam {
                Select = select,
                Join =
                    $"{join}, {CPersonMgr.GetFactory<ICustomer>().LeafType} leaf",
                Condition = nodeCond + $@"
                Group by {groupBy}
                Order By {orderBy}"
            };
            // Rows come back as object arrays in the select's column order, and the index
            // arithmetic below depends on that order.
            var list = await CSaleMgr.SaleDocTypeFactory.InvoiceType.GetListAsync<object[]>(qp, false);
            if (withReject)
            {
                // Runs after the invoice query because it edits the same QueryParam in place.
                // Returns get 0.0 in place of DebitPayable, and the matching entry is dropped from
                // the group-by list inside Condition.
                qp.Select = qp.Select.Replace("{0}.DebitPayable", "0.0");
                qp.Condition = qp.Condition.Replace(", {0}.DebitPayable", "");
                var rejInvs = await CSaleMgr.SaleDocTypeFactory.RejectInvoiceType.GetListAsync<object[]>(qp, false);
                // sumIndx is the first aggregate, and dptIndx is the DebitPayable slot, or the
                // last aggregate for Good. Agent or place use 0 and 9, Good uses 4 and 9, and the
                // master uses 1 and 10. For agent, item[9] = PureAmount - (DiscountAmount +
                // Discount) + (TaxAmount + TollAmount) + PersistApxAmount, e.g. 1000 - (50 + 20) +
                // (90 + 0) + 10 = 1030, which is then negated to -1030.
                var sumIndx = (dtlIsAgent || dtlIsPlace) ? 0 : (dtlIsGood ? 4 : 1);
                var dptIndx = (dtlIsAgent || dtlIsPlace) ? 9 : (dtlIsGood ? 9 : 10);
                foreach (var item in rejInvs)
                {
                    // Return rows carry 0.0 instead of DebitPayable, so for non-Good lists that
                    // slot is refilled from the columns at sumIndx + 2 through sumIndx + 7. It
                    // must happen before the sign flip below.
                    if (!dtlIsGood)
                        item[dptIndx] = Convert.ToDouble(item[sumIndx + 2])
                                        - (Convert.ToDouble(item[sumIndx + 3])
                                           + Convert.ToDouble(item[sumIndx + 6]))
                                        + (Convert.ToDouble(item[sumIndx + 4])
                                           + Convert.ToDouble(item[sumIndx + 5]))
                                        + Convert.ToDouble(item[sumIndx + 7]);
                    // Every column from sumIndx to dptIndx is negated, so returns subtract from
                    // the invoice totals once both lists are merged. Other columns after dptIndx
                    // keep their sign, except the making and benefit sums.
                    for (var i = sumIndx; i <= dptIndx; i++)
                        item[i] = -1.0 * Convert.ToDouble(item[i]);
                    if (CMarketMgr.HasGoldPattern)
                        for (var i = item.Length - 2; i < item.Length; i++)
                            item[i] = -1.0 * Convert.ToDouble(item[i]);
                    // Return rows are appended after the invoice rows without merging, so the same
                    // group key can appear in both.
                    list.Add(item);
                }
            }

            // Detail results go to their own shapers: remained reaches only the agent and place
            // one, and withTurn reaches neither.
            if (dtlIsAgent || dtlIsPlace)
                return ListForCustomerReviewAgentPlaceDetail(list, remained);

            if (dtlIsGood)
                return ListForCustomerReviewGoodDetail(list);

            // For the master, the raw nodeCnd text, not the tree condition built above, filters
            // the customers. They are ordered by trimmed code when the customer factory uses
            // codes, and by name otherwise.
            nodeCond = nodeCondition;
            nodeCond = nodeCond + @" Order By " + (CPersonMgr.GetFactory<ICustomer>().UseCode
                                       ? "ltrim({0}.Code)"
                                       : "{0}.Name");
            var customers =
                CPersonMgr.GetFactory<ICustomer>()
                    .GetTreeListForUser(null, nodeCond);
            // The customer list, the aggregated document rows, withTurn and remained are all
            // passed to ConvertToReviewRow for the master rows.
            return ConvertToReviewRow(customers, list, withTurn, remained);
        }
    }
}
