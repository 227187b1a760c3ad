/*
 * Registers the purchase document types with the kernel and goods managers, and builds the vendor
 * review: a master list of vendors plus optional detail views by good, purchase agent, center,
 * project and place. Each document type comes from a virtual property, so a subclass that
 * overrides one changes what gets registered here. Every review view gets its columns from
 * ConfigVendorReviewColumns and its rows from GetVendorReviewDataAsync. That method picks its
 * query shape from the detail view's Name and hands the rows to a list-shaping helper chosen the
 * same way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Purchase
{
    public partial class CPurchaseDocTypeFactory : IPurchaseDocTypeFactory
    {
        /// <summary>
        /// The type properties are virtual so a derived factory can substitute its own document
        /// classes; the registrations below read them rather than naming the classes directly.
        /// </summary>
        public virtual Type PurchaseReqCompliment { get { return typeof(CPurchaseReqCompliment); } }

        public virtual Type PurchaseInquiryType { get { return typeof(CPurchaseInquiry); } }

        public virtual Type PurchaseOrderType { get { return typeof(CPurchaseOrder); } }

        public virtual Type PurchaseInvoiceType { get { return typeof(CPurchaseInvoice); } }

        public virtual Type PurchaseRejectInvoiceType { get { return typeof(CPurchaseRejectInvoice); } }

        public virtual Type PurchaseDocItemType { get { return typeof(CPurchaseDocItem); } }

        /// <summary>
        /// Each lambda reads the type property when it runs, not when it is registered, and passes
        /// it to NewPurchaseDoc, so the registered key and the created class come from the same
        /// property. The requisition compliment type is registered only when inventory is enabled
        /// in AppConfig.
        /// </summary>
        public virtual void RegisterDocInfos()
        {
            CKernelMgr.Instance().RegisterDocInfo(PurchaseOrderType, 
                () => CAbstractPurchaseDoc.NewPurchaseDoc(PurchaseOrderType));
            CKernelMgr.Instance().RegisterDocInfo(PurchaseInvoiceType, 
                () => CAbstractPurchaseDoc.NewPurchaseDoc(PurchaseInvoiceType));
            CKernelMgr.Instance().RegisterDocInfo(PurchaseRejectInvoiceType, 
                () => CAbstractPurchaseDoc.NewPurchaseDoc(PurchaseRejectInvoiceType));
            CKernelMgr.Instance().RegisterDocInfo(PurchaseInquiryType,
                () => CAbstractPurchaseDoc.NewPurchaseDoc(PurchaseInquiryType));
            if (AppConfig.Instance().UseInventory) {
                CKernelMgr.Instance().RegisterDocInfo(PurchaseReqCompliment, 
                    () => CAbstractPurchaseDoc.NewPurchaseDoc(PurchaseReqCompliment));
            }
        }

        /// <summary>
        /// Registers the order, invoice and reject-invoice types as documents a good can be
        /// referenced from. Each has a title, a list loader and a filter keeping only documents
        /// whose GenericDoc.DocStatus is above 1, with {0} left as a placeholder. Inquiries and
        /// requisition compliments are not registered here.
        /// </summary>
        public virtual void RegisterGoodDocRefInfos()
        {
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(PurchaseOrderType, 
                "PurchaseOrder", CPurchaseMgr.PurchaseOrderTitle, CPurchaseMgr.GetPurchaseOrders,
                Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocStatus", 1)));
            // Invoices get an extra filter: unless AllowPurchaseInvoiceWithRefDocAsInvRefDoc is
            // set, only invoices with a null RefDoc qualify; when it is set, an empty string is
            // merged in place of that test.
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(PurchaseInvoiceType,
                "PurchaseInvoice", CPurchaseMgr.PurchaseInvoiceTitle, CPurchaseMgr.GetInvoices,
                Condition.Merge(Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocStatus", 1),
                CPurchaseMgr.AllowPurchaseInvoiceWithRefDocAsInvRefDoc ? "" : "{0}.GenericDoc.RefDoc is Null")));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(PurchaseRejectInvoiceType,
                "PurchaseRejectInvoice", CPurchaseMgr.PurchaseRejectInvoiceTitle, CPurchaseMgr.GetRejectInvoices,
                Condition.MakeNumericGreaterThan("{0}.GenericDoc.DocStatus", 1)));
            CGoodMgr.Instance().RegisterGoodDocItem(PurchaseDocItemType);
        }

        /// <summary>
        /// A null or unknown review name falls through to the good review; factory is passed only
        /// to the vendor review.
        /// </summary>
        public virtual ReviewInfo ConfigReview(string reviewName, ITreeFactory factory)
        {
            switch (reviewName) {
                case "Vendor": return ConfigVendorReview(factory);
                default: return ConfigGoodReview();
            }
        }

        /// <summary>
        /// Chooses the column set from view.Name: PurchaseAgent, Center, Project and Place share
        /// one set, Good has its own quantity-based set, and any other name, such as the master
        /// Vendor view, gets the set with SubSbCode. Entries that don't apply are built as null,
        /// e.g. Code for PurchaseAgent and SubSbCode for the other three. ClearNullColumns runs
        /// after AddRange for these placeholders. Columns are appended, so calling this twice on
        /// one view adds a second set.
        /// </summary>
        public virtual void ConfigVendorReviewColumns(ReviewDataInfo view)
        {
            ReviewColumn[] cols = null;
            if (view.Name.Equals("PurchaseAgent") || view.Name.Equals("Center") 
                || view.Name.Equals("Project") || view.Name.Equals("Place")) {
                cols = new ReviewColumn[]{
                    view.Name.Equals("PurchaseAgent") ? null : new ReviewColumn("Code", "شماره".Translate(), typeof(string), 100),
                    new ReviewColumn("Name", view.Title, typeof(string), 100, true),
                    view.Name.Equals("PurchaseAgent") ? new ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(long), null, 90, false, false, true) : null,
                    new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Discount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Apx", "ذيل فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Amount", "جمع فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Remain", "مانده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)
                };
            }
            else if (view.Name.Equals("Good")) {
                // Code appears only when the good factory uses codes, and Weight only when
                // ShowPurchaseWeight is set; the Good query supplies Weight as the sum of good
                // weight times quantity.
                cols = new ReviewColumn[]{
                    CPurchaseMgr.GoodFactory.UseCode ? 
                        new ReviewColumn("Code", "شماره".Translate(), typeof(string), 100) : null,
                    new ReviewColumn("Name", "عنوان كالا".Translate(), typeof(string), 100, true),
                    new ReviewColumn("Qty", "مقدار".Translate(), typeof(double), "#.###;-#.###;-"),
                    new ReviewColumn("UnitName", "واحد".Translate(), typeof(string), 70),
                    CPurchaseMgr.ShowPurchaseWeight ? new ReviewColumn("Weight", "وزن (KG)".Translate(), typeof(double), "#.#;-#.#;0") : null,
                    new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Discount", "تخفيف سطر".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Amount", "جمع".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)
                };
            }
            else {
                cols = new ReviewColumn[]{
                    new ReviewColumn("Name", "نام".Translate(), typeof(string), 100, true),
                    new ReviewColumn("SubSbCode", "کد تفصيلي".Translate(), typeof(long), null, 90, false, false, true),
                    new ReviewColumn("ItemsAmount", "مبلغ سطرها".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Discount", "تخفيف".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Tax", "ماليات و عوارض".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat),
                    new ReviewColumn("Apx", "ذيل فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Amount", "جمع فاكتور".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true),
                    new ReviewColumn("Remain", "مانده".Translate(), typeof(double), CKernelMgr.Instance().DecimalFormat, 110, false, true, true)
                };
            }
            view.Columns.AddRange(cols);
            view.ClearNullColumns();
        }

        /// <summary>
        /// A null factory defaults to the vendor tree factory. The master and every detail share
        /// GetVendorReviewDataAsync as their loader, which tells them apart by the detail's Name.
        /// The Name strings here must therefore match those tested there and in
        /// ConfigVendorReviewColumns.
        /// </summary>
        public virtual ReviewInfo ConfigVendorReview(ITreeFactory factory)
        {
            if (factory == null) factory = CPersonMgr.GetFactory<IVendor>();
            var rev = new ReviewInfo() {
                TreeFactory = factory,
                Master = {
                    CacheTypes = new Type[]{
                        CPurchaseMgr.PurchaseDocTypeFactory.PurchaseDocItemType,
                        CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType,
                        CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType,
                        factory.NodeType, factory.BizType
                    },
                    Name = "Vendor", Title = "مرور فروشنده".Translate()
                }
            };
            ConfigVendorReviewColumns(rev.Master);
            rev.Master.GetListAsync = GetVendorReviewDataAsync;
            // dtl is reused for each detail; each object is added to Details before the variable
            // is reassigned.
            ReviewDataInfo dtl = null;
            //مرور کالا(ها)ی فروخته شده به فروشنده ها بر اساس فاکتورهای خرید
            dtl = new ReviewDataInfo() {
                Name = "Good",
                Title = CPurchaseMgr.GoodFactory.BizTitle,
                CacheTypes = new Type[] { CPurchaseMgr.GoodFactory.NodeType, CPurchaseMgr.GoodFactory.BizType }
            };
            ConfigVendorReviewColumns(dtl);
            dtl.GetListAsync = GetVendorReviewDataAsync;
            rev.Details.Add(dtl);
            // Agent, center, project and place details are added only when their feature flag is
            // on, in this fixed order after Good.
            if (CPurchaseMgr.UsePurchaseAgent) {
                dtl = new ReviewDataInfo() {
                    Name = "PurchaseAgent",
                    Title = CPersonMgr.GetFactory<IPurchaseAgent>().BizTitle,
                    CacheTypes = new Type[] { CPersonMgr.GetFactory<IPurchaseAgent>().NodeType }
                };
                ConfigVendorReviewColumns(dtl);
                dtl.GetListAsync = GetVendorReviewDataAsync;
                rev.Details.Add(dtl);
            }
            if (CKernelMgr.Instance().UseCenter) {
                // For Center, Project and Place, the Name is also spliced into the query join as a
                // property of the invoice, so it must equal that property's name.
                dtl = new ReviewDataInfo() {
                    Name = "Center",
                    Title = CKernelMgr.CenterFactory.BizTitle,
                    CacheTypes = new Type[] { CKernelMgr.CenterFactory.NodeType }
                };
                ConfigVendorReviewColumns(dtl);
                dtl.GetListAsync = GetVendorReviewDataAsync;
                rev.Details.Add(dtl);
            }
            if (CKernelMgr.Instance().UseProject) {
                dtl = new ReviewDataInfo() {
                    Name = "Project",
                    Title = CKernelMgr.ProjectFactory.BizTitle,
                    CacheTypes = new Type[] { CKernelMgr.ProjectFactory.NodeType }
                };
                ConfigVendorReviewColumns(dtl);
                dtl.GetListAsync = GetVendorReviewDataAsync;
                rev.Details.Add(dtl);
            }
            if (CKernelMgr.Instance().UsePlace) {
                dtl = new ReviewDataInfo() {
                    Name = "Place",
                    Title = CKernelMgr.PlaceFactory.BizTitle,
                    CacheTypes = new Type[] { CKernelMgr.PlaceFactory.NodeType }
                };
                ConfigVendorReviewColumns(dtl);
                dtl.GetListAsync = GetVendorReviewDataAsync;
                rev.Details.Add(dtl);
            }
            return rev;
        }

        /// <summary>
        /// Reads filters and flags from param and builds one grouped query over invoice items
        /// joined to the invoice's generic doc, its vendor and the vendor tree leaf. The query runs
        /// for invoices and, when withReject is set, again for reject invoices with their amounts
        /// negated; the rows are then shaped for the requested view.
        /// </summary>
        public virtual async Task<IList<ReviewRow>> GetVendorReviewDataAsync(Dictionary<string, object> param)
        {
            string nodeCondition = param.CalrenorVal<string>("nodeCnd");
            string docCondition = param.CalrenorVal<string>("docCnd");

            bool withReject = param.CalrenorVal<bool>("withReject");
            bool withTurn = param.CalrenorVal<bool>("withTurn");
            bool remained = param.CalrenorVal<bool>("remained");

            // detail is null for the master view; the null-conditional checks then leave every
            // dtlIs flag false.
            ReviewDataInfo detail = param.CalrenorVal<ReviewDataInfo>("detail");
            var dtlIsAgent = detail?.Name.Equals("PurchaseAgent") ?? false;
            var dtlIsCenter = detail?.Name.Equals("Center") ?? false;
            var dtlIsProject = detail?.Name.Equals("Project") ?? false;
            var dtlIsPlace = detail?.Name.Equals("Place") ?? false;
            var dtlIsGood = detail?.Name.Equals("Good") ?? false;

            // The four item sums are common to every shape; the branches below add columns before
            // or after them, which fixes the row positions used by the reject negation further
            // down.
            string qpSelect = "\r\n                    Sum(i.PureAmount),\r\n                    Sum(i.DiscountAmount),\r\n                    Sum(i.TaxAmount),\r\n                    Sum(i.TollAmount)";
            string qpJoin = "join {0}.Items i join {0}.GenericDoc gd join {0}.Vendor cu";
            string qpGroup = "";
            string qpOrder = "";
            // Good rows hold ID, Code, Name, unit name, total weight and total quantity, then the
            // four sums, at indices 0 to 9, grouped per good.
            if (dtlIsGood) {
                qpSelect = "god.ID, god.Code, god.Name, u.Name, sum(god.Weight*i.Qty), sum(i.Qty), " + qpSelect;
                qpJoin += " join i.Good god join god.Unit u";
                qpGroup = "god.ID, god.Code, god.Name, u.Name";
                qpOrder = "god.Code, god.Name";
            }
            else {
                // Document-level columns are grouped together with {0}.ID, so each invoice's
                // Discount, PersistApxAmount and Paid appear once per invoice while its items are
                // summed.
                qpSelect += ",\r\n                    {0}.Discount, \r\n                    {0}.PersistApxAmount,\r\n                    {0}.Paid";
                // Agent rows hold the four sums, Discount, PersistApxAmount and Paid at indices 0
                // to 6, then the agent's Name, Code, ID and SubSb code.
                if (dtlIsAgent) {
                    qpSelect += ", a.Name, a.Code, a.ID, a.SubSb.Code";
                    qpJoin += " join {0}.PurchaseAgent a";
                    qpGroup = "{0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, a.Name, a.Code, a.ID, a.SubSb.Code";
                    qpOrder = "a.Name";
                }
                else if (dtlIsCenter || dtlIsProject || dtlIsPlace) {
                    qpSelect += ", a.Name, a.Code, a.ID";
                    qpJoin += " join {0}." + detail.Name + " a";
                    qpGroup = "{0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid, a.Name, a.Code, a.ID";
                    qpOrder = "a.Code, a.Name";
                }
                else {
                    // Master rows put leaf.Path first, so the numeric columns sit at indices 1 to
                    // 7 and there is one row per vendor path and invoice.
                    qpSelect = "leaf.Path," + qpSelect;
                    qpGroup = "leaf.Path, {0}.ID, {0}.Discount, {0}.PersistApxAmount, {0}.Paid";
                    qpOrder = "leaf.Path";
                }
            }

            string qpCond = null;
            // The node condition filters this query only for detail views; for the master view it
            // is used instead to fetch the tree nodes at the end.
            if (!nodeCondition.Empty() && detail != null) {
                qpCond = CTree.GetTreeCondition(CPersonMgr.GetFactory<IVendor>().NodeType, ETreePart.big, "leaf",
                    nodeCondition);
            }
            // The vendor leaf is cross-joined in the join string, and this condition ties it to
            // the invoice's vendor; next comes the user condition of a freshly created invoice
            // instance.
            qpCond = Condition.Merge(qpCond, "leaf.BizRef.ID = cu");
            qpCond = Condition.Merge(qpCond, ((CAbstractPurchaseDoc)Activator.CreateInstance(
                CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType)).GetUserCondition("{0}"));
            if (!docCondition.Empty()) {
                // The caller's document condition is placed first in the merge.
                qpCond = Condition.Merge(docCondition, qpCond);
            }
            // References through {0}.GenericDoc are rewritten to the gd alias that qpJoin
            // introduces.
            qpCond = qpCond.Replace("{0}.GenericDoc", "gd");
            // Grouping and ordering are appended to the condition text itself.
            QueryParam qp = new QueryParam {
                    Select = qpSelect,
                    Join = string.Format("{0}, {1} leaf", qpJoin, CPersonMgr.GetFactory<IVendor>().LeafType),
                    Condition = qpCond + "\r\n                Group by " + qpGroup + "\r\n                Order By " + qpOrder
            };
            // The same qp, including its invoice-based user condition, is reused for reject
            // invoices.
            var list = await CAbstractPurchaseDoc.GetListAsync<object[]>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseInvoiceType, qp);
            if (withReject) {
                var rejList = await CAbstractPurchaseDoc.GetListAsync<object[]>(CPurchaseMgr.PurchaseDocTypeFactory.PurchaseRejectInvoiceType, qp);
                // from and to select the numeric columns to negate: 0 to 6 for agent, center,
                // project and place rows; 4 to 9 for goods, covering weight, quantity and the four
                // sums; and 1 to 7 for the master, skipping leaf.Path. Example: a master reject
                // row with PureAmount 500 at index 1 becomes -500, netting it against the invoice
                // rows.
                int from = dtlIsAgent || dtlIsCenter || dtlIsProject || dtlIsPlace ? 0 : (dtlIsGood ? 4 : 1);
                int to = dtlIsAgent || dtlIsCenter || dtlIsProject || dtlIsPlace ? from + 6 : (dtlIsGood ? 9 : 7);
                foreach (var rej in rejList) {
                    for (int i = from; i <= to; ++i) {
                        rej[i] = -1 * Convert.ToDouble(rej[i]);
                    }
                    list.Add(rej);
                }
            }
            if (dtlIsAgent || dtlIsCenter || dtlIsProject || dtlIsPlace) {
                return ListForVendorReviewAgentCenterProjectPlaceDetail(list, remained);
            }
            else if (dtlIsGood) {
                return ListForVendorReviewGoodDetail(list);
            }
            else {
                // A null nodeCondition concatenates as empty, so the master view always gets an
                // order clause; the nodes visible to the user are then passed with the rows to
                // ListForVendorReviewMaster.
                nodeCondition += " Order By " + (CPersonMgr.GetFactory<IVendor>().UseCode ? "ltrim({0}.Code)" : "{0}.Name"); //برای مرتب کردن گره‌های درخت بر اساس شماره هر گره
                var nodes = CPersonMgr.GetFactory<IVendor>().GetTreeListForUser(null, nodeCondition, null);
                return ListForVendorReviewMaster(nodes, list, withTurn, remained);
            }
        }
    }
}
