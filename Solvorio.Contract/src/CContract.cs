/*
 * Defines the sales contract document on top of CContractBase, together with static HQL queries
 * that list contracts. The list queries return either lightweight ContractProxy rows or full
 * entities. They always exclude initial contracts, and the proxy queries also merge the current
 * user's access condition. Instance members manage bill-of-materials lines, complements and sale
 * bonds, each linked to the contract through a RefDoc that equals its ID. Lifecycle hooks derive
 * the document status on update, delete complements before the contract is deleted, and validate
 * SubSb and the three percentages. GetContractBOMStatusItems merges BOM lines, the primary BOM
 * revision and confirmed inventory issues and returns into one report row per good.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Person;
using Solvorio.Tree;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Linq;
using NHibernate.Classic;
using NHibernate.Criterion;
using Solvorio.Good;
using System.Threading.Tasks;
using Solvorio.Sale;
using Solvorio.Inventory;

namespace Solvorio.Contract
{
    public class CContract : CContractBase, Kernel.ITTMSContract, ISaleBondRef, IGoodDocRef
    {
        #region Static Funcs
        /// <summary>
        /// Every filter part keeps "{0}" as the alias placeholder, which the overload below
        /// replaces with "c". A caller's customer condition such as "{0}.ID=5" becomes
        /// "{0}.Customer.ID=5", and SubSb conditions are rebased the same way. The status filter
        /// tests bits, so xContractStatus 3 keeps contracts whose status has bit 1 or bit 2 set; 0
        /// or less adds no status filter.
        /// </summary>
        public static Task<IList<ContractProxy>> GetContractProxiesAsync(string DocCondition, string xFromDocDate, string xToDocDate, string xCustomerCnd, int xContractStatus, string xSubSbCnd = null)
        {
            // IsNull maps a missing flag to 0, so only contracts with IsInitial set are excluded.
            var cnd = "IsNull({0}.IsInitial, 0)=0";
            if (!CalrenorOther.Empty(DocCondition))
                cnd = Condition.Merge(cnd, string.Format(DocCondition, "{0}"));
            // The date range is added when either bound is non-empty, so an open-ended range with
            // only one bound still filters.
            if (((xFromDocDate != "") || (xToDocDate != "")))
                cnd = Condition.Merge(cnd, Condition.Make("{0}.GenericDoc.DocDate", xFromDocDate, xToDocDate));
            if (!CalrenorOther.Empty(xCustomerCnd))
                cnd = Condition.Merge(cnd, string.Format(xCustomerCnd, "{0}.Customer"));
            if (!CalrenorOther.Empty(xSubSbCnd))
                cnd = Condition.Merge(cnd, string.Format(xSubSbCnd, "{0}.SubSb"));
            if (xContractStatus > 0)
                cnd = Condition.Merge(cnd, "{0}.ContractStatus & " + xContractStatus + " != 0");
            return GetContractProxiesAsync(cnd);
        }

        /// <summary>
        /// The alias placeholder in cnd is formatted to "c" before the user's access condition,
        /// already built for "c", is merged in. The Where keyword is added only when the merged
        /// condition is non-empty. Rows come back newest first.
        /// </summary>
        public static async Task<IList<ContractProxy>> GetContractProxiesAsync(string cnd = null)
        {
            if (!CalrenorOther.Empty(cnd))
                cnd = string.Format(cnd, "c");
            // A throwaway CContract is created only to reach the instance override of
            // GetUserCondition, which restricts by customer and SubSb access.
            cnd = Condition.Merge(cnd, new CContract().GetUserCondition("c"));
            if (!CalrenorOther.Empty(cnd))
                cnd = " Where " + cnd;

            // The session is closed right after the query, before mapping; this works because the
            // projection returns only scalar values.
            DBSession dbs = new DBSession(false, true);

            // The position of each column is the array index read in the mapping loop below, so
            // inserting a column shifts every later index. The subquery counts complements whose
            // RefDoc is the contract.
            List<String> columns = new List<string>(
            new String[] {
                "{0}.ID"
                , "{0}.GenericDoc.DocNo As DocNo"
                , "{0}.GenericDoc.DocDate As DocDate"
                , "{0}.ContractCode As String"
                , "{0}.Customer.Name as CustomerName"
                , "{0}.GenericDoc.Comments As Comments"
                , "{0}.ContractStatus As ContractStatus"
                , "{0}.PersistPayableAmount"
                , "{0}.AttachmentCount"
                , "(Select Count(cc.ID) From CContractComplement cc Where cc.GenericDoc.RefDoc.ID={0}.ID) as ContractComplementCount"
                , "subsb.Code As String"
            }
            );

            // The left join keeps contracts that have no SubSb; their code comes back null and
            // Convert.ToString turns it into an empty string.
            var es = await dbs.Session.CreateQuery("Select " + string.Format(string.Join(",", columns.ToArray()), "c") + " From CContract c left join c.SubSb subsb " + cnd + " Order By c.GenericDoc.DocDate Desc, c.GenericDoc.DocNo Desc").ListAsync();
            dbs.Close();

            var lst = new List<ContractProxy>();
            foreach (Array v in es)
            {
                // Index 0 holds the ID, which is set through the PersistableProxy base type after
                // the initializer.
                var s = new ContractProxy
                {
                    DocNo = Convert.ToInt32(v.GetValue(1)),
                    DocDate = Convert.ToString(v.GetValue(2)),
                    ContractCode = Convert.ToString(v.GetValue(3)),
                    CustomerName = Convert.ToString(v.GetValue(4)),
                    Comments = Convert.ToString(v.GetValue(5)),
                    ContractStatus = Convert.ToInt32(v.GetValue(6)),
                    PayableAmount = Convert.ToDouble(v.GetValue(7)),
                    AttachmentCount = Convert.ToInt32(v.GetValue(8)),
                    DerivedDocCount = Convert.ToInt32(v.GetValue(9)),
                    SubSbCode = Convert.ToString(v.GetValue(10)),
                };
                ((PersistableProxy)s).ID = Convert.ToInt32(v.GetValue(0));
                lst.Add(s);
            }

            return lst;
        }




        /// <summary>
        /// Blocks on the async filter overload through RunSync and returns its list.
        /// </summary>
        public static IList<ContractProxy> GetContractProxies(string DocCondition, string xFromDocDate, string xToDocDate, string xCustomerCnd, int xContractStatus, string xSubSbCnd = null)
        {
            return CalrenorOther.RunSync(() => {
                return GetContractProxiesAsync(DocCondition, xFromDocDate, xToDocDate, xCustomerCnd, xContractStatus, xSubSbCnd);
            });
        }

        /// <summary>
        /// Synchronous wrapper around the condition-string overload.
        /// </summary>
        public static IList<ContractProxy> GetContractProxies(string cnd = null)
        {
            return CalrenorOther.RunSync(() => {
                return GetContractProxiesAsync(cnd);
            });
        }

        /// <summary>
		/// این فانکشن نقش میانبر را بازی می کند
		/// </summary>
		/// <param name="customer">مشتری اگر نال باشد جزء شرط نمی آید</param>
        public static IList<CContract> GetList(string startDate, string endDate, IPerson customer = null)
        {
            // Returns full entities sorted oldest first; the customer filter is added only when a
            // customer is given, and the date range is always merged in.
            var cnd = "IsNull(c.IsInitial, 0)=0";
            if (customer != null)
                cnd = Condition.Merge(cnd, "c.Customer.ID = " + customer.ID);
            cnd = Condition.Merge(cnd, Condition.Make("c.GenericDoc.DocDate", startDate, endDate));
            if (!CalrenorOther.Empty(cnd))
                cnd = " Where " + cnd;

            DBSession dbsession = new DBSession(false, true);
            IList<CContract> ret = dbsession.GetList<CContract>("Select c From CContract c " + cnd + "Order By c.GenericDoc.DocDate, c.GenericDoc.DocNo");
            dbsession.Close();
            return ret;
        }

        /// <summary>
        /// The InitNew(bool) overload opens a session and calls the virtual InitNew, so the Draft
        /// status set by this class's override also applies here.
        /// </summary>
        public static CContract New(bool setUserDefaults = false)
        {
            CContract ss = new CContract();
            ss.InitNew(setUserDefaults);
            return ss;
        }
        #endregion

        public override string DocTypeTitle { get => CContractMgr.Instance().ContractTitle; }
        /// <summary>
        /// Only the "فهرست " prefix is translated; the contract title is appended as CContractMgr
        /// returns it.
        /// </summary>
        public virtual string PluralDocTypeTitle { get => "فهرست ".Translate() + CContractMgr.Instance().ContractTitle; }
        public override string LatinDocTypeTitle { get => "Contract"; }

        /// <summary>
        /// Adds a filter on this contract's IsInitial value (1 or 0) to the base range, so only
        /// contracts of the same kind fall within the number range.
        /// </summary>
        public override string GetDocNoRangeCondition(string xDocDate)
        {
            return Condition.Merge(
                base.GetDocNoRangeCondition(xDocDate),
                Condition.MakeNumeric("IsNull({0}.IsInitial, 0)", this.IsInitial == true ? 1 : 0, false)
            );
        }

        /// <summary>
        /// NewBOMItem adds to this set and numbers rows from its current contents; the set is also
        /// what IGoodDocRef.Items exposes.
        /// </summary>
        ISet<CContractBOMItem> bomItems; public ISet<CContractBOMItem> BOMItems { get { return bomItems; } set { bomItems = value; } }
        public bool IsInitial { get; set; }
        [Loggable(false)]
        public CContract InitialCopy { get; set; }
        public string ContractCode { get; set; }
        public EContractStatus ContractStatus { get; set; }
        public string ContractStatusTitle { get => CalrenorOther.GetEnumDescription(typeof(EContractStatus), ContractStatus); }
        public string Taxid { get; set; }

        /// <summary>
        /// A contract that has not been saved answers false without a query; otherwise it checks
        /// for any CContractBillBase whose RefDoc is this ID.
        /// </summary>
        public bool HasBill
        {
            get
            {
                if (IsNew)
                    return false;
                return Exist<CContractBillBase>("{0}.GenericDoc.RefDoc=" + ID);
            }
        }

        public bool HasComplement
        {
            get
            {
                if (IsNew)
                    return false;
                return Exist<CContractComplement>("{0}.GenericDoc.RefDoc=" + ID);
            }
        }

        /// <summary>
        /// The customer rule is applied to alias.Customer and the sale-agent rule to alias.SubSb,
        /// and both are merged with the base document condition.
        /// </summary>
        public override string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            var personCnd = CPersonMgr.GetFactory<ICustomer>().GetUserCondition(alias + ".Customer", usr);
            personCnd = Condition.Merge(personCnd, CPersonMgr.GetFactory<ISaleAgent>().GetUserCondition(alias + ".SubSb", usr, false));
            return Condition.Merge(base.GetUserCondition(alias, usr), personCnd);
        }

        /// <summary>
        /// The status is set after the base initialization, so every new contract starts as Draft.
        /// </summary>
        public override void InitNew(ISession s, bool setUserDefaults = false, EDocKind? docKind = null, ECurrency? currentCurrency = null)
        {
            base.InitNew(s, setUserDefaults, docKind, currentCurrency);
            ContractStatus = EContractStatus.Draft;
        }
        
        public override CAbstractContractItem NewItem()
        {
            CContractItem ret = new CContractItem();
            InitNewItem(ret);
            return ret;
        }

        IGoodDocRefItem IGoodDocRef.NewItem()
        {
            return NewItem();
        }

        /// <summary>
        /// The double cast throws InvalidCastException for any item that is not a CContractItem.
        /// </summary>
        void IGoodDocRef.AddItem(IGoodDocRefItem item)
        {
            Items.Add((CAbstractContractItem)(CContractItem)item);
        }

        /// <summary>
        /// RowNo is one more than the current maximum: rows 1, 2 and 5 give 6, and an empty set
        /// gives 1, so gaps are never refilled.
        /// </summary>
        public CContractBOMItem NewBOMItem()
        {
            CContractBOMItem ret = new CContractBOMItem
            {
                Contract = this,
                RowNo = (BOMItems.Any() ? BOMItems.Max(x => x.RowNo) : 0) + 1
            };
            BOMItems.Add(ret);
            return ret;
        }

        /// <summary>
        /// The base copy runs first, and the status is copied only when the target is a CContract.
        /// </summary>
        public override void CopyTo(CAbstractContract dst, bool xWithItems)
        {
            base.CopyTo(dst, xWithItems);
            var ret = dst as CContract;
            if(ret != null)
            {
                ret.ContractStatus = ContractStatus;
            }
        }

        /// <summary>
        /// Complements can be created only for a contract in the InProgress state; any other state
        /// throws.
        /// </summary>
        public virtual CContractComplement NewComplement()
        {
            if (ContractStatus != EContractStatus.InProgress)
                throw new Exception("وضعيت قرارداد 'درحال انجام' نيست");

            return CContractComplement.New(this);
        }

        /// <summary>
        /// Unsaved contracts return an empty list without querying; otherwise complements are
        /// matched by RefDoc.
        /// </summary>
        public IList<CContractComplement> GetComplements(ISession s)
        {
            if (IsNew)
                return new List<CContractComplement>();

            return GetList<CContractComplement>(s, "{0}.GenericDoc.RefDoc=" + ID);
        }

        public IList<CContractComplement> GetComplements(DBSession dbs)
        {
            return GetComplements(dbs.Session);
        }

        public IList<CContractComplement> GetComplements()
        {
            // RunWithDBISession supplies the session for the session overload.
            return CalrenorOther.RunWithDBISession(s =>
            {
                return GetComplements(s);
            });
        }

        public virtual CSaleBond NewBond()
        {
            return CSaleBond.New(this);
        }

        /// <summary>
        /// Bonds are matched by RefDoc and listed with the highest ID first.
        /// </summary>
        public IList<CSaleBond> GetBonds()
        {
            if (IsNew)
                return new List<CSaleBond>();

            return GetList<CSaleBond>("{0}.RefDoc=" + ID + " Order By {0}.ID Desc");
        }

        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            BOMItems?.GetEnumerator()?.Reset();
        }

        /// <summary>
        /// Complements are deleted through an HQL query before the base delete runs, because they
        /// reference this contract through RefDoc.
        /// </summary>
        public override LifecycleVeto OnDelete(ISession s)
        {
            s.Delete("Select cc From CContractComplement cc Where cc.GenericDoc.RefDoc.ID=" + ID);

            return base.OnDelete(s);
        }

        /// <summary>
        /// The document status is derived on every update: Draft maps to Draft, and every other
        /// contract status maps to Confirmed.
        /// </summary>
        public override LifecycleVeto OnUpdate(ISession s)
        {
            GenericDoc.DocStatus = (ContractStatus == EContractStatus.Draft) ? EDocStatus.Draft : EDocStatus.Confirmed;
            return base.OnUpdate(s);
        }

        /// <summary>
        /// Each failed check adds a validation message after the base checks: SubSb must be set,
        /// and the prepayment, performance and contract-tax percentages must pass
        /// CalrenorOther.Between with 0 and 100.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            if (SubSb == null)
                AddValidationException("تفصيلي نامشخص است".Translate());

            if (!CalrenorOther.Between(PreRcvPercent, 0, 100))
                AddValidationException("محدوده درصد پيش دريافت صحيح نيست".Translate());

            if (!CalrenorOther.Between(PerformancePercent, 0, 100))
                AddValidationException("محدوده درصد حسن انجام کار صحيح نيست".Translate());

            if (!CalrenorOther.Between(ContractTaxPercent, 0, 100))
                AddValidationException("محدوده درصد ماليات تکليفي صحيح نيست".Translate());
        }

        #region ITTMSContract
        /// <summary>
        /// Goods-document consumers see the BOM lines, not the contract Items that NewItem and
        /// AddItem work on.
        /// </summary>
        System.Collections.IEnumerable IGoodDocRef.Items { get => BOMItems; }
        public String Title { get => Comments; set => Comments = value; }
        /// <summary>
        /// ContractNo returns "" for a null code; its setter, like the ContractAmount and
        /// PersonSide setters, ignores the value.
        /// </summary>
        public String ContractNo { get => ContractCode ?? ""; set { } }
        public String ContractDate { get => DocDate; set => DocDate = value; }
        public Double ContractAmount { get => Amount; set { } }
        public IPerson PersonSide { get => Customer; set { } }

        #endregion


        public List<CRptContractBOMStatusItem> GetContractBOMStatusItems() => CalrenorOther.RunWithDBISession<List<CRptContractBOMStatusItem>>(s => GetContractBOMStatusItems(s));

        /// <summary>
        /// Runs four queries. The first loads this contract's BOM lines ordered by trimmed good
        /// code. The second loads the primary revision (RevisionNo 0) of BOM documents referencing
        /// the contract with DocStatus above 1. The last two sum returned quantities (direct or one
        /// RefDoc level deeper) and issued quantities (direct only) per good from inventory
        /// documents past DocConfirmed.
        /// </summary>
        public List<CRptContractBOMStatusItem> GetContractBOMStatusItems(ISession s)
        {
            string HQL, primaryvar;

            HQL = "select i from CContractBOMItem i where i.Contract.ID = " + ID;
            HQL = HQL + " order by ltrim(i.Good.Code), i.Good.ID";
            IList itemDescrptions = DBSession.GetList(s, HQL);

            HQL = "select i from CContractBOMItem i where i.ContractBOM.GenericDoc.RefDoc.ID = " + ID + " and i.ContractBOM.GenericDoc.DocStatus>" + Convert.ToString(1);
            HQL = HQL + " and i.ContractBOM.RevisionNo = 0";
            IList PrimaryList = DBSession.GetList(s, HQL);

            HQL = "Select i.Good.ID, sum(i.Qty) From CInvDocItem i";
            HQL = HQL + " Where i.InvDoc.InvDocType=" + Convert.ToString((int)EInvDocType.OutgoingReturn);
            HQL = HQL + " And i.InvDoc.QtyStatus>" + Convert.ToString((int)EQtyStatus.DocConfirmed);
            HQL = HQL + " And (i.InvDoc.GenericDoc.RefDoc.ID = " + ID + " Or i.InvDoc.GenericDoc.RefDoc.RefDoc.ID = " + ID + ")";
            HQL = HQL + " group by i.Good.ID";
            IList InAmountList = DBSession.GetList(s, HQL);

            HQL = "Select i.Good.ID, sum(i.Qty) From CInvDocItem i";
            HQL = HQL + " Where i.InvDoc.InvDocType=" + Convert.ToString((int)EInvDocType.Outgoing);
            HQL = HQL + " And i.InvDoc.QtyStatus>" + Convert.ToString((int)EQtyStatus.DocConfirmed);
            HQL = HQL + " And i.InvDoc.GenericDoc.RefDoc.ID = " + ID;
            HQL = HQL + " group by i.Good.ID";
            IList OutAmountList = DBSession.GetList(s, HQL);
            var List = new List<CRptContractBOMStatusItem>();

            // A linear search finds the good's existing row; the first BOM line of a good creates
            // it and supplies its code, name and unit.
            foreach (CContractBOMItem itmItemDescriptionStatus in itemDescrptions)
            {
                CRptContractBOMStatusItem rptRow = null;

                foreach (var itmRow in List)
                    if (itmRow.GoodID == itmItemDescriptionStatus.Good.ID)
                    {
                        rptRow = itmRow;
                        break;
                    }
                bool isFirstLine = rptRow == null;
                if (rptRow == null)
                {
                    rptRow = new CRptContractBOMStatusItem();
                    rptRow.GoodID = itmItemDescriptionStatus.Good.ID;
                    rptRow.GoodCode = itmItemDescriptionStatus.Good.Code;
                    rptRow.GoodName = itmItemDescriptionStatus.GoodName;
                    rptRow.GoodUnit = itmItemDescriptionStatus.UnitName;
                    List.Add(rptRow);
                }

                // FinalQty accumulates every BOM line of the good, while the primary quantity is
                // added once, on the good's first line.
                rptRow.FinalQty += itmItemDescriptionStatus.Qty;
                if (isFirstLine)
                foreach (CContractBOMItem itmPrimaryItem in PrimaryList)
                    if (itmPrimaryItem.Good.ID == itmItemDescriptionStatus.Good.ID)
                        rptRow.PrimaryQty += itmPrimaryItem.Qty;

                rptRow.RevisionQty = rptRow.FinalQty - rptRow.PrimaryQty;

                // Issued and returned totals are added only on the first BOM line of each good.
                if (isFirstLine)
                foreach (Array itmOutAmount in OutAmountList)
                {
                    if (CalrenorOther.GetIntArrayValue(itmOutAmount, 0) == itmItemDescriptionStatus.Good.ID)
                        rptRow.GoodOutQty += CalrenorOther.GetDoubleArrayValue(itmOutAmount, 1);
                }

                if (isFirstLine)
                foreach (Array itmInAmount in InAmountList)
                {
                    if (CalrenorOther.GetIntArrayValue(itmInAmount, 0) == itmItemDescriptionStatus.Good.ID)
                        rptRow.GoodInQty += CalrenorOther.GetDoubleArrayValue(itmInAmount, 1);
                }

                // Remaining equals final minus issued plus returned: final 15, issued 9 and
                // returned 2 leave 8.
                rptRow.RemainQty = rptRow.FinalQty - rptRow.GoodOutQty + rptRow.GoodInQty;
            }
            return List;
        }


        public IList<Type> OtherTypesForCalcRemainRefDocQTY(CGenericDoc refDoc)
        {
            return null;
        }
    }

    /// <summary>
    /// One report row per good, filled by GetContractBOMStatusItems.
    /// </summary>
    public class CRptContractBOMStatusItem
    {
        public int GoodID { get; set; }
        public long GoodCode { get; set; }
        public String GoodName { get; set; }
        public String GoodUnit { get; set; }
        public double PrimaryQty { get; set; }
        public double RevisionQty { get; set; }
        public double FinalQty { get; set; }
        public double GoodOutQty { get; set; }
        public double GoodInQty { get; set; }
        public double RemainQty { get; set; }
    }

    /// <summary>
    /// Per-contract analysis row of plain quantity fields, keyed by contract ID and code.
    /// </summary>
    public class CRptContractBOMAnalysis
    {
        public int ContractID { get; set; }
        public String ContractCode { get; set; }
        public String ContractDsc { get; set; }
        public double PrimaryAnalysis { get; set; }
        public double ChangesQty { get; set; }
        public double FinalQtyAnalysis { get; set; }
        public double InvReqOut { get; set; }
        public double InvReqIN { get; set; }
        public double InvDocIN { get; set; }
        public double InvDocOutOfIn { get; set; }
        public double SumInvDocOut { get; set; }
    }
}
