/*
 * Exposes the kernel's login, customer, good, unit, price, invoice, attachment and stock-supply
 * operations to a web layer as awaitable calls on one shared object returned by Instance(). Most
 * methods put a blocking kernel call inside a Task that is created, started and then awaited, so
 * the work runs off the caller's thread. Save methods open a DBSession before the task and commit
 * inside it after Validate and Save; the awaiting catch rolls back, and finally closes. Read
 * methods merge the caller's condition with the kernel's active-record condition before querying.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.Kernel;
using Solvorio.Market;
using System;
using System.Data;
using TaxCollectData.Library;
using Solvorio.Good;
using Solvorio.Common;
using Solvorio.Person;
using Solvorio.Sale;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.Purchase;
using Solvorio.Distrib;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Solvorio.TaxGov;
using WebSolvorio.Model.DTO.Inventory;
using Solvorio.Inventory;
namespace Solvorio.WebData
{
    public class CalmeViaWebDataMgr
    {
        #region Singleton
        /// <summary>
        /// Holds the shared object; it stays null until the first call to Instance() creates it.
        /// </summary>
        static CalmeViaWebDataMgr instance = null;

        //============================
        public static CalmeViaWebDataMgr Instance()
        {
            if (instance != null)
                return instance;
            // Creation happens under the shared lock object used elsewhere in the kernel.
            lock (CalrenorOther.CalrenorLockObject)
            {
                instance = new CalmeViaWebDataMgr();
                return instance;
            }
        }

        //============================
        private CalmeViaWebDataMgr()
        {

        }
        #endregion Singleton

        #region APIs
        /// <summary>
        /// Returns an empty string on success; every failure throws instead of returning text.
        /// </summary>
        public async Task<string> ValidateLoginUser(string xUserName, string xPassword, string xDatabaseName)
        {
            try
            {
                // Checks run in order: live connection, matching database name, then non-empty
                // credentials, so the first failing check decides the message.
                if (!HBFactory.Instance().Connected)
                    throw new Exception("دسترسي به بانک اطلاعاتي انجام نشد");
                // Both names are lower-cased before comparing, so "Sales" and "sales" match.
                if (!HBFactory.Instance().Database.ToLower().CalrenorEqual(xDatabaseName.ToLower()))
                    throw new Exception("دسترسي به بانک اطلاعاتي انجام نشده");
                if (CalrenorOther.Empty(xUserName) || CalrenorOther.Empty(xPassword))
                    throw new Exception("نام كاربري يا رمز عبور وارد نشده");
                //======================================================
                var accessMgr = Solvorio.AccessControl.AccessMgr.Instance();
                                        // The blocking Login call runs inside a started Task; only
                                        // the first item of its result tuple, a status code, is
                                        // used.
                                        Task<int> tsk = new Task<int>(() =>
                                        {
                                            var ret = accessMgr.Login(xUserName, xPassword, true); 
                                            return ret.Item1;
                                        });
                tsk.Start();
                int res =  await tsk;
                // Status 0 means success, 1 an unknown user name and 2 a wrong password; any other
                // code gives the generic login error.
                switch (res)
                {
                    case 0:
                        return ""; 
                                    case 1:
                    throw new Exception("نام کاربري وجود ندارد");
                case 2:
                    throw new Exception("رمز عبور صحيح نيست");
                default:
                    throw new Exception("خطا در ورود به سيستم");
                }
            }
            catch (Exception ex)
            {
                // The caller receives a plain Exception holding only the message, so the original
                // type and stack trace are not kept.
                throw new Exception(ex.Message);
            }
        }

        public async Task<IList<IPerson>> GetCustomers(string cnd = "")
        {
            Task<IList<IPerson>> tsk = new Task<IList<IPerson>>(() =>
            {
                // The captured cnd is replaced by its merge with the active condition, so the
                // query only returns active customers matching the caller's filter.
                cnd = Condition.Merge(cnd, Condition.GetActiveCondition());
                return CPersonMgr.GetFactory<ICustomer>().GetBizList("", cnd, true);
            });
            tsk.Start();
            return await tsk;
        }
        public async Task<Solvorio.Person.IPersonNode> SaveCustomer(Solvorio.Kernel.IPerson xCustomer, object xCustomerNode, bool xIsNew = false)
        {
            // The session is created outside the task so that the catch and finally blocks below
            // can roll it back and close it.
            var dbs = new DBSession(false, true);
            Task<Solvorio.Person.IPersonNode> tsk = new Task<Solvorio.Person.IPersonNode>(() =>
            {
                // For an existing customer the node is found by its BizRef ID; a new customer, or
                // a lookup that finds nothing, falls through to a new leaf under xCustomerNode.
                Solvorio.Person.IPersonNode customerNode = (xIsNew? null: CPersonMgr.GetFactory<ICustomer>().NodeType.GetX("{0}.BizRef.ID=" + xCustomer.ID.ToString()) as Solvorio.Person.IPersonNode);

                if (customerNode == null) 
                    customerNode = CPersonMgr.GetFactory<ICustomer>().NewLeaf(xCustomerNode, dbs);
                var customer = customerNode.BizRef as Solvorio.Person.ICustomer;

                // SSN, names, mobile, phone and address keep their stored value when the incoming
                // one is empty, so a partial update cannot blank them.
                customer.SSN = CalrenorOther.Empty(xCustomer.SSN) ? customer.SSN : xCustomer.SSN;
                customer.FName = CalrenorOther.Empty(xCustomer.FName) ? customer.FName : xCustomer.FName;
                customer.LName = CalrenorOther.Empty(xCustomer.LName) ? customer.LName : xCustomer.LName;

                customer.Mobile = CalrenorOther.Empty(xCustomer.Mobile) ? customer.Mobile : xCustomer.Mobile;
                customer.Tel = CalrenorOther.Empty(xCustomer.Tel) ? customer.Tel : xCustomer.Tel;
                customer.Address = CalrenorOther.Empty(xCustomer.Address) ? customer.Address : xCustomer.Address;
                customer.IsReal = true;
                // These fields are always copied, so an empty incoming value clears the stored
                // one.
                customer.Email = xCustomer.Email;
                customer.PostalCode = xCustomer.PostalCode;
                customer.City = xCustomer.City;
                customer.State = xCustomer.State;
                customer.Fax = xCustomer.Fax;
                customer.EconomicalCode = xCustomer.EconomicalCode;

                // Validate runs before Save and Commit; if it throws, nothing is committed and the
                // awaiting catch rolls back.
                customer.Validate(dbs);
                customerNode.Save(dbs);

                dbs.Commit();

                return customerNode;
            });
            tsk.Start();
            try
            {
                return await tsk; 
            }
            catch (Exception ex)
            {
                dbs.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                dbs.Close();

            }
        }

        public async Task<Solvorio.Good.IGoodNode> SaveGood(Solvorio.Good.IGood xGood, object xGoodNode, bool xIsNew = false)
        {
            var dbs = new DBSession(false, true);
            Task<Solvorio.Good.IGoodNode> tsk = new Task<Solvorio.Good.IGoodNode>(() =>
            {
                // An existing good is looked up by its BizRef ID; if that finds nothing, a new
                // leaf under xGoodNode is created instead.
                Solvorio.Good.IGoodLeaf leaf = xIsNew ? CGoodMgr.SaleGoodFactory.NewLeaf(xGoodNode, dbs) : CPersonMgr.GetFactory<ISaleGood>().NodeType.GetX("{0}.BizRef.ID=" + xGood.ID.ToString()) as Solvorio.Good.IGoodLeaf;
                leaf = leaf != null ? leaf : CGoodMgr.SaleGoodFactory.NewLeaf(xGoodNode, dbs);
                // Only a new leaf receives a fresh business object; an existing leaf keeps its
                // own.
                leaf.BizRef = leaf.IsNew ? CGoodMgr.SaleGoodFactory.NewBiz(xGoodNode,dbs) : leaf.BizRef;
                Solvorio.Good.IGood good = leaf.BizRef;
                good.Name = CalrenorOther.Empty(xGood.Name) ? good.Name : xGood.Name;
                // A new good takes the incoming code as is; an existing one keeps its code when
                // the incoming code is 0, e.g. stored 57 with incoming 0 stays 57.
                good.Code = xIsNew ? xGood.Code : xGood.Code == 0? good.Code : xGood.Code;
                // A code still 0 at this point, such as a new good sent with 0, is replaced by a
                // fresh code from the factory for the parent node xGoodNode.
                if(good.Code == 0)
                good.Code = CGoodMgr.SaleGoodFactory.GetNewCode( null, xGoodNode as Solvorio.Good.IGoodNode, dbs);
                // A UnitID of 0 means no change; HasTax below is always copied because a bool
                // cannot signal absence.
                good.UnitID = xGood.UnitID == 0 ? good.UnitID : xGood.UnitID;
                good.Comments = CalrenorOther.Empty(xGood.Comments) ? good.Comments : xGood.Comments;
                good.HasTax = xGood.HasTax;
                good.TechnicalCode = CalrenorOther.Empty(xGood.TechnicalCode) ? good.TechnicalCode : xGood.TechnicalCode;
                leaf.Validate();
                leaf.Save(dbs);
                dbs.Commit();

                return leaf;
            });
            tsk.Start();
            try
            {
                return await tsk;
            }
            catch (Exception ex)
            {
                dbs.Rollback();
                throw new Exception(ex.Message);
            }
            finally
            {
                dbs.Close();

            }
        }
        public async Task<IList<CGoodUnit>> GetUnits(int xID = 0)
        {
            Task<IList<CGoodUnit>> tsk = new Task<IList<CGoodUnit>>(() =>
            {
                // The doubled braces give a literal "{0}" placeholder, so xID 5 yields "{0}= 5";
                // xID 0 gives an empty condition and so every unit.
                var cnd = (xID != 0 ? $"{{0}}= {xID}" : "");
                return CPersistable.GetList<CGoodUnit>(cnd);
            });
            tsk.Start();
            return await tsk;
        }

        public async Task<IList<IGoodNode>> GetGoods(string nodeCnd = "", string cnd = "")
        {
            Task<IList<IGoodNode>> tsk = new Task<IList<IGoodNode>>(() =>
            {
                // Besides the active condition, nodes must have a BizRef ID, so only tree entries
                // bound to a sale good are returned.
                nodeCnd = Condition.Merge(nodeCnd, Condition.GetActiveCondition(), "{0}.BizRef.ID IS NOT NULL");
                return CGoodMgr.SaleGoodFactory.GetTreeList(nodeCnd, true);
            });
            tsk.Start();
            return await tsk;
        }
        /// <summary>
        /// Returns 0 when the good or the price list is null; otherwise the result depends on the
        /// good's discount type in that price list.
        /// </summary>
        public double GetDiscountAmount(IGood xGood, string DocDate, CSalePrice xSaleprice)
        {
            if (xGood == null || xSaleprice == null)
                return 0;
            double discountamount = 0;
            var goodDiscountType = xSaleprice.GetGoodDiscountType(xGood, "");
            var discount = xSaleprice.GetGoodDiscountAmoutn(xGood, "");
            double amount = xSaleprice.GetUnitPrice(xGood, "");

            // The before-tax percent type returns the stored discount as is, without rounding or
            // applying it to the price.
            if (goodDiscountType == EDiscountType.etPercentBeforeTax)
            {
                discountamount = discount;
            }
            else if (goodDiscountType == EDiscountType.etPercent)
                discountamount = Math.Round(amount * discount / 100, MidpointRounding.AwayFromZero);
            else if (goodDiscountType == EDiscountType.etPerQuantity)
                discountamount = Math.Round(discount * amount, MidpointRounding.AwayFromZero);
            else discountamount = Math.Round(discount, MidpointRounding.AwayFromZero);
            return discountamount;
        }
        public async Task<CSalePriceItem> SetSalePriceAmount(IGood xGood, CSalePrice xSaleprice, double xAmount, double xDiscountAmount)
        {
            Task<CSalePriceItem> tsk = new Task<CSalePriceItem>(() =>
            {
                // A call with both values 0 changes nothing and returns null, as does a null good
                // or price list.
                if (xGood == null || xSaleprice == null|| (xAmount== 0 && xDiscountAmount == 0) )
                    return null;
                var currentItem = xSaleprice.GetItem(xGood, "");
                if (currentItem == null)
                {
                    currentItem = xSaleprice.NewItem();
                    currentItem.Good = xGood;
                }
                // Every item saved here is switched to the before-tax percent type, whatever type
                // it had.
                currentItem.DiscountType = EDiscountType.etPercentBeforeTax;
                // A zero amount or discount leaves the stored value untouched, so neither can be
                // set back to 0 through this method.
                if(xAmount !=0)currentItem.UnitPrice = xAmount;
                if(xDiscountAmount != 0) currentItem.DiscountAmount = xDiscountAmount;
                currentItem.Save();
                return currentItem;
            });
            tsk.Start();
            return await tsk;
        }

        public async Task<IList<Common.ViewModel>> GetGoodNodes(string xNodeCnd = "")
        {
            var tsk = new Task<IList<Common.ViewModel>>(() =>
            {
                // Only root nodes are loaded; their subtrees are reached through Childs during
                // conversion.
                string GoodCondition = Condition.Merge(Condition.GetActiveCondition(),
                                                    "{0}.Parent IS NULL", xNodeCnd);
                // This read uses its own session, which is closed after conversion; the node list
                // is loaded through it.
                var dbs = new DBSession(false, true);
                IList<Solvorio.Good.IGoodNode> treeNodes = CGoodMgr.SaleGoodFactory.GetNodeList(dbs, GoodCondition, false);

                foreach (var node in treeNodes)
                {
                    node.Childs.GetEnumerator().Reset();// حتما اضافه شود چون الزام داره وگر نه مشکل داره
                }
                var res = convertToViewmodel(treeNodes);
                dbs.Close();
                // No matching root nodes gives null rather than an empty list.
                return res != null ? res.ToList() : null;
            });
            tsk.Start();
            return await tsk;
        }
        /// <summary>
        /// Builds one ViewModel per group node, skipping goods (leaves), and returns null for a
        /// null or empty list.
        /// </summary>
        private IList<Common.ViewModel> convertToViewmodel(IList<Solvorio.Good.IGoodNode> treeNodes)
        {
            if (treeNodes == null || treeNodes.Count == 0)
                return null;
            IList<Common.ViewModel> models = new List<Common.ViewModel>();
            foreach (Solvorio.Good.IGoodNode node in treeNodes)
            {
                if (node is Solvorio.Good.IGoodLeaf)
                    continue;
                IEnumerable<object> childs = (node.Childs as ICollection).Cast<object>();
                // A group whose children are all goods, or that has none, gets GoodCount equal to
                // its direct child count and no Childs key.
                if (childs.Where(w => !(w is Solvorio.Good.IGoodLeaf)).Count() == 0)
                {
                    models.Add(new Common.ViewModel()
                    {
                        {"ID",node.ID },
                        {"Name",node.Name },
                        {"GoodCount",childs.Count() }
                    });
                    continue;
                }
                // A group with subgroups gets the total number of goods in its whole subtree and
                // its converted subgroups under Childs; e.g. two goods plus a subgroup holding
                // three gives GoodCount 5.
                models.Add(new Common.ViewModel()
                {
                    {"ID",node.ID },
                    {"Name",node.Name },
                    {"GoodCount",goodsCounter(childs as ICollection)}
                    ,
                    {"Childs",convertToViewmodel(childs.Select(s=>(IGoodNode)s).ToList()) }
                });
            }
            return models.ToList();
        }
        /// <summary>
        /// Counts the goods directly under a node, then adds the counts found by recursing into
        /// each child group.
        /// </summary>
        private int goodsCounter(ICollection treeNodes)
        {
            int c = treeNodes.OfType<Solvorio.Good.IGoodLeaf>().Count();
            treeNodes = treeNodes.Cast<object>().Where(w => !(w is Solvorio.Good.IGoodLeaf)).ToList();
            foreach (var item in treeNodes)
            {
                if (item is Solvorio.Good.IGoodLeaf)
                    continue;
                var node = item as Solvorio.Good.IGoodNode;
                c += goodsCounter(node.Childs as ICollection);
            }
            return c;
        }

        /// <summary>
        /// A doc ID of 0 creates a new, unsaved sale document of the type argument; any other ID
        /// loads that document, passing GetX through.
        /// </summary>
        public async Task<CAbstractSaleDoc> GetInvoice<Type>(int xDocId = 0, bool GetX = false)
        {
            var tsk = new Task<CAbstractSaleDoc>(()=>{
                CAbstractSaleDoc doc;
                if (xDocId == 0)
                    doc = CAbstractSaleDoc.NewSaleDoc(typeof(Type));
                else
                    doc= CKernelMgr.Instance().LoadDoc(xDocId,GetX) as CAbstractSaleDoc; 

                return doc;
            });
            tsk.Start();
            return await tsk;
        }
        public async Task<CAbstractPurchaseDoc> GetPurchaseInvoice<Type>(int xDocId = 0, bool GetX = false)
        {
            var tsk = new Task<CAbstractPurchaseDoc>(() => {
                CAbstractPurchaseDoc doc;
                if (xDocId == 0)
                    doc = CAbstractPurchaseDoc.NewPurchaseDoc(typeof(Type));
                else
                    doc = CKernelMgr.Instance().LoadDoc(xDocId, GetX) as CAbstractPurchaseDoc;

                return doc;
            });
            tsk.Start();
            return await tsk;
        }

        public async Task<IList<Solvorio.Sale.SaleDocProxy>> GetInvoiceList(int userID, string cnd = null)
        {
            // A user who is not an admin only sees documents created by the given userID; an
            // admin's search uses cnd alone.
            if (!AccessMgr.Instance().CurrentUser.IsAdmin)
                cnd = Condition.Merge("{0}.GenericDoc.Creator=" + userID.ToString(), cnd);
            // Only distribution invoices are searched, newest date first and, within a date,
            // highest document number first.
            return await CSaleMgr.SaleDocTypeFactory.SearchSaleDocsAsync((typeof(CDistribInvoice)), cnd, null, true, null,
                "{0}.GenericDoc.DocDate Desc, {0}.GenericDoc.DocNo Desc", null, true, false, false, String.Empty);
        }

        public async Task<string> GetAttBase64(int xListID)
        {
            var tsk = new Task<string>(() =>
            {
                // Only the first attachment of the list is returned; for an empty list it is null
                // and reading Data throws, which faults the returned task.
                Solvorio.Common.Attachment attachment = AttachmentList.Load(xListID).FirstOrDefault();
                return Convert.ToBase64String(attachment.Data);
            });
            tsk.Start();
            return await tsk;
        }
        public async Task<IList<Common.ViewModel>> GetGoodSupplyList(string xGoodCnd)
        {
            var tsk = new Task<IList<Common.ViewModel>>(() =>
            {
                // Only the good condition comes from the caller; each supply row is reduced to its
                // good ID and remaining quantity.
                var res = CInventoryMgr.Instance().GetGoodSupplyList(xGoodCnd,
                                                           "", "", null, 0, 0, "",
                                                           false, false, false, false, false, "")
                                                          .Select(s=> new Common.ViewModel()
                                                          {
                                                              { "ID", s.GoodID },
                                                              { "Remain", s.Remain }
                                                          }).ToList();
                return res;
            });
            tsk.Start();
            return await tsk;
        }

        #endregion APIs

        
    }
}
