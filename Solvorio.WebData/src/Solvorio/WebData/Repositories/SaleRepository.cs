/*
 * Serves sale data to the web layer: it builds filter field containers for the sale order, sale
 * price and sale document lists, and it loads, creates, merges and deletes goods tree nodes. It
 * also loads and saves customers, loads, copies and deletes sale documents, and resolves lookup
 * keys. Most data work runs inside CalrenorOther.RunAsync, so callers get a Task even though the
 * manager and factory calls inside are synchronous. Visibility depends on AccessMgr's current
 * user: a non-admin gets a creator filter on the sale order list, and GetSaleOrder returns null
 * for documents that user did not create. GetGood is the shared entry point that MergeGood and
 * DeleteGood use to resolve nodes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using NHibernate.Criterion;
using NHibernate.SqlCommand;
using Solvorio.Common;
using Solvorio.Inventory;
using Solvorio.Kernel;
using Solvorio.Sale;
using Solvorio.Human;
using Solvorio.Person;
using Solvorio.Purchase;
using Solvorio.Good;
using Solvorio.Tree;
using Solvorio.Resource;
using System.Text.Json;
using Solvorio.AccessControl;
using Solvorio.SibGood;
using Newtonsoft.Json.Linq;
using Solvorio.TaxGov;
using Solvorio.Market;
using Solvorio.Treasury;
using Newtonsoft.Json;

namespace Solvorio.WebData.Repositories
{
    public partial class SaleRepository : ISaleRepository
    {
        /// <summary>
        /// The person, good and kernel repositories are asked in turn by GetRelatedKeyToFactory.
        /// </summary>
        private readonly IPersonRepository _personRepository;
        private readonly IGoodRepository _goodRepository;
        private readonly IKernelRepository _kernelRepository;
        private readonly ITreasuryRepository _treasuryRepository;
        public SaleRepository(IPersonRepository personRepository, IGoodRepository goodRepository, IKernelRepository kernelRepository, ITreasuryRepository treasuryRepository)
        {
            _personRepository = personRepository;
            _goodRepository = goodRepository;
            _kernelRepository = kernelRepository;
            _treasuryRepository = treasuryRepository;
           
        }

        /// <summary>
        /// Builds the side-view filter fields for the given sale document type, joined to each
        /// document's referenced document. It then builds the controls and restores any incoming
        /// filter values before the access filter is added, so the caller's values cannot overwrite
        /// it.
        /// </summary>
        public IFormFieldContainer GetSaleOrdersList(Type SaleDocType, ViewModel xFiltersValue = null)
        {
            FormFieldCollection formFields = new FormFieldCollection();
            IFormFieldContainer xFormFields = formFields.AddSaleDocSideView(SaleDocType, "left join {0}.GenericDoc.RefDoc refDoc", null, true).Reset();
            xFormFields.BuildControls();
            if (xFiltersValue != null)
                xFormFields.SetValues(xFiltersValue);
            // Because the test is "!= true", a missing AccessMgr or user counts as non-admin; the
            // creator filter is then added with value 0.
            if (AccessMgr.Instance()?.CurrentUser?.IsAdmin != true)
                xFormFields.Add(new() { Name = "User", Condition = new ConditionParam("{0}.GenericDoc.Creator", ETreePart.Self), Value = AccessMgr.Instance()?.CurrentUser?.ID ?? 0 });
            return xFormFields;
        }

        /// <summary>
        /// Each enabled option merges one more condition into an initially empty string. A code of
        /// 0 means no code filter, xShowIdle false keeps only active goods, and xHasPriceUrl limits
        /// results to goods whose price can be updated from the web for xSalePriceID.
        /// </summary>
        public async Task<IList<IGoodNode>> GetGoods(bool xShowIdle = false, double xCode = 0, bool xHasPriceUrl = false, int xSalePriceID = 0, bool xGetGoodByWorkType = false)
        {
            var cnd = "";
            if (xCode != 0)
                cnd = Condition.Merge(cnd, Condition.MakeNumeric("{0}.Code", xCode), true);
            if (!xShowIdle)
                cnd = Condition.Merge(cnd, Condition.GetActiveCondition(), true);
            if (xHasPriceUrl)
                cnd = Condition.Merge(cnd, CSalePrice.GoodConditionCanUpdatePriceFromWeb("{0}.BizRef", xSalePriceID, false), true);
            return (await CSaleMgr.GoodFactory.GetTreeListAsync(cnd, false)).Cast<IGoodNode>().ToList();
        }
        public async Task<IList<IGoodNode>> GetGoodNodes(string cnd = "")
        {
            // Idle nodes are always excluded, whatever condition the caller passes.
            cnd = Condition.Merge(cnd, "{0}.IsIdle=0");
            return (await CSaleMgr.GoodFactory.GetNodeListAsync(cnd)).Cast<IGoodNode>().ToList();
        }

        /// <summary>
        /// Resolution order: a nonzero xBizRefID wins and returns the node of the first tree entry
        /// the current user can see for that business record. Otherwise xId 0 creates a fresh leaf
        /// or node under the optional parent, and any other xId loads that node. For example,
        /// GetGood(0, true, 5) returns a new leaf under node 5 that has a new business record.
        /// </summary>
        public Task<IGoodNode> GetGood(int xId = 0, bool xIsLeaf = false, int xParentID = 0, int xBizRefID = 0)
        {
            return CalrenorOther.RunAsync(() =>
            {
                // A parent is loaded only for a positive ID; otherwise the new node is created
                // without a parent.
                var xParentNode = xParentID > 0 ? CSaleMgr.GoodFactory.GetXNode(xParentID) : null;
                IGoodNode node;
                if (xId != 0)
                    node = null;
                else
                    node = xIsLeaf ? CSaleMgr.GoodFactory.NewLeaf(xParentNode) : CSaleMgr.GoodFactory.NewNode(xParentNode);
                if (xBizRefID != 0)
                {
                    var goodTreeStruct = CSaleMgr.GoodFactory.GetTreeListForUser(AccessMgr.Instance().CurrentUser, Condition.MakeNumeric("{0}.BizRef.ID", xBizRefID));
                    // When no tree entry matches, GetXNode receives 0.
                    node = (IGoodNode)CSaleMgr.GoodFactory.GetXNode(goodTreeStruct.FirstOrDefault()?.ID ?? 0);
                }
                else if (xId == 0)
                {
                    if (xIsLeaf)
                    {
                        // The new leaf's BizRef is created when absent; when it already points to
                        // a persisted record, that record is reloaded by its ID.
                        if (((ITreeNode)node).BizRef == null)
                            ((ITreeNode)node).BizRef = CSaleMgr.GoodFactory.NewBiz(xParentNode);
                        else if (!((ITreeNode)node).BizRef.IsNew)
                            ((ITreeNode)node).BizRef = CSaleMgr.GoodFactory.GetXGood(((ITreeNode)node).BizRef.ID);
                    }
                }
                else
                    node = (IGoodNode)CSaleMgr.GoodFactory.GetXNode(xId);
                return node;
            });
        }

        /// <summary>
        /// Both IDs are resolved through GetGood, and the checks run in this order: missing source,
        /// missing destination, then identical IDs. The factory then merges the source into the
        /// destination, and the destination node is returned.
        /// </summary>
        public async Task<IGoodNode> MergeGood(int xSourceGoodID, int xDestinationGoodID)
        {
            IGoodNode sourceNode = await GetGood(xSourceGoodID, true);
            IGoodNode destinationNode = await GetGood(xDestinationGoodID, true);
            if (sourceNode == null)
                throw new Exception(" کالاي مبدا نامشخص است");
            if (destinationNode == null)
                throw new Exception(" کالاي مقصد نامشخص است");
            if (xSourceGoodID == xDestinationGoodID)
                throw new Exception("کالاي مبدا و مقصد يکسان است");
            try
            {
                CSaleMgr.GoodFactory.Merge(sourceNode, destinationNode);
                return destinationNode;
            }
            catch (Exception e)
            {
                // A new exception is thrown carrying only the original message.
                throw new Exception(e.Message);
            }

        }

        /// <summary>
        /// Returns false when the good is not found and throws when the goods factory disallows
        /// deletion. Whether the leaf path or the plain Delete path runs depends on the loaded
        /// good's own IsLeaf.
        /// </summary>
        public async Task<bool> DeleteGood(int xID, bool xIsLeaf)
        {
            var good = await GetGood(xID);
            if (good == null)
                return false;
            var relatedFactory = CSaleMgr.GoodFactory;
            if (!relatedFactory.AllowDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            await CalrenorOther.RunAsync(() =>
            {
                if (good?.IsLeaf == true)
                    CTree<ITreeNode, ITreeLeaf, ITreeBiz>.DeleteLeafWithBizRef(relatedFactory, good, false);
                else
                    good?.Delete();
            });
            return true;

        }

        public Task<CPerson> GetCustomer(int xId = 0)
        {
            // An ID of 0 yields a new customer-type person; any other ID is loaded by an ID
            // condition.
            return CalrenorOther.RunAsync(() => xId == 0 ? CPerson.New(EPersonType.Customer) : CPersistable.Get<CPerson>("{0}.ID=" + xId));
        }

        /// <summary>
        /// Limits customers to the direct tree part under the current user's root IDs and merges in
        /// the active condition, so inactive customers are left out.
        /// </summary>
        public Task<IList<IPersonNode>> GetCustomers(string cnd = "")
        {
            return CalrenorOther.RunAsync(() =>
            {
                var activeCnd = Condition.GetActiveCondition();
                var xCnd = CPersonMgr.GetFactory<Solvorio.Person.ICustomer>()
                    .GetTreeCondition(ETreePart.Direct, "{0}",
                        Condition.MakeIn("{0}", CPersonMgr.GetFactory<ICustomer>().GetUserRootIDs(AccessMgr.Instance().CurrentUser)));
                return CPersonMgr.GetFactory<Solvorio.Person.ICustomer>().GetTreeListForUser(AccessMgr.Instance().CurrentUser, Condition.Merge(xCnd, activeCnd));
            });
        }
        /// <summary>
        /// Everything uses one session. The tree node is found by its BizRef ID, or a new leaf is
        /// made under xCustomerNode. Fields are then copied onto the business record, which is
        /// validated and saved, and the session is committed. On any error the session is rolled
        /// back and the message is rethrown; it is always closed.
        /// </summary>
        public Task<IPerson> SaveCustomer(IPerson xCustomer, object xCustomerNode)
        {
            return CalrenorOther.RunAsync(() =>
            {
                var session = new DBSession(false, true);

                try
                {
                    var personNode = xCustomer.ID != 0
                        ? CPersistable.GetX(CPersonMgr.GetFactory<Solvorio.Person.ICustomer>().NodeType, "{0}.BizRef.ID=" + xCustomer.ID) as IPersonNode
                        : CPersonMgr.GetFactory<Solvorio.Person.ICustomer>().NewLeaf(xCustomerNode, session);
                    // If no node matches an existing ID, the customer is saved as a new leaf
                    // instead of failing.
                    personNode ??= CPersonMgr.GetFactory<Solvorio.Person.ICustomer>().NewLeaf(xCustomerNode, session);
                    var customer = personNode.BizRef as Solvorio.Person.ICustomer;
                    customer.SSN = xCustomer.SSN;
                    customer.FName = xCustomer.FName;
                    customer.LName = xCustomer.LName;
                    customer.Mobile = xCustomer.Mobile;
                    customer.Tel = xCustomer.Tel;
                    customer.Address = xCustomer.Address;
                    // IsReal is set to true whatever the incoming value.
                    customer.IsReal = true;
                    customer.Email = xCustomer.Email;
                    customer.PostalCode = xCustomer.PostalCode;
                    customer.City = xCustomer.City;
                    customer.State = xCustomer.State;
                    customer.Fax = xCustomer.Fax;
                    customer.EconomicalCode = xCustomer.EconomicalCode;
                    customer.Validate(session);
                    personNode.Save(session);
                    
                    session.Commit();
                    return (IPerson)customer;
                }
                catch (Exception e)
                {
                    session.Rollback();
                    throw new Exception(e.Message);
                }
                finally
                {
                    session.Close();
                }
            });
        }

        
        
        /// <summary>
        /// ID 0 creates a new document of the given type; any other ID is loaded through the kernel
        /// manager, honouring GetX. A loaded document that is not a CSaleOrder makes the cast
        /// throw.
        /// </summary>
        public Task<CSaleOrder> GetSaleOrder(Type xSaleDocType, int xDocId = 0, bool GetX = false)
        {
            return CalrenorOther.RunAsync(() =>
            {
                var saleOrder = xDocId == 0 ? (CSaleOrder)CAbstractSaleDoc.NewSaleDoc(xSaleDocType) : (CSaleOrder)CKernelMgr.Instance().LoadDoc(xDocId, GetX);
                // A non-admin who did not create the document gets null rather than an error;
                // DeleteSaleOrder treats that the same as not found.
                if (xDocId != 0 && !AccessMgr.Instance().CurrentUser.IsAdmin && AccessMgr.Instance().CurrentUser.ID != saleOrder.GenericDoc.Creator.ID)
                    return null;
                return saleOrder;
            });
        }

        /// <summary>
        /// Each source document is copied on its own, so one failed copy does not stop the rest.
        /// Loading happens before the try, though, so a failing load ends the whole call. Each copy
        /// skips the current-year check and gets the new date and comments. It can switch price
        /// lists and has prices reapplied unless old prices are kept.
        /// </summary>
        public Task<ViewModel> CopySaleDoc(IList<int> xSaleDocIds, Type xSaleDocType, string xDocDate, bool xIsNewSalePrice = false, bool xIsOldPrice = false, string xComments = "", int xSalePriceID = 0)
        {
            return CalrenorOther.RunAsync(() =>
            {
                List<CAbstractSaleDoc> newSaleDocs = new();
                Dictionary<CAbstractSaleDoc, string> errorDocs = new();
                foreach (int i in xSaleDocIds)
                {
                    var saleDoc = (CAbstractSaleDoc)CPersistable.GetX(xSaleDocType, i);
                    try
                    {
                        var newSaleDoc = CSaleMgr.CopyGoodDoc(saleDoc, saleDoc.GetType());

                        newSaleDoc.IgnoreCurrentYearValidation = true;
                        newSaleDoc.DocDate = xDocDate;
                        if (xIsNewSalePrice)
                            newSaleDoc.SalePriceID = xSalePriceID;
                        // Prices are reapplied only when the copy has a sale price and old prices
                        // were not requested.
                        if (!xIsOldPrice && newSaleDoc.SalePrice is not null)
                            newSaleDoc.ApplySalePrice(null);
                        newSaleDoc.Comments = xComments;
                        newSaleDoc.Save();
                        newSaleDocs.Add(newSaleDoc);
                    }
                    catch (Exception e)
                    {
                        errorDocs.Add(saleDoc, e.Message);
                    }
                }
                // Each message is empty when its list is empty. The success message uses the first
                // and last document numbers as a range: three copies numbered 101, 102 and 103
                // give count 3 with range 101 to 103. The error message lists each failed
                // document's description and error on its own line.
                var vm = new ViewModel()
                    .Add("NewSaleDocsMsg", newSaleDocs.Count == 0 ? "" : 
                        "تعداد {0} {1} از شماره {2} تا شماره {3} ثبت شد".Translate(newSaleDocs.Count, newSaleDocs.First().DocTypeTitle,
                       newSaleDocs.First().DocNo, newSaleDocs.Last().DocNo))
                    .Add("ErrorSaleDocsMsg", errorDocs.Count == 0 ? "" : 
                        "تعداد {0} {1} ثبت نشد {2} {3}".Translate(errorDocs.Count, errorDocs.First().Key.DocTypeTitle, Environment.NewLine, string.Join(Environment.NewLine, errorDocs.Select(i => i.Key.DocDescription + ": " + i.Value))));
                return vm;
            });
        }

        /// <summary>
        /// Copies qty from the source item to the destination, falling back to the sale manager's
        /// extra action. The returned view model describes the source item, not the destination.
        /// </summary>
        public Task<ViewModel> CopySaleDocItem(CSaleDocItem srci, CSaleDocItem dsti, double qty, bool asRefDoc = false, bool copyUnitAmount = true, Action<IGoodDocRefItem, IGoodDocRefItem, bool> extraAction = null)
        {
            return CalrenorOther.RunAsync(() =>
            {
                CGoodMgr.CopyItem(srci, dsti, qty, asRefDoc, copyUnitAmount, extraAction ?? CSaleMgr.CopyItemExraAction);
                return ConvertSaleDocItemToViewModel(srci);
            });
        }

        /// <summary>
        /// Returns null when GetSaleOrder hides or finds nothing. It throws unless the document is
        /// a draft the user may delete, and then deletes it through the kernel by ID.
        /// </summary>
        public async Task<bool?> DeleteSaleOrder(Type xSaleDocType, int xDocId = 0)
        {
            var saleDoc = await GetSaleOrder(xSaleDocType, xDocId);
            if (saleDoc == null)
                return null;
            if (saleDoc.DocStatus != EDocStatus.Draft)
                throw new Exception("سفارش فروش فقط در وضعيت پيش نويس قابل حذف است");
            if (!saleDoc.CanDelete)
                throw new Exception("كاربر مربوطه دسترسي حذف ندارد");
            await CKernelMgr.Instance().DeleteDocsAsync(new() { xDocId });
            return true;
        }

        /// <summary>
        /// Same build, reset and restore sequence as the sale document lists, with no user-based
        /// filter.
        /// </summary>
        public IFormFieldContainer GetSalePriceList(ViewModel xFiltersValue = null)
        {
            FormFieldCollection formFields = new FormFieldCollection();
            IFormFieldContainer xFormFields = formFields.AddSalePriceSideView().Reset();
            xFormFields.BuildControls();
            if (xFiltersValue != null)
                xFormFields.SetValues(xFiltersValue);

            return xFormFields;
        }

        /// <summary>
        /// Differs from GetSaleOrdersList in the shorter AddSaleDocSideView call and the absence of
        /// the non-admin creator filter.
        /// </summary>
        public IFormFieldContainer GetSaleDocsList(Type SaleDocType, ViewModel xFiltersValue = null)
        {
            FormFieldCollection formFields = new FormFieldCollection();
            IFormFieldContainer xFormFields = formFields.AddSaleDocSideView(SaleDocType, "left join {0}.GenericDoc.RefDoc refDoc").Reset();
            xFormFields.BuildControls();
            if (xFiltersValue != null)
                xFormFields.SetValues(xFiltersValue);


            return xFormFields;
        }

        /// <summary>
        /// Asks the good, kernel and person repositories in that order and returns the first
        /// non-empty key. It returns an empty string when the lookup has no factory or none of them
        /// match.
        /// </summary>
        public string GetRelatedKeyToFactory(LookupInfo xLookupInfo)
        {
            if (xLookupInfo?.Factory == null)
                return "";
            var res = "";
            res = _goodRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!res.Empty())
                return res;
            res = _kernelRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!res.Empty())
                return res;
            res = _personRepository.GetRelatedKeyToFactory(xLookupInfo);
            if (!res.Empty())
                return res;
            return res;
        }
    }
}
