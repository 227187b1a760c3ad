/*
 * Runs the sale manager's document queries and helpers. It registers a report, filters the cached
 * customer tree and lists sale documents of one type in a date range. It resolves sale and reject
 * accounts for a good through a chain of fallbacks, lists documents whose payable and paid amounts
 * differ, and deletes a sale document after the documents that point to it. It also sums ledger
 * remainders and recent invoice amounts, looks up a distribution percent and builds customer sale
 * report rows. Most methods open their own DBSession. The account resolvers and the delete
 * overload work inside a session the caller passes in.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Person;
using Solvorio.Market;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Treasury;
using Solvorio.Report;
using Solvorio.Messenger;

using Solvorio.Resource;
using Solvorio.AccessControl;
using IPerson = Solvorio.Kernel.IPerson;


namespace Solvorio.Sale
{
    public partial class CSaleMgr
	{
        /// <summary>
        /// Registers the predefined sale report only when CultureIsFa is set and an assembly named
        /// Solvorio.Report is configured; otherwise it returns without doing anything.
        /// </summary>
        public void DefineReports()
		{
            if (!AppConfig.Instance().CultureIsFa || !AppConfig.Instance().Assemblies.Any(i => i.Name == "Solvorio.Report"))
            {
                return;
            }

            ReportView.RegisterPredefinedReport("REPORT_VIEW_SALE_GOOD1");
		}

        // Returns CPersonNodes tree for selecting Customer
        public IList<IPersonNode> GetCustomerTree(bool withIdles = false)
        {
            // The tree comes from the query task result named CustomerTree; if that result is null
            // the caller gets null, not an empty list.
            var customerTree = (IList<IPersonNode>)HBFactory.Instance().GetQueryTaskResult("CustomerTree");

            if (customerTree == null)
            {
                return null;
            }

            if (!withIdles)
            {
                // Where plus ToList builds a new list, so the list held by the query task result
                // keeps its idle nodes.
                customerTree = customerTree.Where(n => n.IsActive).ToList();
            }

            return customerTree;
		}

        /// <summary>
        /// The six public getters differ only in the document type they pass to getSaleDocs; exCnd
        /// is merged into the condition as an extra restriction.
        /// </summary>
        public static IList GetProformas(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getSaleDocs(SaleDocTypeFactory.ProformaType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetSaleOrders(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getSaleDocs(SaleDocTypeFactory.SaleOrderType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetDeliverySheets(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getSaleDocs(SaleDocTypeFactory.DeliverySheetType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetDeliveryPermits(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getSaleDocs(SaleDocTypeFactory.DeliveryPermitType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetInvoices(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getSaleDocs(SaleDocTypeFactory.InvoiceType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetRejectInvoices(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getSaleDocs(SaleDocTypeFactory.RejectInvoiceType, xStartDate, xEndDate, exCnd);
        }

		private static IList getSaleDocs(Type xType, string xStartDate, string xEndDate, string exCnd = "")
		{
			// The active-state filter, the GenericDoc.DocDate range and exCnd are merged into one
			// condition, with {0} left as the placeholder for the queried type.
			string cnd = Condition.Merge(Condition.GetActiveCondition("{0}"), Condition.Make("{0}.GenericDoc.DocDate", xStartDate, xEndDate ), exCnd);
			return CPersistable.GetList(xType, cnd);
		}

		// Calculates unit price according to CSalePrice and CGood
        public double CalculateUnitPrice(CSalePrice xSalePrice, IGood xGood)
		{
			double unitPrice = 0;
			if(xSalePrice != null && xGood != null)
			{
				DBSession dbSession = new DBSession(false, true);
				// SetMaxResults(1) lets UniqueResult succeed even if several items of the price
				// list share the same good.
				unitPrice = Convert.ToDouble(dbSession.Session.CreateQuery("Select i.UnitPrice" +
								" From CSalePriceItem i" +
								" Where i.SalePrice.ID=" + xSalePrice.ID +
								" And i.Good.ID=" + xGood.ID)
								.SetMaxResults(1)
								.UniqueResult());
				dbSession.Close();
			}
			return unitPrice;
		}

        /// <summary>
        /// Returns a two-slot array of account then subsb, and either slot may be null. Values set
        /// on the good win. The account then falls back to the deepest tree group with an account,
        /// then ExportAccount for exports, then ServiceRevenueAccount for services, then
        /// SaleAccount. The subsb falls back only to the tree.
        /// </summary>
        public IGenericAccount[] GetSaleAcconutFor(NHibernate.ISession s, ISaleGood good, bool isExport)
		{
            CAccount account = null;
			CSubSb subsb = null;

			// For a null or unsaved good both slots come back null, with no query.
			if(good == null || good.IsNew) return new IGenericAccount[2]{account, subsb};
			if(good.SaleAccount != null) account = good.SaleAccount;
			if(good.SaleSubSb != null) subsb = good.SaleSubSb;
			// When the good carries both values, the tree query is skipped.
			if(account != null && subsb != null) return new IGenericAccount[2]{account, subsb};

			try
			{
				// Store flush mode to restore it when done.
				var flushMode = s.FlushMode;
				// FlushMode.Never keeps the query below from flushing the caller's pending changes
				// into the database.
				s.FlushMode = FlushMode.Never;
                // Load specific conditions query. In purpose to implement inheritance for sales account.
				var saleGoodSpecificConditions = CPersistable.GetList<object[]>(s, GoodFactory.NodeType, new QueryParam()
				{
					Select = "{0}.BizRef.ID, {0}.Path, {0}.SaleAccount.ID, {0}.SaleSubSb.ID",
					Condition = "len(isnull({0}.Path,'')) > 0 order by {0}.Path Desc"
				}, true);
				// Restore flush mode
				s.FlushMode = flushMode;

				// Rows with a BizRef ID belong to goods and rows without one are tree groups; the
				// path on the row whose BizRef ID equals good.ID is the good's leaf path.
				var leafPath = saleGoodSpecificConditions?.FirstOrDefault(x => x[0] != null && good.ID == (int)x[0])?[1] as string;

				// Setting Account inherited from the good's tree path
				if(account == null && !CalrenorOther.Empty(leafPath))
				{
					// The rows are ordered by Path descending, so a longer prefix comes before a
					// shorter one. For leaf path 010203, with group 0102 holding account 7 and
					// group 01 holding account 5, account 7 is taken. A group with no account is
					// skipped, so its nearer ancestors are tried instead.
					int? accountID = saleGoodSpecificConditions?.FirstOrDefault(x => x[0] == null && x[1] != null && x[2] != null && leafPath.StartsWith((x[1] as string)))?[2] as int?;
					// A null accountID compares as false here, so a missing or zero ID leaves
					// account null for the later fallbacks.
					if(accountID > 0)
						account = CPersistable.Get<CAccount>(s, accountID.Value);
				}

				// Setting Account corresponding to target type (e.g. export)
				if(account == null && isExport) account = ExportAccount;
				// The export check comes first, so an exported service good gets ExportAccount
				// when that is set.
				if(account == null && good.IsService) account = ServiceRevenueAccount;

				// Setting AccountID from default setting
				if(account == null) account = SaleAccount;

				// Setting subsb inherited from the good's tree path
				if(subsb == null && !CalrenorOther.Empty(leafPath))
				{
					// The subsb is searched on its own through column 3, so it may come from a
					// different ancestor than the account.
					int? subsbID = saleGoodSpecificConditions?.FirstOrDefault(x => x[0] == null && x[1] != null && x[3] != null && leafPath.StartsWith((x[1] as string)))?[3] as int?;
					if(subsbID > 0)
						subsb = CPersistable.Get<CSubSb>(s, subsbID.Value);
				}

				// The subsb has no default setting, so it can still be null here even though the
				// account was resolved.
				return new IGenericAccount[2]{account, subsb};
			}
			catch(Exception ex)
			{
                // The caught message is used as a format string, with GoodFactory.BizTitle filling
                // its {0}; the original exception is kept as the inner exception.
                throw new Exception(string.Format(ex.Message, GoodFactory.BizTitle), ex);
			}
		}

        /// <summary>
        /// Mirrors GetSaleAcconutFor but reads SaleRejectAccount from the good and the tree, with
        /// the reject defaults. The subsb still comes from SaleSubSb.
        /// </summary>
        public IGenericAccount[] GetSaleRejectAcconutFor(NHibernate.ISession s, ISaleGood good, bool isExport)
        {
            CAccount account = null;
            CSubSb subsb = null;

            if (good == null || good.IsNew) return new IGenericAccount[2] { account, subsb };
            if (good.SaleRejectAccount != null) account = good.SaleRejectAccount;
            if (good.SaleSubSb != null) subsb = good.SaleSubSb;
            if (account != null && subsb != null) return new IGenericAccount[2] { account, subsb };

            try
            {
                // Store flush mode to restore it when done.
                var flushMode = s.FlushMode;
                s.FlushMode = FlushMode.Never;
                // Load specific conditions query. In purpose to implement inheritance for sales account.
                var saleGoodSpecificConditions = CPersistable.GetList<object[]>(s, GoodFactory.NodeType, new QueryParam()
                {
                    Select = "{0}.BizRef.ID, {0}.Path, {0}.SaleRejectAccount.ID, {0}.SaleSubSb.ID",
                    Condition = "len(isnull({0}.Path,'')) > 0 order by {0}.Path Desc"
                }, true);
                // Restore flush mode
                s.FlushMode = flushMode;

                var leafPath = saleGoodSpecificConditions?.FirstOrDefault(x => x[0] != null && good.ID == (int)x[0])?[1] as string;

                // Setting Account inherited from the good's tree path
                if (account == null && !CalrenorOther.Empty(leafPath))
                {
                    int? accountID = saleGoodSpecificConditions?.FirstOrDefault(x => x[0] == null && x[1] != null && x[2] != null && leafPath.StartsWith((x[1] as string)))?[2] as int?;
                    if (accountID > 0)
                        account = CPersistable.Get<CAccount>(s, accountID.Value);
                }

                // Setting Account corresponding to target type (e.g. export)
                if (account == null && isExport) account = ExportAccount;
                // Exports still fall back to ExportAccount; only services and the default use
                // reject-specific accounts.
                if (account == null && good.IsService) account = ServiceRevenueRejectAccount;

                // Setting AccountID from default setting
                if (account == null) account = SaleRejectAccount;

                // If no reject account resolves, both slots are taken from the sale account chain,
                // and the subsb found there replaces the one found so far.
                if (account == null) return GetSaleAcconutFor(s, good, isExport);

                // Setting subsb inherited from the good's tree path
                if (subsb == null && !CalrenorOther.Empty(leafPath))
                {
                    int? subsbID = saleGoodSpecificConditions?.FirstOrDefault(x => x[0] == null && x[1] != null && x[3] != null && leafPath.StartsWith((x[1] as string)))?[3] as int?;
                    if (subsbID > 0)
                        subsb = CPersistable.Get<CSubSb>(s, subsbID.Value);
                }

                return new IGenericAccount[2] { account, subsb };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(ex.Message, GoodFactory.BizTitle), ex);
            }
        }

        public event EventHandler<SaleDocPrintingEventArgs> SaleDocPrinting;
        
        public void OnSaleDocPrinting(object sender, SaleDocPrintingEventArgs e)
        {
            // Handlers receive this manager as sender, not the sender passed in.
            SaleDocPrinting?.Invoke(this, e);
        }

        /// <summary>
        /// Lists brief rows for documents of type T whose payable amount differs from the paid
        /// amount in the chosen direction. The rows are ordered by date and number.
        /// </summary>
        public IList<CSaleDocBrief> GetPriceRemained<T>(string cnd, string subsbCnd = null, bool remainReverse = false) where T : CSaleDocBase
        {
            string tAgentJoin = "join c.SubSb csb";
            string tAgentSubSb = "csb";
            string tAgentSubSbID = "csb.ID";
            string tAgentSubSbName = "csb.Name";
            string tAgentAgJoin = "";
            string tAgentAgID = "0";
            string tAgentAgName = "''";
            // With sale agents, the subsb for each document is the agent's when AgentIsDebited is
            // 1, otherwise the customer's; without agents the agent columns are the constants 0
            // and ''.
            if (UseSaleAgent)
            {
                tAgentJoin = tAgentJoin + " left join ag.SubSb agsb";
                // These expressions keep their own {0}, so after they are put into subsbCnd or the
                // select, {0} still refers to the document alias.
                tAgentSubSb = @"case isnull({0}.AgentIsDebited,0) when 1 then agsb else csb end";
                tAgentSubSbID = @"case isnull({0}.AgentIsDebited,0) when 1 then agsb.ID else csb.ID end";
                tAgentSubSbName = @"case isnull({0}.AgentIsDebited,0) when 1 then agsb.Name else csb.Name end";
                tAgentAgJoin = @"left join {0}.Agent ag";
                tAgentAgID = "ag.ID";
                tAgentAgName = "ag.Name";
            }

            string fieldNamePayableAmount;
            if (typeof(T) == typeof(CSaleOrder))
            {
                // Only for CSaleOrder, a customization handler may replace the condition; a null
                // result keeps the caller's condition.
                var concatCondition = CKernelMgr.HandleBizCustomization.Handle(null, "GetPriceRemained.Condition", cnd );
                if (concatCondition != null) cnd = concatCondition.ToString();
            }
            // DebitPayable is used when T is the invoice type or a base type of it, and
            // PersistPayableAmount otherwise.
            fieldNamePayableAmount = (typeof(T).IsAssignableFrom(SaleDocTypeFactory.InvoiceType)) ? "DebitPayable" : "PersistPayableAmount";
            // subsbCnd is a format string whose {0} receives the subsb expression chosen above.
            if (!CalrenorOther.Empty(subsbCnd)) cnd = Condition.Merge(cnd, string.Format(subsbCnd, tAgentSubSb), true);
            // Normally documents with payable greater than paid are kept; remainReverse keeps
            // overpaid ones instead, and a document with payable equal to paid is kept in neither
            // case.
            cnd = Condition.Merge(cnd,
                                Condition.GetActiveCondition("{0}"),
                                (remainReverse) ?
                                    "({0}." + fieldNamePayableAmount + ") < ({0}.Paid)" :
                                    "({0}." + fieldNamePayableAmount + ") > ({0}.Paid)"
                                );

            // The aliases must match CSaleDocBrief property names for AliasToBean; the payable
            // column is always aliased DebitPayable, whichever field it came from.
            var queryParam = new QueryParam()
            {
                Select =
                    "{0}.ID as ID," +
                    "g.DocNo as DocNo," +
                    "g.DocDate as DocDate," +
                    "g.DocKind as DocKind," +
                    "g.DocType as DocType," +
                    "g.CurrentCurrency as CurrentCurrency," +
                    "g.Comments as Comments," +
                    "plc.ID as PlaceID," +
                    "plc.Name as PlaceName," +
                    "" + tAgentSubSbID + " as SubSbID," +
                    "" + tAgentSubSbName + " as SubSbName," +
                    "c.ID as CustomerID," +
                    "c.Name as CustomerName," +
                    "" + tAgentAgID + " as AgentID," +
                    "" + tAgentAgName + " as AgentName," +
                    "{0}." + fieldNamePayableAmount + " as DebitPayable," +
                    "{0}.Paid as Paid",
                Join = " join {0}.GenericDoc g left join {0}.Place plc" +
                       " join {0}.Customer c " + tAgentAgJoin + " " + tAgentJoin,
                Condition = cnd + " Order By g.DocDate , g.DocNo",
                ResultTransformer = NHibernate.Transform.Transformers.AliasToBean(typeof(CSaleDocBrief))
            };

            var saleDocBrief = CPersistable.GetList<CSaleDocBrief>(typeof(T), queryParam, false);

            foreach (var item in saleDocBrief)
            {
                // Each row records which direction it was selected in, since the query result does
                // not carry it.
                item.RemainedReverse = remainReverse;
            }
            return saleDocBrief;
        }

        /// <summary>
        /// Opens its own session. An exception skips Commit, and the finally block rolls back
        /// whenever the session is still open.
        /// </summary>
        public void DeleteSaleDocWithRefdocs(CAbstractSaleDoc saleDoc)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                DeleteSaleDocWithRefdocs(dbs, saleDoc);
                dbs.Commit();
            }
            finally
            {
                if (dbs.Session.IsOpen) dbs.Rollback();
            }
        }

        public void DeleteSaleDocWithRefdocs(DBSession dbs, CAbstractSaleDoc saleDoc)
        {
            // Documents past Registered are left in place without an error; in recursion this
            // skips a dependent but still lets the parent be deleted.
            if (saleDoc.DocStatus > EDocStatus.Registered) return;

            // The doubled braces {{0}} come out of string.Format as the alias placeholder {0},
            // while {0} receives saleDoc.ID.
            string cnd = Condition.MakeNumeric("{0}.RefDoc", saleDoc.ID);

            // Delete receipts which have this document as a subject
            cnd = Condition.Merge(cnd,
                string.Format(
                    @"exists(select d.ID From CRcvSbjItem d where d.RcvPay.GenericDoc={{0}} and d.SubjDocID={0})",
                    saleDoc.ID),
                false);

            // Delete payments which have this document as a subject
            cnd = Condition.Merge(cnd,
                string.Format(
                    @"exists(select d.ID From CPaySbjItem d where d.RcvPay.GenericDoc={{0}} and d.SubjDocID={0})",
                    saleDoc.ID),
                false);

            // Delete inner SaleDocs
            cnd = Condition.Merge(cnd,
                string.Format(
                    @"exists(select d.ID From CSaleDocBase d where d.GenericDoc={{0}} and d.GenericDoc.RefDoc={0})",
                    saleDoc.ID),
                false);

            // Delete outer SaleDocs
            cnd = Condition.Merge(cnd,
                string.Format(
                    @"exists(select di.ID From CSaleDocItem di left join di.SaleDoc d  where d.GenericDoc={{0}} and di.RefDocID={0})",
                    saleDoc.ID),
                false);

            // The linked generic documents found here are handled before this document is removed.
            var docList = CPersistable.GetList<CGenericDoc>(dbs, cnd);

            foreach (var doc in docList)
            {
                var finDoc = CKernelMgr.Instance().LoadDoc(dbs, doc.ID);
                // A receipt or payment with more than one subject item stops the whole deletion
                // with an exception carrying its type title and number.
                if (finDoc is CRcvPay && (finDoc as CRcvPay).RcvSbjItems.Count + (finDoc as CRcvPay).PaySbjItems.Count > 1)
                {
                    throw new Exception("{0} {1} بيش از يك موضوع دارد و غير قابل حذف مي باشد!".Translate(finDoc.DocTypeTitle, finDoc.DocNo));
                }
                // Sale documents recurse through this method, so their own dependents are handled
                // first; the kernel manager handles all other documents.
                if (finDoc is CAbstractSaleDoc)
                    DeleteSaleDocWithRefdocs(dbs, finDoc as CAbstractSaleDoc);
                else
                    CKernelMgr.Instance().DeleteDocWithRefdocs(dbs, finDoc.GenericDoc);
            }

            // The document is reloaded through the same session after its dependents are handled,
            // then taken down to draft and deleted.
            var exDoc = CKernelMgr.Instance().LoadDoc(dbs, saleDoc.ID);
            exDoc.DownToDraft(dbs, false);
            exDoc.Delete(dbs);
        }

        /// <summary>
        /// Returns total debit minus total credit of ledger items for the subsb. For example, a
        /// debit of 500 and a credit of 200 give 300. Any exception, including a non-numeric
        /// xStatus, yields 0.
        /// </summary>
        public double GetRemainAndDocStatus(string xStatus, int xSubSbID)
		{
			try
			{
				DBSession dbSession = new DBSession(true, true);
				string hql = "select sum(g.Debit),sum(g.Credit)";
				hql += " from CGenLdItem g";
                hql += " where g.SubSb.ID = " + xSubSbID;

                if (xStatus != "-1")
                {
                    // xStatus is used as a bit mask, so 6 matches documents whose status has bit 2
                    // or bit 4; -1 skips the status filter.
                    hql += " and (g.GenericDoc.DocStatus&" + int.Parse(xStatus) + ")<>0";
                }
				
				var objList = dbSession.GetList(hql);
				object[] objArray = (object[])objList[0];
				// Sums over no rows are null, and IsNull replaces them with 0.0, so a subsb with
				// no items gives 0.
				double genLdItemRemained = (double)objArray.GetValue(0).IsNull(0.0) - (double)objArray.GetValue(1).IsNull(0.0);
				dbSession.Close();
				return genLdItemRemained;
			}
			catch(Exception)
			{
				return 0;
			}
		}

		/// <summary>
		/// Sums PayableAmount over the customer's non-idle invoices dated from three months ago to
		/// today; -1 for xDocStatus skips the status bit test.
		/// </summary>
		public double Get3MonthSaleAmount(IPerson xCustomer, int xDocStatus)
		{
			if(xCustomer == null) return 0;

            string endDate = CalrenorDateTime.ShamsiToday();
			DateTime tAnotherDate = System.DateTime.Now.AddMonths(-3);
			// The date three months back is converted with M2S and then passed through
			// CorrectDate, so it has the same form as endDate for the range condition.
			string startDate = CalrenorDateTime.CorrectDate(CalrenorDateTime.M2S(tAnotherDate.Year, tAnotherDate.Month, tAnotherDate.Day));
			
			DBSession dbSession = new DBSession(false, true);
			string cnd = Condition.Make("i.GenericDoc.DocDate", startDate, endDate);
			cnd = Condition.Merge(cnd, "i.Customer.ID = " + xCustomer.ID, true);
			cnd = Condition.Merge(cnd, "isnull(i.IsIdle, 0) = 0", true);
			if(xDocStatus != -1)
				cnd = Condition.Merge(cnd, "i.GenericDoc.DocStatus&" + Convert.ToString(xDocStatus) + "<>0", true);

			string hql = "select i from CInvoice i";
			hql += " where " + cnd;
			var invoiceList = dbSession.GetList(hql);
			double sumCast = 0;
			// Full invoice entities are loaded and summed in memory, so PayableAmount is read as
			// the entity computes it.
			foreach(CInvoice ri in invoiceList)
			{
				sumCast += ri.PayableAmount;
			}
			dbSession.Close();

			return sumCast;
		}

		/// <summary>
		/// A non-zero percent on the good itself wins. Otherwise the tree list for the good is
		/// scanned, leaves are skipped, and the last non-zero group percent in the list's order is
		/// returned. The result is 0 when none is set.
		/// </summary>
		public double GetDistribPercentFor(ISaleGood good)
		{
			if(good == null) return 0;
			if(good.DistribPercent != 0.0) return good.DistribPercent;
			double percent = 0;

			ISaleGoodFactory bizFactory = GoodFactory;
			string cnd = "";
			string nodeCnd = "{0}.ID=";
			nodeCnd += good.ID;
			foreach(ISaleGoodNode node in bizFactory.GetTreeList(cnd, nodeCnd, true))
			{
				if(node is ISaleGoodLeaf) continue;

				if(node.DistribPercent != 0.0) percent = node.DistribPercent;
			}
			return percent;
		}

        /// <summary>
        /// Builds sale report rows from invoices of invoiceType. When grouped, each customer gets
        /// one row with its documents summed. Otherwise each document gets its own row with DocNo
        /// and DocDate.
        /// </summary>
        public IList<CRptSale> GetCustomerSaleList(Type invoiceType, string cnd, CApxRef apxRef, bool grouped)
        {
            var saleRows = new List<CRptSale>();
            // The caller's condition is narrowed by the active filter, the user's document
            // condition and the doc kinds the access manager allows.
            cnd = Condition.Merge(
                Condition.GetActiveCondition("{0}"),
                CAbstractSaleDoc.UserCondition("{0}"),
                AccessMgr.Instance().GetDocKindCondition("{0}.GenericDoc.DocKind"),
                cnd
                );

            var dbs = new DBSession(true, true);

            // This string is instead of grouping operation and decrease Round() calling
            var queryString =
                @"
                    {0}.Customer, 
                    {0}.GenericDoc.DocNo,
                    {0}.GenericDoc.DocDate,
                    (Select Sum(i.PureAmount) From CSaleDocItem i Where i.SaleDoc={0}) As PureAmount,
                    (Select Sum(i.DiscountAmount) From CSaleDocItem i Where i.SaleDoc={0}) As DiscountAmount, 
                    {0}.Discount, 
                    {0}.TaxAndTollAmount, 
                    {0}.PersistApxAmount";
            if (apxRef != null)
            {
                // Only an appendix entry of Type 2 contributes a percent, and the others
                // contribute an amount; IsNegative turns either into a negative value.
                queryString += ",(Select Case IsNull(x.IsNegative, 0) When 0 Then 1 Else -1 End * Case IsNull(x.Type, 0) When 2 Then x.Percent Else 0.0 End From CSaleDocApx x Where x.SaleDoc.ID={0} And x.ApxRef.ID=" + apxRef.ID + ") As CurrentApxPercent," +
                             "(Select Case IsNull(x.IsNegative, 0) When 0 Then 1 Else -1 End * Case IsNull(x.Type, 0) When 2 Then 0.0 Else x.Amount End From CSaleDocApx x Where x.SaleDoc.ID={0} And x.ApxRef.ID=" + apxRef.ID + ") As CurrentApxAmount";
            }

            var docRows = new List<object[]>();
            // A null type queries CInvoiceBase.
            if (invoiceType == null) invoiceType = typeof(CInvoiceBase);
            var hql =
                    "Select " + queryString + " From " + invoiceType.ToString() + " {0} Where " + cnd + " order by " + (grouped ? " {0}.Customer.Name, {0}.Customer.ID " : " {0}.GenericDoc.DocDate, {0}.GenericDoc.DocNo ");
            // Formatting with d turns every {0}, including those inside the merged condition, into
            // the alias d.
            docRows = docRows.Union(dbs.GetList<object[]>(string.Format(hql, "d"))).ToList();

            dbs.Close();

            if (docRows.Count == 0) return saleRows;

            CRptSale saleRow = null;
            int customerID = 0;
            foreach (object[] docValues in docRows)
            {
                var customer = (IPerson)docValues[0];
                // Grouping depends on the order by customer name then ID, which keeps each
                // customer's documents next to each other. With rows for customers 4, 4 and 9 it
                // builds two report rows.
                if(customer.ID != customerID || !grouped)
                {
                    saleRows.Add(saleRow = new CRptSale(customer, null));
                    customerID = customer.ID;
                }
                
                if (!grouped)
                {
                    saleRow.DocNo = Convert.ToInt32(docValues[1]);
                    saleRow.DocDate = Convert.ToString(docValues[2]);
                }
                saleRow.RowPureAmount += Convert.ToDouble(docValues[3]);
                saleRow.RowDiscountAmount += Convert.ToDouble(docValues[4]);
                saleRow.Discount += Convert.ToDouble(docValues[5]);
                saleRow.TaxAndTollAmount += Convert.ToDouble(docValues[6]);
                saleRow.ApxAmount += Convert.ToDouble(docValues[7]);

                if (apxRef != null)
                {
                    // The percent part applies to the pure amount of the current document. For
                    // example, a pure amount of 1000 with 5 percent plus an amount of 20 gives 70,
                    // rounded half away from zero.
                    saleRow.CurrentApxAmount += Math.Round(Convert.ToDouble(docValues[3]) * Convert.ToDouble(docValues[8]) / 100.0 + Convert.ToDouble(docValues[9]), MidpointRounding.AwayFromZero);
                }
            }

            return saleRows;
        }
	}
}
