/*
 * Builds the sale-agent review: a master view of sale agents with Customer, Good, GoodNode and,
 * when places are enabled, Place detail views, plus the row shaping used for the customer-by-good
 * breakdown. ConfigAgentReview creates each ReviewDataInfo, sets its name, title and cache types,
 * then calls ConfigAgentReviewColumns, which picks a column set by the view's Name. Every view
 * gets GetAgentReviewDataAsync as its loader. ListForCustomerReviewGoodDetail turns raw object
 * arrays into ReviewRow objects whose property names match the Good column names. Gold-pattern and
 * market-as-vaset flags add or drop columns and fields consistently in both methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Resource;
using Inventory = Solvorio.Inventory;
using Sale = Solvorio.Sale;
using Person = Solvorio.Person;
using Good = Solvorio.Good;
using Store = Solvorio.Inventory;
using Market = Solvorio.Market;
using Resource = Solvorio.Resource;
using Kernel = Solvorio.Kernel;
using Tree = Solvorio.Tree;
using Report = Solvorio.Report;
using AccessControl = Solvorio.AccessControl;

namespace Solvorio.Sale
{
    public partial class CSaleDocTypeFactory : ISaleDocTypeFactory
    {
        #region ISaleDocTypeFactory Members

        /// <summary>
        /// برای نمایش فروش به تفکیک مشتری و جنس تولید می گردد
        /// </summary>
        public virtual IList<Tree.ReviewRow> ListForCustomerReviewGoodDetail(IList<object[]> rows)
        {
            // Groups raw rows by element 0 and folds each group into one array. Elements 1 to 3
            // are copied from the group's first row, and elements 4 to 9 are summed as doubles.
            // Elements 10 and 11 are summed only when HasGoldPattern is on; otherwise they are 0.
            // Each row therefore needs at least 10 elements, or 12 with the gold pattern. Example:
            // two rows with key 7 and element 5 equal to 2 and 3 become one array whose element 5
            // is 5.
            var group = rows.GroupBy(x => x[0])
          .Select(g => new object[] {
        g.Key,
        g.FirstOrDefault()?[1],
        g.FirstOrDefault()?[2],
        g.FirstOrDefault()?[3],
        g.Sum(x => Convert.ToDouble(x[4])),
        g.Sum(x => Convert.ToDouble(x[5])),
         g.Sum(x => Convert.ToDouble(x[6])),
          g.Sum(x => Convert.ToDouble(x[7])),
           g.Sum(x => Convert.ToDouble(x[8])),
            g.Sum(x => Convert.ToDouble(x[9])),
         Market.CMarketMgr.HasGoldPattern ?  g.Sum(x => Convert.ToDouble(x[10])):0 /* مبلغ سطر طلا */,
        Market.CMarketMgr.HasGoldPattern ? g.Sum(x => Convert.ToDouble(x[11])):0 /*سود طلاي سطر*/,
    }).ToList();

            // One ReviewRow is produced per distinct key, so an empty input list returns an empty
            // list.
            List<Tree.ReviewRow> list = new List<Tree.ReviewRow>();
            foreach (var row in group)
            {
                // The key becomes the Int32 ID and element 1 the Int64 Code. A key or code that
                // does not convert throws here.
                Tree.ReviewRow rr = new Tree.ReviewRow() { ID = Convert.ToInt32(row[0]), Code = Convert.ToInt64(row[1]), Name = Convert.ToString(row[2]) };
                // The remaining properties are assigned through dynamic and bound at run time, so
                // ReviewRow must accept members with these exact names or the assignment fails
                // when it runs.
                dynamic drr = rr;
                drr.UnitName = Convert.ToString(row[3]);
                drr.Weight = Convert.ToDouble(row[4]);
                drr.Qty= Convert.ToDouble(row[5]);
                drr.ItemsAmount = Convert.ToDouble(row[6]);
                drr.Discount = Convert.ToDouble(row[7]);
                // Both tax-like sums (elements 8 and 9) are shown together as one Tax value.
                drr.Tax = Convert.ToDouble(row[8]) + Convert.ToDouble(row[9]);
                // Net amount is row amounts minus discount plus both taxes. Example: 1000 - 100 +
                // 50 + 20 = 970.
                drr.Amount = Convert.ToDouble(row[6]) - Convert.ToDouble(row[7]) + Convert.ToDouble(row[8]) + Convert.ToDouble(row[9]);
                // Without the gold pattern, MakingAmount and BenefitAmount stay unset.
                // ConfigAgentReviewColumns also leaves those columns out in that case.
                if (Market.CMarketMgr.HasGoldPattern)
                {
                    drr.MakingAmount = Convert.ToDouble(row[10]);
                    drr.BenefitAmount = Convert.ToDouble(row[11]);
                }

                list.Add(rr);
            }

            return list;
        }

        /// <summary>
        /// Chooses columns by view.Name with case-sensitive Equals. "Customer" and "Place" share
        /// one set, "Good" and "GoodNode" each have their own, and any other name, including the
        /// master's "SaleAgent", gets the agent set. Entries switched off by a flag are written as
        /// null so each array keeps one readable order.
        /// </summary>
        public virtual void ConfigAgentReviewColumns(Tree.ReviewDataInfo view)
        {
            // Customer shows no Code column, and Place shows no SubSbCode column. SubSbCode, Apx
            // and Remain also disappear when UseMarketAsVaset is on.
            Tree.ReviewColumn[] cs = null;
            // A null view.Name throws here. Good differs from GoodNode only by its extra UnitName
            // column. Code appears in both only when the good factory uses codes, and Weight only
            // when ShowSaleWeight is set.
            if (view.Name.Equals("Customer") || view.Name.Equals("Place"))
                cs = new Tree.ReviewColumn[]                
                    {
                             (view.Name.Equals("Customer")? null: new Tree.ReviewColumn("Code", "شماره".Translate(), typeof(string), 100)),
                             new Tree.ReviewColumn("Name", view.Title, typeof(string), 100, true),
                      
                            ( !AccessControl.AccessMgr.UseMarketAsVaset && view.Name.Equals("Customer")?
                            
                                new Tree.ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(long), null, 90, false, false):null),

                        new Tree.ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                 new Tree.ReviewColumn("Discount", "تخفيف".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                        new Tree.ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                      Market.CMarketMgr.HasGoldPattern? new Tree.ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
                      Market.CMarketMgr.HasGoldPattern? new Tree.ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
                   AccessControl.AccessMgr.UseMarketAsVaset?null:new Tree.ReviewColumn("Apx", "ذيل فاكتور".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                       new Tree.ReviewColumn("Amount", "جمع فاكتور".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                   AccessControl.AccessMgr.UseMarketAsVaset?null:new Tree.ReviewColumn("Remain", "مانده".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true)
                    };
            else if (view.Name.Equals("Good"))
                cs = new Tree.ReviewColumn[]                
                    {
                     CSaleMgr.GoodFactory.UseCode?new Tree.ReviewColumn("Code", "شماره".Translate(), typeof(string), 100):null,new Tree.ReviewColumn("Name", view.Title, typeof(string), 100, true),
                        new Tree.ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-", 100, false, true),
                        new Tree.ReviewColumn("UnitName", "واحد".Translate(), typeof(string), 70),
                        CSaleMgr.ShowSaleWeight?new Tree.ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0", 100, false, true):null,
                        new Tree.ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                        new Tree.ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                        new Tree.ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                  Market.CMarketMgr.HasGoldPattern?new Tree.ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true) :null,
               Market.CMarketMgr.HasGoldPattern? new Tree.ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
                        new Tree.ReviewColumn("Amount", "جمع".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true)
                    };
            else if (view.Name.Equals("GoodNode"))
                cs = new Tree.ReviewColumn[]                
                    {
                     CSaleMgr.GoodFactory.UseCode?new Tree.ReviewColumn("Code", "شماره".Translate(), typeof(string), 100):null,new Tree.ReviewColumn("Name", view.Title, typeof(string), 100, true),
                        new Tree.ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-", 100, false, true),
                        CSaleMgr.ShowSaleWeight?new Tree.ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0", 100, false, true):null,
                        new Tree.ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                        new Tree.ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                        new Tree.ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
               Market.CMarketMgr.HasGoldPattern?new Tree.ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
               Market.CMarketMgr.HasGoldPattern?new Tree.ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
                        new Tree.ReviewColumn("Amount", "جمع".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true)
                    };
            else
                cs = new Tree.ReviewColumn[]                
                    {
                        new Tree.ReviewColumn("Name", "عامل فروش".Translate(), typeof(string), 100, true),
                      AccessControl.AccessMgr.UseMarketAsVaset?null:new Tree. ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(long), null, 90, false, false),
                        new Tree.ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                        new Tree.ReviewColumn("Discount", "تخفيف".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                        new Tree.ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true),
                      Market.CMarketMgr.HasGoldPattern? new Tree.ReviewColumn("MakingAmount", "اجرت".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
                      Market.CMarketMgr.HasGoldPattern? new Tree.ReviewColumn("BenefitAmount", "سود".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 100, false, true):null,
                     AccessControl.AccessMgr.UseMarketAsVaset?null:new Tree. ReviewColumn("Apx", "ذيل فاكتور".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                        new Tree.ReviewColumn("Amount", "جمع فاكتور".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true),
                  AccessControl.AccessMgr.UseMarketAsVaset?null:   new Tree.ReviewColumn("Remain", "مانده".Translate(), typeof(double), Kernel.CKernelMgr.Instance().DecimalFormat, 110, false, true)                 
                    };
            // AddRange appends to any existing columns, so configuring the same view twice
            // duplicates them.
            view.Columns.AddRange(cs);
            // Removes the null placeholders left by disabled features, so only real columns
            // remain.
            view.ClearNullColumns();
        }

        /// <summary>
        /// Assembles the whole review definition. When no factory is passed, the sale-agent person
        /// factory is used, and its node and business types join the master's cache types.
        /// </summary>
        public virtual Tree.ReviewInfo ConfigAgentReview(Tree.ITreeFactory factory = null)
        {

            if (factory == null)
                factory = Person.CPersonMgr.GetFactory<Person.ISaleAgent>();

            Tree.ReviewInfo review = new Tree.ReviewInfo() { TreeFactory = factory };
            // The master caches the sale item, invoice and reject-invoice types together with the
            // agent tree types.
            review.Master.CacheTypes = new Type[] { CSaleMgr.SaleDocTypeFactory.SaleDocItemType, CSaleMgr.SaleDocTypeFactory.InvoiceType, CSaleMgr.SaleDocTypeFactory.RejectInvoiceType, factory.NodeType, factory.BizType };
            // This name matches no explicit branch in ConfigAgentReviewColumns, so the master
            // receives the agent column set.
            review.Master.Name = "SaleAgent";
            review.Master.Title = "مرور عامل فروش".Translate();
            // Columns must be configured after Name and Title are set, because the column choice
            // reads Name and the Name column's header uses Title.
            ConfigAgentReviewColumns(review.Master);
            // The master and every detail share one loader, so GetAgentReviewDataAsync must tell
            // views apart by the ReviewDataInfo it is given.
            review.Master.GetListAsync = GetAgentReviewDataAsync;

            // The variable is reused for each detail, and each instance is added to Details before
            // the next one replaces it.
            Tree.ReviewDataInfo detail = null;
            // Customer detail: its title and cache types come from the customer person factory's
            // business title, node type and business type.
            detail = new Tree.ReviewDataInfo() { Name = "Customer", Title = Person.CPersonMgr.GetFactory<Person.ICustomer>().BizTitle, CacheTypes = new Type[] { Person.CPersonMgr.GetFactory<Person.ICustomer>().NodeType, Person.CPersonMgr.GetFactory<Person.ICustomer>().BizType } };
            ConfigAgentReviewColumns(detail);
            detail.GetListAsync = GetAgentReviewDataAsync;
            review.Details.Add(detail);

            // Good detail: titled and cached from the sale good factory, so it follows whatever
            // factory CSaleMgr exposes.
            detail = new Tree.ReviewDataInfo() { Name = "Good", Title = CSaleMgr.GoodFactory.BizTitle, CacheTypes = new Type[] { CSaleMgr.GoodFactory.NodeType, CSaleMgr.GoodFactory.BizType } };
            ConfigAgentReviewColumns(detail);
            detail.GetListAsync = GetAgentReviewDataAsync;
            review.Details.Add(detail);

            // GoodNode detail caches only the good node type, since it summarises by group rather
            // than by individual good.
            detail = new Tree.ReviewDataInfo() { Name = "GoodNode", Title = "گروه كالا", CacheTypes = new Type[] { CSaleMgr.GoodFactory.NodeType } };
            ConfigAgentReviewColumns(detail);
            detail.GetListAsync = GetAgentReviewDataAsync;
            review.Details.Add(detail);

            // Place detail is added only when the kernel uses places. Without it, there are three
            // details in the order Customer, Good, GoodNode.
            if (Kernel.CKernelMgr.Instance().UsePlace)
            {
                // Place caches only the place factory's node type and takes the Customer/Place
                // column branch.
                detail = new Tree.ReviewDataInfo() { Name = "Place", Title = "محل", CacheTypes = new Type[] { Kernel.CKernelMgr.PlaceFactory.NodeType } };
                ConfigAgentReviewColumns(detail);
                detail.GetListAsync = GetAgentReviewDataAsync;
                review.Details.Add(detail);
            }

            // Detail order is Customer, Good, GoodNode, then Place when present.
            return review;
        }




        #endregion
    }
}
