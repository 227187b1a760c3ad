/*
 * Purchase manager helpers that copy data between linked goods documents, choose the purchase or
 * purchase-reject ledger account for a good, and run balance, cheque, invoice and date-range
 * queries. The account lookups find the good's node in the goods tree and take the nearest
 * ancestor group that carries an account. If none does, they fall back to the manager's import,
 * service and default accounts. The cheque, ledger and invoice sums open their own DBSession
 * instead of taking one from the caller. MergeVendors folds one vendor leaf and its business
 * record into another, and asks the user first when their subsidiary accounts differ.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Treasury;
using Solvorio.Resource;
using Solvorio.Messenger;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Transform;
using Solvorio.AccessControl;

namespace Solvorio.Purchase
{
    public partial class CPurchaseMgr
    {
        /// <summary>
        /// Does nothing unless dst is a purchase document. When asRefDoc is true, Hint is replaced,
        /// not appended to, by a reference line naming src; src may be null there because
        /// DocDescription is read with ?. A purchase-document source passes its vendor, subsidiary
        /// account, address, discount, tax and appendices. A purchase-request source passes only
        /// its subsidiary account and agent, and its goods are checked.
        /// </summary>
        public static void CopyDocExraAction(DBSession dbs, IGoodDocRef src, IGoodDocRef dst, bool asRefDoc = true)
        {
            CAbstractPurchaseDoc dstPurchDoc = dst as CAbstractPurchaseDoc;
            if (dstPurchDoc != null)
            {
                if (asRefDoc)
                {
                    dstPurchDoc.Hint = "مرجع: {0}".Translate(src?.DocDescription) + Environment.NewLine;
                }

                CAbstractPurchaseDoc srcPurchDoc = src as CAbstractPurchaseDoc;    // === Copy From PurchaseReq/Order/Invoice
                if (srcPurchDoc != null)
                {
                    dstPurchDoc.Vendor = srcPurchDoc.Vendor;
                    dstPurchDoc.CustomSubSb = srcPurchDoc.CustomSubSb;
                    dstPurchDoc.DeliveryAddress = srcPurchDoc.DeliveryAddress;
                    // The agent is copied only while UsePurchaseAgent is on; otherwise the
                    // destination keeps the agent it already had.
                    if (UsePurchaseAgent) dstPurchDoc.PurchaseAgent = srcPurchDoc.PurchaseAgent;
                    dstPurchDoc.Discount = srcPurchDoc.Discount;
                    dstPurchDoc.HasTax = srcPurchDoc.HasTax;
                    dstPurchDoc.TaxAndTollAmount = srcPurchDoc.TaxAndTollAmount;
                    foreach (CAbstractPurchaseDocApx apx in srcPurchDoc.Apxes)
                    {
                        dstPurchDoc.AddApx(apx.ApxRef, apx.Amount);
                        dstPurchDoc.AddApx(apx.ApxRef, apx.Amount);
                    }
                }
                else
                {                                                                         // === Copy From PurchaseReq
                    CPurchaseReq srcPReq = src as CPurchaseReq;
                    if (srcPReq != null)
                    {
                        dstPurchDoc.CustomSubSb = srcPReq.SubSb;

                        if (UsePurchaseAgent) dstPurchDoc.PurchaseAgent = srcPReq.PurchaseAgent;

                        // Every good on the request must still exist in the goods tree. The
                        // request's goods are fetched by ID in one query, and any good not
                        // returned is reported. Example: goods 3, 7 and 9 with a query returning 3
                        // and 9 leave 7, so the exception lists that good's CodeName, one line per
                        // missing good.
                        var goods = src.Items.Cast<IGoodDocRefItem>().Select(i => i.Good).ToList();
                        var existGoods = ((ITreeFactory)GoodFactory).GetBizList(dbs, Condition.MakeInNumeric("{0}.ID", goods.Select(g => g.ID))).Cast<IGood>().ToList();
                        var noneExistGoods = goods.Where(g => !existGoods.Any(gg => gg.ID == g.ID)).ToList();
                        if (noneExistGoods.Any())
                            throw new Exception(string.Join(Environment.NewLine, noneExistGoods.Select(g => "کالاي ".Translate() + g.CodeName)) +
                                                 Environment.NewLine + " در ساختار کالاي خريد تعريف نشده است".Translate());
                    }//srcPReq
                }//else
            }//PReq.PurchDoc
        }

        /// <summary>
        /// Pricing, discount, measurement and cost-center fields are copied only when both items
        /// are purchase document items. calcQty then runs on the destination whenever it is a
        /// purchase document item or an inventory request item, even if nothing was copied.
        /// </summary>
        public static void CopyItemExraAction(IGoodDocRefItem srci, IGoodDocRefItem dsti, bool asRefDoc)
        {
            CPurchaseDocItem srcPurchaseDocItem = srci as CPurchaseDocItem;
            if (srcPurchaseDocItem != null)
            {
                CPurchaseDocItem PurchDocItem = dsti as CPurchaseDocItem;
                if (PurchDocItem != null) //Contained In Order/Invoice/Reject-Invoice
                {
                    PurchDocItem.UnitAmount = srcPurchaseDocItem.UnitAmount;
                    PurchDocItem.Volume = srcPurchaseDocItem.Volume;
                    PurchDocItem.Weight = srcPurchaseDocItem.Weight;
                    PurchDocItem.SaleUnitPrice = srcPurchaseDocItem.SaleUnitPrice;
                    PurchDocItem.DiscountType = srcPurchaseDocItem.DiscountType;
                    PurchDocItem.ItemDiscount = srcPurchaseDocItem.ItemDiscount;

                    // Copy Cost Info
                    PurchDocItem.Center = srcPurchaseDocItem.Center;
                    PurchDocItem.Project = srcPurchaseDocItem.Project;
                }
            }
            (dsti as CPurchaseDocItem)?.calcQty();
            (dsti as CInvReqItem)?.calcQty();
        }

        /// <summary>
        /// Resolves the account from most to least specific. A null or unsaved good gets
        /// PurchaseAccount, and a good with its own PurchaseAccount gets that. Otherwise the goods
        /// tree is searched, then the import, service and default fallbacks are tried in that
        /// order.
        /// </summary>
        public CAccount GetPurchaseAcconutFor(ISession s, IPurchaseGood good, bool isImport)
        {
            if (good == null || good.IsNew)
                return PurchaseAccount;

            if (good.PurchaseAccount != null)
                return good.PurchaseAccount;

            CAccount account = null;
            try
            {
                // Auto-flush is off during the tree query so pending session changes are not
                // written out just to run it; the previous mode is restored right after.
                FlushMode currentFlushMode = s.FlushMode;
                s.FlushMode = FlushMode.Manual;
                // Rows are (BizRef ID, Path, PurchaseAccount ID) for every node with a non-empty
                // Path, in descending Path order. Rows with a null BizRef ID are the only ones
                // searched as ancestors.
                var nodes = CPersistable.GetList<object[]>(s, GoodFactory.NodeType,
                                        new QueryParam() { Select = "{0}.BizRef.ID, {0}.Path, {0}.PurchaseAccount.ID", Condition = "len(isnull({0}.Path,'')) > 0 order by {0}.Path Desc" });
                s.FlushMode = currentFlushMode;
                // goodLeaf is the Path of the node whose BizRef ID equals the good's ID. The
                // ancestor search runs only when this path is not Empty.
                var goodLeaf = nodes?.FirstOrDefault(x => x[0] != null && good.ID == (int)x[0])?[1] as string;
                if (account == null && !goodLeaf.Empty())
                {
                    // Takes the first row with no BizRef, a path and an account whose Path is a
                    // prefix of the good's path. In descending order a longer prefix precedes a
                    // shorter one, so the nearest ancestor wins: for leaf path 0102030, both 0102
                    // and 01 match, and 0102 is taken. A null or zero ID leaves the account unset.
                    var accountID = nodes?.FirstOrDefault(x => x[0] == null && x[1] != null && x[2] != null && goodLeaf.StartsWith(x[1] as string))?[2] as int?;
                    if (accountID > 0)
                        account = CPersistable.Get<CAccount>(s, accountID.Value);
                }

                // Fallback order when no ancestor has an account: ImportAccount for imports, then
                // ServiceExpenseAccount for services, then PurchaseAccount.
                if (account == null && isImport)
                    account = ImportAccount;

                if (account == null && good.IsService)
                    account = ServiceExpenseAccount;

                if (account == null)
                    account = PurchaseAccount;

                return account;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Same lookup as GetPurchaseAcconutFor, but over PurchaseRejectAccount on goods and tree
        /// nodes, with ServiceExpenseRejectAccount for services; imports still take ImportAccount.
        /// If every reject source is null, including the manager's PurchaseRejectAccount, it falls
        /// through to GetPurchaseAcconutFor. That call repeats the tree query and returns a
        /// purchase account.
        /// </summary>
        public CAccount GetPurchaseRejectAcconutFor(ISession s, IPurchaseGood good, bool isImport)
        {
            if (good == null || good.IsNew)
                return PurchaseRejectAccount ?? PurchaseAccount;

            if (good.PurchaseRejectAccount != null)
                return good.PurchaseRejectAccount;

            CAccount account = null;
            try
            {
                FlushMode currentFlushMode = s.FlushMode;
                s.FlushMode = FlushMode.Manual;
                var nodes = CPersistable.GetList<object[]>(s, GoodFactory.NodeType,
                                        new QueryParam() { Select = "{0}.BizRef.ID, {0}.Path, {0}.PurchaseRejectAccount.ID", Condition = "len(isnull({0}.Path,'')) > 0 order by {0}.Path Desc" });
                s.FlushMode = currentFlushMode;
                var goodLeaf = nodes?.FirstOrDefault(x => x[0] != null && good.ID == (int)x[0])?[1] as string;
                if (account == null && !goodLeaf.Empty())
                {
                    var accountID = nodes?.FirstOrDefault(x => x[0] == null && x[1] != null && x[2] != null && goodLeaf.StartsWith(x[1] as string))?[2] as int?;
                    if (accountID > 0)
                        account = CPersistable.Get<CAccount>(s, accountID.Value);
                }

                if (account == null && isImport)
                    account = ImportAccount;

                if (account == null && good.IsService)
                    account = ServiceExpenseRejectAccount;

                if (account == null)
                   account = PurchaseRejectAccount;

                if (account == null)
                    return GetPurchaseAcconutFor(s, good, isImport);

                return account;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lists active documents of type T with an open balance: payable greater than Paid, or,
        /// with remainReverse, payable smaller than Paid. Rows are bound to CPurchaseDocBrief by
        /// alias and ordered by date, then number. Each row's RemainedReverse records which
        /// direction was requested.
        /// </summary>
        public IList<CPurchaseDocBrief> GetPriceRemained<T>(string cnd, string subsbCnd = null, bool remainReverse= false) where T : CPurchaseDocBase
        {
            // The party's subsidiary account is the document's CustomSubSb when set and the
            // vendor's SubSb otherwise. The select list and subsbCnd both reuse these expressions.
            string joinSUBSB = "join v.SubSb vsb left join {0}.CustomSubSb ds";
            string subsb = "isnull(ds, vsb)";
            string subsbID = "case when ds is null then vsb.ID else ds.ID end";
            string subsbName = "case when ds is null then vsb.Name else ds.Name end";

            // With purchase agents off, a constant 0 and an empty string still provide the
            // PurchaseAgentID and PurchaseAgentName aliases without joining the agent.
            var joinPurchaseAgent = "";
            var purchaseAgentID = "0";
            var purchaseAgentName = "''";
            if (UsePurchaseAgent)
            {
                joinPurchaseAgent = "left join {0}.PurchaseAgent ag";
                purchaseAgentID = "ag.ID";
                purchaseAgentName = "ag.Name";
            }

            // When T is the invoice type or a base type of it, CreditPayable is the payable
            // amount; otherwise PersistPayableAmount is. Either field is returned under the alias
            // CreditPayable.
            var payableField = typeof(T).IsAssignableFrom(PurchaseDocTypeFactory.PurchaseInvoiceType) ? "CreditPayable" : "PersistPayableAmount";

            // subsbCnd is a format string whose {0} receives the subsidiary expression. For
            // example, "{0}.ID = 12" becomes "isnull(ds, vsb).ID = 12".
            if (!subsbCnd.Empty()) cnd = Condition.Merge(cnd, string.Format(subsbCnd, subsb), true);
            // Doubled braces in the interpolated strings yield a literal {0}, the same alias
            // placeholder used throughout the query. Example: ({0}.CreditPayable) > ({0}.Paid).
            cnd = Condition.Merge(cnd, Condition.GetActiveCondition("{0}"), remainReverse ? $"({{0}}.{payableField}) < ({{0}}.Paid)" : $"({{0}}.{payableField}) > ({{0}}.Paid)");
            var ret = CPersistable.GetList<CPurchaseDocBrief>(typeof(T), new QueryParam()
            {
                Select = @"{0}.ID as ID,
                        g.DocNo as DocNo,
                        g.DocDate as DocDate,
                        g.DocKind as DocKind,
                        g.CurrentCurrency as CurrentCurrency,
                        g.Comments as Comments,
                        plc.ID as PlaceID,
                        plc.Name as PlaceName,
                        " + subsbID + @" as SubSbID,
                        " + subsbName + @" as SubSbName,
                        v.ID as VendorID,
                        v.Name as VendorName,
                        " + purchaseAgentID + @" as PurchaseAgentID,
                        " + purchaseAgentName + @" as PurchaseAgentName,
                        {0}." + payableField + @" as CreditPayable,
                        {0}.Paid as Paid",
                Join = @" join {0}.GenericDoc g left join {0}.Place plc
                    join {0}.Vendor v " + joinPurchaseAgent + " " + joinSUBSB,
                Condition = cnd + " Order By g.DocDate , g.DocNo",
                ResultTransformer = Transformers.AliasToBean(typeof(CPurchaseDocBrief))
            }, false);
            foreach (CPurchaseDocBrief row in ret) row.RemainedReverse = remainReverse;
            return ret;
        }

        /// <summary>
        /// Sums pay cheques on the vendor's subsidiary account whose Status shares at least one bit
        /// with xChqStatus. For example, mask 6 matches statuses with bit 2 or bit 4 set. Returns 0
        /// for a null vendor, or when nothing matches because the sum is then null.
        /// </summary>
        public double GetDueChqAmount(IVendor xVendor, int xChqStatus)
        {
            if (xVendor == null) return 0;
            var dbMan = new DBSession(false, true);

            var hql ="select sum(q.Amount) from CPayChq q";
            hql +=    " where q.Status & " + xChqStatus.ToString() + " != 0";
            hql +=      " and q.SubSb.ID = " + xVendor.SubSb.ID.ToString();

            Object o = dbMan.GetFirstResult(hql);
            dbMan.Close();
            if (o != null)
            {
                return (double) o;
            }
            return 0;
        }

        /// <summary>
        /// Sums ledger items of one subsidiary account and returns the first sum minus the second,
        /// with a null sum counted as zero. xStatus "-1" drops the status filter; any other value
        /// is parsed as a bit mask tested against DocStatus. Any exception, including a non-numeric
        /// xStatus, yields 0.
        /// </summary>
        public double GetRemainAndDocStatus(string xStatus, int xSubSbID)
        {            
            try
            {               
                var dbMan = new DBSession(false, true);
                var hql = "select sum(g.Debit),sum(g.Debit)";
                hql += " from CGenLdItem g";
                hql += " where g.SubSb.ID = " + xSubSbID.ToString();
                if (xStatus != "-1")
                    hql += " and (g.GenericDoc.DocStatus&" + Convert.ToInt32(xStatus).ToString() + ")<>0";
                IList list = dbMan.GetList(hql);
                double res = (double)(((Object[])list[0]).GetValue(0) ?? 0d) - (double)(((Object[])list[0]).GetValue(1) ?? 0d);
                dbMan.Close();
                return res;
            }
            catch (Exception)
            {                
                return 0;
            }
        }

        /// <summary>
        /// Totals PayableAmount over the vendor's non-idle purchase invoices from three months ago
        /// through today. An optional DocStatus bit mask filters them, with -1 meaning no filter.
        /// Invoices are loaded as full entities and summed in memory.
        /// </summary>
        public double Get3MonthPurchaseAmount(IVendor xVendor, int xDocStatus)
        {
            if (xVendor == null) return 0;

            // startDate holds today and endDate the date three months back. Condition.Make
            // receives them as endDate, startDate, so the earlier date comes first, matching the
            // order getPurchaseDocs uses.
            string startDate = CalrenorDateTime.ShamsiToday();
            DateTime pDate = DateTime.Now.AddMonths(-3);
            string endDate = CalrenorDateTime.CorrectDate(CalrenorDateTime.M2S(pDate.Year, pDate.Month, pDate.Day));

            var dbMan = new DBSession(false, true);
            string st = Condition.Make("i.GenericDoc.DocDate", endDate, startDate);
            st = Condition.Merge(st, "i.Vendor.ID = " + xVendor.ID.ToString());
            st = Condition.Merge(st, "isnull(i.IsIdle, 0) = 0");
            if (xDocStatus != -1)
                st = Condition.Merge(st, "i.GenericDoc.DocStatus&" + Convert.ToString(xDocStatus) + "<>0");
            var hql = "select i from CPurchaseInvoice i";
            hql +=        " where " + st;
            IList list = dbMan.GetList(hql);

            double res = 0;

            foreach (CPurchaseInvoice purchInvoice in list)
            {
                res += purchInvoice.PayableAmount;
            }
            dbMan.Close();
            
            return res;
        }

        public static int UsePurchaseCustomVal { get; set; }
        public static string[] TitlePurchaseCustomVals { get; set; }

        public static IList GetPurchaseOrders(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getPurchaseDocs(PurchaseDocTypeFactory.PurchaseOrderType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetInvoices(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getPurchaseDocs(PurchaseDocTypeFactory.PurchaseInvoiceType, xStartDate, xEndDate, exCnd);
        }

        public static IList GetRejectInvoices(string xStartDate, string xEndDate, string exCnd = "")
        {
            return getPurchaseDocs(PurchaseDocTypeFactory.PurchaseRejectInvoiceType, xStartDate, xEndDate, exCnd);
        }
        /// <summary>
        /// Shared by the three public getters: active documents of xType dated within the range,
        /// with exCnd merged in as an extra condition.
        /// </summary>
        private static IList getPurchaseDocs(Type xType, string xStartDate, string xEndDate, string exCnd = "")
        {
            var wCond = Condition.Merge(Condition.GetActiveCondition("{0}"),
                                                        Condition.Make("{0}.GenericDoc.DocDate", xStartDate, xEndDate),
                                                        exCnd);
            return CPersistable.GetList(xType, wCond, false);
        }

        /// <summary>
        /// Returns silently when no SMS messenger is configured; otherwise the message is built and
        /// sent at once.
        /// </summary>
        public void SendSms(string smsName, string smsNumber, string msgBody)
        {
            if (CMessengerMgr.Instance().SMSMessenger == null) return;
            CSMSMessage m  = CSMSMessenger.Instance().NewSMSMsg(smsName, smsNumber, "", msgBody);
            CSMSMessenger.Instance().SendInstantMessage(m);
        }

        /// <summary>
        /// Checks that both vendors have a business record and are not the same one. Vendors on
        /// different subsidiary accounts need MERGE_SUBSB permission and a three-way confirmation.
        /// Cancel aborts everything, and OK or Yes also merges src's subsidiary into dest's. Any
        /// other answer merges the vendors but keeps both subsidiary accounts.
        /// </summary>
        public void MergeVendors(IVendorLeaf src, IVendorLeaf dest)
        {
            if (src?.BizRef == null)
                throw new Exception(" فروشنده مبدا نامشخص است".Translate());
            if (dest?.BizRef == null)
                throw new Exception(" فروشنده مقصد نامشخص است".Translate());
            if (src.BizRef.ID == dest.BizRef.ID)
            {
                throw new Exception("فروشنده مبدا با فروشنده مقصد يكي است".Translate());
            }
            if (src.BizRef.SubSbID != dest.BizRef.SubSbID)
            {
                if(AccessMgr.Instance().IsPermitted("MERGE_SUBSB")==false)
                    throw new Exception("امكان تلفيق فروشنده وجود ندارد. زيرا اين دو فروشنده تفصيلي متفاوت دارند و شما دسترسي تلفيق اين دو تفصيلي را نداريد.".Translate());
                var result = CMessengerMgr.Instance().ShowConfirm3State("تفصيلي دو فروشنده متفاوت است. اين تفصيلي {0} در {1} نيز تلفيق شود؟".Translate(src.BizRef.SubSb.CodeName, dest.BizRef.SubSb.CodeName));
                if (result == UserMessageResult.CANCEL) return;
                if (result == UserMessageResult.OK || result == UserMessageResult.YES)
                {
                    CKernelMgr.SubSbFactory.Merge(src.BizRef.SubSb, dest.BizRef.SubSb);
                }
            }
            // Keys are merged in the business record's table first, then in the vendor leaf table,
            // each table name mapped from the object's type. The merge is then logged under
            // PURCHASE and reported to the user.
            DBOpr.MergeKeys(HBFactory.Instance().GetTableName(src.BizRef.GetType()), src.BizRef.ID, dest.BizRef.ID);
            DBOpr.MergeKeys(HBFactory.Instance().GetTableName(src.GetType()), src.ID, dest.ID);
            Log.AddLog("PURCHASE", "فروشنده".Translate(), null, null, "{0} در {1}".Translate(src.DisplayName, dest.DisplayName), "تلفيق دو فروشنده".Translate(), dest.ID);
            CMessengerMgr.Instance().ShowAlert("تلفيق {0} در {1} انجام شد".Translate(src.DisplayName, dest.DisplayName));
        }

   }
}
