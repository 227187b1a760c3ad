/*
 * Sets up and serves the contract module from one shared manager. Instance() creates the manager,
 * and its constructor registers the contract document types, the BOM item type and the report
 * footers with the kernel, good and report managers. Most members are thin wrappers over named
 * Param settings, and some of them fall back to sale-module settings. GetContractSaleAcconutFor
 * and GetContractRejectAcconutFor find a good's account and sub-ledger, first on the good itself
 * and then up its tree path. The installation region renames and back-fills columns
 * (PreUpdateSchema) and rebuilds the access actions (UpdateSchema). NewBill checks a contract and
 * an optional base bill, then builds a new bill of the requested type.
 */
using System;
using System.Linq;
using System.Collections;
using Solvorio.Common;
using Solvorio.Tree;
using Solvorio.AccessControl;
using Solvorio.Sale;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Resource;
using Solvorio.Kernel;
using Solvorio.Inventory;
using Solvorio.Good;

namespace Solvorio.Contract
{
    public class CContractMgr
    {
        /// <summary>
        /// Holds the single manager that Instance() hands out; it stays null until the first call.
        /// </summary>
        private static CContractMgr instance = null;
		/// <summary>
		/// All module wiring happens here, so it runs only when Instance() first creates the
		/// manager. The sale module's doc-type factory is replaced first. Each contract document
		/// type is then registered with a factory delegate. Final and reject bills are seeded
		/// through InitNew with a fresh contract, while the initial bill and the BOM use plain
		/// constructors.
		/// </summary>
		protected CContractMgr()
        {
            CSaleMgr.SaleDocTypeFactory = new CSaleDocTypeFactory();

            CKernelMgr.Instance().RegisterDocInfo(new CContract(), () => CContract.New());
            CKernelMgr.Instance().RegisterDocInfo(() => new CContractInitialBill());
            CKernelMgr.Instance().RegisterDocInfo(new CContractFinalBill(), () => 
            {
                var xBill = new CContractFinalBill();
                xBill.InitNew(CContract.New());
                return xBill;
            });
            CKernelMgr.Instance().RegisterDocInfo(new CContractRejectBill(), () =>
            {
                var xBill = new CContractRejectBill();
                xBill.InitNew(CContract.New());
                return xBill;
            });

            CKernelMgr.Instance().RegisterDocInfo(() => new CContractBOM());

            // Lets CContractBOMItem act as a good document item. Contracts are then listed as
            // documents that reference goods: GetBOMContracts supplies the list, and the size
            // check keeps only contracts with at least one BOM item.
            CGoodMgr.Instance().RegisterGoodDocItem(typeof(CContractBOMItem));
            CGoodMgr.Instance().RegisterDocInfo(new CGoodDocRefInfo(typeof(CContract), "Contract", "فهرست مواد قرارداد", GetBOMContracts, "size({0}.BOMItems)>0"));

            RegisterReportFooter();
        }
        /// <summary>
        /// Returns the cached manager when there is one. Otherwise it builds one while holding the
        /// shared CalrenorOther lock and stores it, so the constructor's registrations run during
        /// that first call.
        /// </summary>
        public static CContractMgr Instance()
        {
            if (instance != null) return instance; 
            lock(CalrenorOther.CalrenorLockObject)
                return instance = new CContractMgr(); 
        }

        /// <summary>
        /// Registers each contract report under the CONTRACT group with a title. The title
        /// properties are read when this runs, so the bill titles passed here are the Param values
        /// at that moment.
        /// </summary>
        public void RegisterReportFooter()
        {
            CReportFooter.Register("CONTRACT", "rptContract", ContractTitle);
            CReportFooter.Register("CONTRACT", "rptContractComplement", ContractComplementTitle);
            CReportFooter.Register("CONTRACT", "rptContractInitialBill", ContractInitialBillTitle);
            CReportFooter.Register("CONTRACT", "rptContractFinalBill", ContractFinalBillTitle);
        }

        /// <summary>
        /// Lists the settings keys that the properties below read and write through Param. Each key
        /// string here must match the one used in its property, otherwise the property reads an
        /// unlisted setting.
        /// </summary>
        public static ParamConfig[] GetParams()
        {
            return new ParamConfig[] {
                new ParamConfig("ContractBillTitle", "عنوان صورت وضعيت", "", "صورت وضعيت".Translate()),
                new ParamConfig("ContractInitialBillTitle", "عنوان صورت وضعيت اوليه", "", "صورت وضعيت اوليه".Translate()),
                new ParamConfig("ContractFinalBillTitle", "عنوان صورت وضعيت نهايي", "", "صورت وضعيت نهايي".Translate()),
                new ParamConfig("ContractRejectBillTitle", "عنوان صورت وضعيت برگشتي", "", "صورت وضعيت برگشتي".Translate()),
                new ParamConfig("ContractPrintGoodFont", ""), 
                new ParamConfig("ContractBondAccountID", ""), 
                new ParamConfig("ContractPreRcvAccountID", ""), 
                new ParamConfig("ContractPerformanceAccountID", ""), 
                new ParamConfig("ContractInsureAccountID", ""), 
                new ParamConfig("ContractTaxAccountID", "ماليات تکليفي"), 
                new ParamConfig("ContractBillType1DebitAccountID", ""), 
                new ParamConfig("ContractBillType1CreditAccountID", ""), 
                new ParamConfig("ContractBillDiscountAccountID", ""), 
                new ParamConfig("ContractBillRcvAccountID", ""), 
                new ParamConfig("ContractBillSaleAccountID", "حساب فرش (بستانكار) صورت وضعيت ", "حساب فرش (بستانكار) صورت وضعيت كه اگر ست نشود از سيستم فروش برداشته ميشود"), 
                new ParamConfig("ContractBillRejectAccountID", "حساب برگشت از فروش ( بدهكاري) صورت وضعيت برگشتي"), 
                new ParamConfig("GenerateType1ContractBillGenldItems", ""),
                new ParamConfig("GenerateType2ContractBillGenldItems", ""), 
                new ParamConfig("GenerateInverseType1ContractBillGenldItems", "")
            };
        }
        /// <summary>
        /// These titles are fixed texts that are only translated. The bill titles that follow come
        /// from Param instead, so they can be changed in settings.
        /// </summary>
        public string ContractTitle { get { return "قرارداد".Translate() ; } }
        public string ContractComplementTitle { get { return "متمم قرارداد".Translate(); } }
        public string ContractBOMsTitle { get { return "فهرست هاي مواد قرارداد".Translate(); } }
        public string ContractBOMTitle { get { return "فهرست مواد قرارداد".Translate(); } }
        public string ContractBillTitle
        {
            get
            {
                return Param.GetParam("ContractBillTitle");
            }
        }
        public string ContractInitialBillTitle
        {
            get
            {
                return Param.GetParam("ContractInitialBillTitle");
            }
        }
        public string ContractFinalBillTitle
        {
            get
            {
                return Param.GetParam("ContractFinalBillTitle");
            }
        }
        public string ContractRejectBillTitle
        {
            get
            {
                return Param.GetParam("ContractRejectBillTitle");
            }
        }
        /// <summary>
        /// Picks a title by testing the type against the bill kinds in this order: initial, final,
        /// reject. Any other type, including the shared bill base, gets ContractBillTitle. For
        /// example, typeof(CContractFinalBill) or a subclass of it yields ContractFinalBillTitle.
        /// </summary>
        public string GetContractBillTitle(Type type)
        {
            if (typeof(CContractInitialBill).IsAssignableFrom(type))
                return ContractInitialBillTitle;
            if (typeof(CContractFinalBill).IsAssignableFrom(type))
                return ContractFinalBillTitle;
            if (typeof(CContractRejectBill).IsAssignableFrom(type))
                return ContractRejectBillTitle;
            return ContractBillTitle;
        }
        /// <summary>
        /// An empty stored value yields the built-in font description "Badr; 10; Bold". The setter
        /// stores the value as given, so storing an empty string brings that default back on the
        /// next read.
        /// </summary>
        public string ContractPrintFont
        {
            get
            {
                var xVal = Param.GetParam("ContractPrintGoodFont");
                return CalrenorOther.Empty(xVal) ? "Badr; 10; Bold" : xVal;
            }
            set
            {
                Param.SetParam("ContractPrintGoodFont", value); 
            }
        }
        /// <summary>
        /// Account settings are stored as text and read back as ints. The setter writes the decimal
        /// text of the value, so 0 is stored as "0" rather than being cleared. The other plain
        /// account ID properties below follow this same pattern with their own keys.
        /// </summary>
        public int ContractBondAccountID
        {
            get
            {
                return Param.GetIntParam("ContractBondAccountID");
            }
            set
            {
                Param.SetParam("ContractBondAccountID", Convert.ToString(value));
            }
        }
        public int ContractPreRcvAccountID
        {
            get
            {
                return Param.GetIntParam("ContractPreRcvAccountID");
            }
            set
            {
                Param.SetParam("ContractPreRcvAccountID", Convert.ToString(value));
            }
        }
        public int ContractPerformanceAccountID
        {
            get
            {
                return Param.GetIntParam("ContractPerformanceAccountID");
            }
            set
            {
                Param.SetParam("ContractPerformanceAccountID", Convert.ToString(value));
            }
        }
        public int ContractInsureAccountID
        {
            get
            {
                return Param.GetIntParam("ContractInsureAccountID");
            }
            set
            {
                Param.SetParam("ContractInsureAccountID", Convert.ToString(value));
            }
        }
        /// <summary>
        /// Same text-backed int pattern, under the ContractTaxAccountID key.
        /// </summary>
        public int ContractTaxAccountID
        {
            get
            {
                return Param.GetIntParam("ContractTaxAccountID");
            }
            set
            {
                Param.SetParam("ContractTaxAccountID", Convert.ToString(value));
            }
        }
        public int ContractBillType1DebitAccountID
        {
            get
            {
                return Param.GetIntParam("ContractBillType1DebitAccountID");
            }
            set
            {
                Param.SetParam("ContractBillType1DebitAccountID", Convert.ToString(value));
            }
        }
        public int ContractBillType1CreditAccountID
        {
            get
            {
                return Param.GetIntParam("ContractBillType1CreditAccountID");
            }
            set
            {
                Param.SetParam("ContractBillType1CreditAccountID", Convert.ToString(value));
            }
        }
        public int ContractBillDiscountAccountID
        {
            get
            {
                return Param.GetIntParam("ContractBillDiscountAccountID");
            }
            set
            {
                Param.SetParam("ContractBillDiscountAccountID", Convert.ToString(value));
            }
        }
        /// <summary>
        /// When no contract-specific receivable account is set, this reads the general
        /// AccResiveAbleID setting. If that one is set, it is copied into ContractBillRcvAccountID,
        /// so later reads no longer depend on the general key. If both are empty, the empty text
        /// goes to CalrenorOther.Val and its result is returned.
        /// </summary>
        public int ContractBillRcvAccountID
        {
            get
            {
                var xVal = Param.GetParam("ContractBillRcvAccountID");
                if (CalrenorOther.Empty(xVal))
                {
                    xVal = Param.GetParam("AccResiveAbleID"); //حساب دريافتني از شعب 
                    if (!CalrenorOther.Empty(xVal))
                        Param.SetParam("ContractBillRcvAccountID", xVal);
                }
                return CalrenorOther.Val(xVal);
            }
            set
            {
                Param.SetParam("ContractBillRcvAccountID", Convert.ToString(value));
            }
        }
        /// <summary>
        /// Works like ContractBillRcvAccountID, but falls back to the sale module's SaleAccountID
        /// and copies it into the contract key when found. GetContractSaleAcconutFor uses this
        /// value as its final account fallback.
        /// </summary>
        public int ContractBillSaleAccountID
        {
            get
            {
                var xVal = Param.GetParam("ContractBillSaleAccountID");
                if (CalrenorOther.Empty(xVal))
                {
                    xVal = Param.GetParam("SaleAccountID"); 
                    if (!CalrenorOther.Empty(xVal))
                        Param.SetParam("ContractBillSaleAccountID", xVal);
                }
                return CalrenorOther.Val(xVal);
            }
            set
            {
                Param.SetParam("ContractBillSaleAccountID", Convert.ToString(value));
            }
        }
        /// <summary>
        /// Resolves the account entity instead of an ID. It tries the contract sale key first and
        /// the general SaleAccountID key second, without copying the fallback back. It throws a
        /// translated error when neither resolves, so callers never receive null.
        /// </summary>
        public CAccount ContractBillSaleAccount
        {
            get
            {
                var xAccount = Param.GetCachedParam<CAccount>("ContractBillSaleAccountID", false) ?? Param.GetCachedParam<CAccount>("SaleAccountID", false);
                if (xAccount == null)
                    throw new Exception("در تنظيمات حسابهاي سيستم قرارداد معين فروش را مشخص نماييد.".Translate());
                return xAccount;
            }
            set
            {
                // A null account is stored as 0 through the ID property.
                ContractBillSaleAccountID = value?.ID ?? 0; 
            }
        }
        public int ContractBillRejectAccountID
        {
            get
            {
                return Param.GetIntParam("ContractBillRejectAccountID");
            }
            set
            {
                Param.SetParam("ContractBillRejectAccountID", Convert.ToString(value));
            }
        }
        /// <summary>
        /// Tries four keys in order: contract reject, contract sale, general sale reject, general
        /// sale. The first one that resolves wins. When none resolves it throws, so the result is
        /// never null.
        /// </summary>
        public CAccount ContractBillRejectAccount
        {
            get
            {
                var xAccount = Param.GetCachedParam<CAccount>("ContractBillRejectAccountID", false) ?? Param.GetCachedParam<CAccount>("ContractBillSaleAccountID", false) ?? Param.GetCachedParam<CAccount>("SaleRejectAccountID", false) ?? Param.GetCachedParam<CAccount>("SaleAccountID", false);
                if (xAccount == null)
                    throw new Exception("در تنظيمات حسابهاي سيستم قرارداد معين فروش با برگشت از فروش را مشخص نماييد.".Translate());
                return xAccount;
            }
            set
            {
                ContractBillRejectAccountID = value?.ID ?? 0; 
            }
        }
        /// <summary>
        /// Returns a two-element array holding the account and the CSubSb sub-ledger for a good. A
        /// null or unsaved good gets an array of two nulls. Values set on the good itself win.
        /// Missing ones are looked up on the good's ancestors in the good tree, and the account
        /// finally falls back to ContractBillSaleAccountID.
        /// </summary>
        public IGenericAccount[] GetContractSaleAcconutFor(ISession s, ISaleGood good)
        {
            CAccount xAccount = null;
            CSubSb xSubSb = null;
            if (good == null || good.IsNew)
                return new IGenericAccount[2];
            if (good.SaleAccount != null)
                xAccount = good.SaleAccount;
            if (good.SaleSubSb != null)
                xSubSb = good.SaleSubSb;
            // When the good carries both values, no tree query is needed.
            if (xAccount != null && xSubSb != null)
                return new IGenericAccount[] { xAccount, xSubSb };

            try
            {
                // Flushing is switched off for this read so pending session changes are not
                // written out just to run the query. The previous mode is put back right after the
                // list returns.
                var xPrevMode = s.FlushMode;
                s.FlushMode = FlushMode.Never;
                // Loads one row for each tree node that has a non-empty path: [0] the linked good
                // ID, [1] the path, [2] the node's sale account ID, [3] its sub-ledger ID. Paths
                // are sorted descending, which puts a longer path before its own prefixes, so the
                // first prefix match below is the nearest ancestor.
                var xAllSaleGoodParents = CPersistable.GetList<object[]>(s, CSaleMgr.GoodFactory.NodeType, new QueryParam()
                {
                    Select = "{0}.BizRef.ID, {0}.Path, {0}.SaleAccount.ID, {0}.SaleSubSb.ID",
                    Condition = "len(isnull({0}.Path,'')) > 0 order by {0}.Path Desc"
                });
                s.FlushMode = xPrevMode;
                // Finds the good's own node by its ID and takes that node's path. If the good has
                // no such row, xLeafPath is null and both tree lookups are skipped.
                string xLeafPath = xAllSaleGoodParents?.FirstOrDefault(x => x[0] != null && good.ID == (int)x[0])?[1] as string;
                // Only rows without a linked good, with a path that prefixes the leaf path and
                // with an account set are considered. Example: for the sorted rows 010203 (the
                // good), 0102 (no account) and 01 (account 15), row 0102 is passed over and
                // account 15 is loaded. An ID of 0 or less is ignored.
                if (xAccount == null && !CalrenorOther.Empty(xLeafPath))
                    if (xAllSaleGoodParents?.FirstOrDefault(x => x[0] == null && x[1] != null && x[2] != null && xLeafPath.StartsWith(x[1] as string))?[2] is int xAccountID && xAccountID> 0)
                        xAccount = CPersistable.Get<CAccount>(s, xAccountID);
                
                // Last resort for the account is the contract sale setting, which itself falls
                // back to SaleAccountID. Get is called with whatever ID that yields.
                if (xAccount == null)
                    xAccount = CPersistable.Get<CAccount>(s, ContractBillSaleAccountID);

                // The sub-ledger is searched separately from the account, so it may come from a
                // different ancestor. When none is found it stays null in the returned array.
                if (xSubSb == null && !CalrenorOther.Empty(xLeafPath))
                    if (xAllSaleGoodParents?.FirstOrDefault(x => x[0] == null && x[1] != null && x[3] != null && xLeafPath.StartsWith(x[1] as string))?[3] is int xSubSbID && xSubSbID > 0)
                        xSubSb = CPersistable.Get<CSubSb>(s, xSubSbID);
                return new IGenericAccount[] { xAccount, xSubSb };
            }
            catch (Exception ex)
            {
                // The new message is the original one formatted with the good factory's BizTitle,
                // so a {0} in it names the kind of good. The original exception is kept as the
                // inner exception.
                throw new Exception(string.Format(ex.Message, CSaleMgr.GoodFactory.BizTitle), ex);
            }
        }
        /// <summary>
        /// Mirrors GetContractSaleAcconutFor, but reads the reject account from the good and from
        /// its tree nodes. The sub-ledger still comes from the sale sub-ledger fields. When neither
        /// the good nor any ancestor supplies an account, ContractBillRejectAccount and its
        /// four-key chain are used.
        /// </summary>
        public IGenericAccount[] GetContractRejectAcconutFor(ISession s, ISaleGood good)
        {
            CAccount xAccount = null;
            CSubSb xSubSb = null;
            if (good == null || good.IsNew)
                return new IGenericAccount[2];
            if (good.SaleRejectAccount != null)
                xAccount = good.SaleRejectAccount;
            if (good.SaleSubSb != null)
                xSubSb = good.SaleSubSb;
            if (xAccount != null && xSubSb != null)
                return new IGenericAccount[] { xAccount, xSubSb };

            try
            {
                var xPrevMode = s.FlushMode;
                s.FlushMode = FlushMode.Never;
                var xAllSaleGoodParents = CPersistable.GetList<object[]>(s, CSaleMgr.GoodFactory.NodeType, new QueryParam()
                {
                    Select = "{0}.BizRef.ID, {0}.Path, {0}.SaleRejectAccount.ID, {0}.SaleSubSb.ID",
                    Condition = "len(isnull({0}.Path,'')) > 0 order by {0}.Path Desc"
                });
                s.FlushMode = xPrevMode;
                string xLeafPath = xAllSaleGoodParents?.FirstOrDefault(x => x[0] != null && good.ID == (int)x[0])?[1] as string;
                if (xAccount == null && !CalrenorOther.Empty(xLeafPath))
                    if (xAllSaleGoodParents?.FirstOrDefault(x => x[0] == null && x[1] != null && x[2] != null && xLeafPath.StartsWith(x[1] as string))?[2] is int xAccountID && xAccountID > 0)
                        xAccount = CPersistable.Get<CAccount>(s, xAccountID);

                if (xAccount == null)
                    xAccount = ContractBillRejectAccount;
                if (xAccount == null)
                    return GetContractSaleAcconutFor(s, good);

                if (xSubSb == null && !CalrenorOther.Empty(xLeafPath))
                    if (xAllSaleGoodParents?.FirstOrDefault(x => x[0] == null && x[1] != null && x[3] != null && xLeafPath.StartsWith(x[1] as string))?[3] is int xSubSbID && xSubSbID > 0)
                        xSubSb = CPersistable.Get<CSubSb>(s, xSubSbID);
                return new IGenericAccount[] { xAccount, xSubSb };
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format(ex.Message, CSaleMgr.GoodFactory.BizTitle), ex);
            }
        }
        /// <summary>
        /// Returns contracts whose document date lies in the given range and that have at least one
        /// BOM item, with exCnd merged into the condition. The constructor registers this method as
        /// the good manager's provider for contract BOMs.
        /// </summary>
        public IList GetBOMContracts(string xStartDate, string xEndDate, string exCnd = "")
        {
            return (IList)CPersistable.GetList<CContract>(Condition.Merge(Condition.Make("{0}.GenericDoc.DocDate", xStartDate, xEndDate),"size({0}.BOMItems)>0", exCnd));
        }
        /// <summary>
        /// Builds one CRptContractBOMAnalysis row per contract that has BOM items, within the date
        /// range and the contract filter from xOpContract. Without xCalculateInv the rows carry
        /// only BOM quantities. With it, each row also gets requisition and inventory document
        /// quantities tied to the contract. One DBSession serves every query and is closed on both
        /// return paths.
        /// </summary>
        public IList GetBOMContractsAnalysisList(string xStartDate, string xEndDate, ITreeListView xOpContract, bool xCalculateInv = false)
        {
            // BOM documents (g) are joined to contracts (c) through RefDoc. The merged text is
            // prefixed with Where only when it is not empty.
            var cnd = Condition.Merge(
                xOpContract.GetCondition("g.RefDoc.ID"),
                "size(c.BOMItems)>0",
                "c.ID=g.RefDoc.ID",
                Condition.Make("g.DocDate", xStartDate, xEndDate)
                );
            if (!CalrenorOther.Empty(cnd))
                cnd = " Where " + cnd;
            var dbs = new DBSession(false);
            // For each contract, column 3 sums the quantities of items whose BOM has RevisionNo 0.
            // Column 4 sums all of the contract's own BOMItems through a subquery.
            var Result = dbs.GetList(
                " Select c.ID, c.ContractCode, c.GenericDoc.Comments, Sum(CASE WHEN b.RevisionNo=0 Then bi.Qty Else 0 End), (Select Sum(boi.Qty) from c.BOMItems boi)  From CContractBOMItem bi" + 
                " left join bi.ContractBOM b left join b.GenericDoc g,CContract c " + cnd +
                " Group by  c.ContractCode,c.ID,c.GenericDoc.Comments ");
            // ChangesQty is the final quantity minus the primary one. For example, a primary of
            // 100 and a final of 120 give 20.
            var xResult = Result.Cast<object[]>().Select(a => new CRptContractBOMAnalysis
            {
                ContractID = CalrenorOther.GetIntArrayValue(a, 0),
                ContractCode = CalrenorOther.GetStringArrayValue(a, 1),
                ContractDsc = CalrenorOther.GetStringArrayValue(a, 2),
                PrimaryAnalysis = CalrenorOther.GetDoubleArrayValue(a, 3),
                FinalQtyAnalysis = CalrenorOther.GetDoubleArrayValue(a, 4),
                ChangesQty = CalrenorOther.GetDoubleArrayValue(a, 4)- CalrenorOther.GetDoubleArrayValue(a, 3)
            }).ToList();

            if (!xCalculateInv)
            {
                dbs.Close();
                return xResult;
            }
            // For each contract row, requisitions are gathered whose document refers either to the
            // contract directly or to any document that itself refers to the contract.
            xResult.ForEach(x =>
            {
                cnd = Condition.MergeOr(
                    " g.RefDoc.ID = '" + x.ContractID.ToString() + "' ",
                    Condition.MakeIn("g.RefDoc.ID", "(Select (gd.id) " +
                                            " From CGenericDoc gd Where gd.RefDoc.ID = '" + x.ContractID.ToString() + "' ) ")
                );
                if (!CalrenorOther.Empty(cnd))
                    cnd = " Where " + cnd;
				// Groups requisition items by requisition and document class. Each row gives [0]
				// the requisition ID, [1] the class name and [2] the summed quantity.
				var xInvReqItems=	dbs.GetList(" Select  ir.ID,g.ClassName,Sum(i.Qty)"+
					" From CInvReqItem i left join i.InvReq ir left join ir.GenericDoc g "+
					cnd +" group by ir.ID,g.RefDoc.ID,g.ClassName");
                foreach ( var iq in xInvReqItems )
                {
                    var xRef = CalrenorOther.GetStringArrayValue(iq, 1);
                    var xRefID = CalrenorOther.GetIntArrayValue(iq, 0);
                    // For an outgoing requisition, the quantities of outgoing inventory documents
                    // raised against it with QtyStatus above 1024 are added. A null sum is read as
                    // "0", so it adds nothing.
                    if (xRef.CalrenorEqual(CInventoryMgr.InvDocTypeFactory.InvReqOutType.ToString()))
                    {
						cnd = Condition.Merge(
                        "g.RefDoc.ID = '" + xRefID.ToString() + "'",
                        "g.DocType= '" + EInvDocType.InvReqout.ToString() + "' ",
                        "inv.QtyStatus > 1024"
                    );
                    if (!CalrenorOther.Empty(cnd))
                        cnd = " Where " + cnd;
                        var xQty = dbs.GetFirstResult( " Select  Sum(i.Qty)"+
					" From CInvDocItem i left join i.InvDoc inv left join inv.GenericDoc g "+
					cnd )?.ToString() ?? "0";
						x.InvReqOut += double.Parse(xQty); 
					}
					else if( xRef.CalrenorEqual(CInventoryMgr.InvDocTypeFactory.InvReqInType.ToString()))
					{
                        // For an incoming requisition, its own summed quantity goes to InvReqIN,
                        // and then its incoming documents are totalled.
                        var xInvReqIN = CalrenorOther.GetDoubleArrayValue(iq, 2);
                        x.InvReqIN += xInvReqIN; 
						cnd = Condition.Merge(
                        "g.RefDoc.ID = '" + xRefID.ToString() + "'",
                        "g.DocType= '" + EInvDocType.InvReqIn.ToString() + "' ",
                        "inv.QtyStatus > 1024");
                        // This condition feeds the correlated subquery. It sums outgoing documents
                        // whose RefDoc is the incoming document g, so each grouped row also
                        // reports what went out against that document.
                        var xInvDocOutOfIn = Condition.Merge(
                        "ge.RefDoc.ID = g.ID",
                        "ge.DocType='"+EInvDocType.InvReqout.ToString()+"'",
                        "iinv.QtyStatus > 1024");
                    if (!CalrenorOther.Empty(cnd))
                        cnd = " Where " + cnd;
                    if ( !CalrenorOther.Empty(xInvDocOutOfIn))
					xInvDocOutOfIn = " Where " + xInvDocOutOfIn;
					// Grouping by g.id gives one row per incoming document: [0] is that document's
					// quantity and [1] is the subquery total of its outgoing documents.
					var xQuery= " Select  Sum(i.Qty),"+
					"  (Select  Sum(ii.Qty) From CInvDocItem ii left join ii.InvDoc iinv left join iinv.GenericDoc ge "+xInvDocOutOfIn+
					" ) as x"+
					" From CInvDocItem i left join i.InvDoc inv left join inv.GenericDoc g "+
					cnd +" group by g.id";
						// Every group row is read and its quantities are added.
						foreach (var xQy in dbs.GetList(xQuery).Cast<object[]>())
						{
							x.InvDocIN += CalrenorOther.GetDoubleArrayValue(xQy, 0); 
							x.InvDocOutOfIn += CalrenorOther.GetDoubleArrayValue(xQy, 1); 
						}
					}
                } 
                // The outgoing total for the contract combines outgoing-requisition documents with
                // the outgoing documents raised against incoming ones.
                x.SumInvDocOut += x.InvReqOut + x.InvDocOutOfIn; 
            }); 
            dbs.Close();
            return xResult;
        }

        
        #region Installation

        public void CreateSchema()
        {
        }

        /// <summary>
        /// Creates the module's admin role and its action tree. A root CONTRACT action has
        /// settings, base data, operations and reports branches, and each document kind gets a node
        /// under operations with its permission actions. Labels are built from the current title
        /// properties, so the bill labels follow the Param titles in effect when this runs.
        /// </summary>
        public void DefineActions()
        {
            AccessMgr.Instance().CreateAdminRole("CONTRACT", "قرارداد");

            var xAccessMgr = AccessMgr.Instance();
            var xMainAction = xAccessMgr.CreateAction("CONTRACT", "CONTRACT", "قرارداد", null);

            var actionSet = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_SET", "تنظيمات", xMainAction);
            var actionDef = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_DEF", "اطلاعات پايه", xMainAction);
            var actionOpr = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_OPR", "عمليات", xMainAction);
            var actionRpt = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_RPT", "گزارشات", xMainAction);

            // An action with this name in the SALE group is deleted before the CONTRACT one is
            // created under settings.
            CAction.GetByName("DEFINE_CONTRACTACCOUNTSETTINGS", "SALE")?.Delete();
            xAccessMgr.CreateAction("CONTRACT", "DEFINE_CONTRACTACCOUNTSETTINGS", "تنظيم حسابها".Translate(), actionSet, true);

            xAccessMgr.CreateAction("CONTRACT", "DEFINE_CONTRACTPRINTSETTINGS", "تنظيم چاپ قرارداد", actionSet, true);
            xAccessMgr.CreateAction("CONTRACT", "DEFINE_CONTRACTREPORTFOOTER", "تعريف زيرنويس گزارشات".Translate(), actionSet, true);

            var actionContractAPXRef = xAccessMgr.CreateAction("CONTRACT", "CONTRACTAPXREF", "اقلام ذيل".Translate()+" "+ContractFinalBillTitle, actionDef);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACTAPXREF", "مشاهده".Translate() + " " + "اقلام ذيل".Translate() + " " + ContractFinalBillTitle, actionContractAPXRef, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACTAPXREF", "ويرايش".Translate() + " " + "اقلام ذيل".Translate() + " " + ContractFinalBillTitle, actionContractAPXRef, true);

            var actionContract = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_CONTRACT", ContractTitle, actionOpr);
            xAccessMgr.CreateAction("CONTRACT", "INSERT_CONTRACT", "تعريف ".Translate() + ContractTitle + " جديد".Translate(), actionContract, true);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACT", "مشاهده ".Translate() + ContractTitle, actionContract, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACT", "ويرايش ".Translate() + ContractTitle, actionContract, true);
            xAccessMgr.CreateAction("CONTRACT", "DELETE_CONTRACT", "حذف ".Translate() + ContractTitle, actionContract, true);
            xAccessMgr.CreateAction("CONTRACT", "PRINT_CONTRACT", "چاپ ".Translate() + ContractTitle, actionContract, true);
            xAccessMgr.CreateAction("CONTRACT", "CONFIRM_CONTRACT", "تاييد ".Translate() + ContractTitle, actionContract, true);

            var actionContractComplement = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_CONTRACTCOMPLEMENT", ContractComplementTitle, actionOpr);
            xAccessMgr.CreateAction("CONTRACT", "INSERT_CONTRACTCOMPLEMENT", "تعريف ".Translate() + ContractComplementTitle + " جديد".Translate(), actionContractComplement, true);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACTCOMPLEMENT", "مشاهده ".Translate() + ContractComplementTitle, actionContractComplement, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACTCOMPLEMENT", "ويرايش ".Translate() + ContractComplementTitle, actionContractComplement, true);
            xAccessMgr.CreateAction("CONTRACT", "DELETE_CONTRACTCOMPLEMENT", "حذف ".Translate() + ContractComplementTitle, actionContractComplement, true);
            xAccessMgr.CreateAction("CONTRACT", "PRINT_CONTRACTCOMPLEMENT", "چاپ ".Translate() + ContractComplementTitle, actionContractComplement, true);
            xAccessMgr.CreateAction("CONTRACT", "CONFIRM_CONTRACTCOMPLEMENT", "تاييد ".Translate() + ContractComplementTitle, actionContractComplement, true);

            // Removes a CONTRACT_CONTRACTBILL action if one exists. Bills are covered by the
            // initial, final and reject nodes that follow.
            CAction.GetByName("CONTRACT_CONTRACTBILL", null)?.Delete();

            // Each bill kind also gets an IDLE action beside the insert, view, edit, delete, print
            // and confirm set. The contract, complement and BOM nodes do not.
            var actionContractInitialBill = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_CONTRACTINITIALBILL", ContractInitialBillTitle, actionOpr);
            xAccessMgr.CreateAction("CONTRACT", "INSERT_CONTRACTINITIALBILL", "تعريف ".Translate() + ContractInitialBillTitle + " جديد".Translate(), actionContractInitialBill, true);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACTINITIALBILL", "مشاهده ".Translate() + ContractInitialBillTitle, actionContractInitialBill, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACTINITIALBILL", "ويرايش ".Translate() + ContractInitialBillTitle, actionContractInitialBill, true);
            xAccessMgr.CreateAction("CONTRACT", "DELETE_CONTRACTINITIALBILL", "حذف ".Translate() + ContractInitialBillTitle, actionContractInitialBill, true);
            xAccessMgr.CreateAction("CONTRACT", "PRINT_CONTRACTINITIALBILL", "چاپ ".Translate() + ContractInitialBillTitle, actionContractInitialBill, true);
            xAccessMgr.CreateAction("CONTRACT", "CONFIRM_CONTRACTINITIALBILL", "تاييد ".Translate() + ContractInitialBillTitle, actionContractInitialBill, true);
            xAccessMgr.CreateAction("CONTRACT", "IDLE_CONTRACTINITIALBILL", "ابطال ".Translate() + ContractInitialBillTitle, actionContractInitialBill, true);

            var actionContractFinalBill = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_CONTRACTFINALBILL", ContractFinalBillTitle, actionOpr);
            xAccessMgr.CreateAction("CONTRACT", "INSERT_CONTRACTFINALBILL", "تعريف ".Translate() + ContractFinalBillTitle + " جديد".Translate(), actionContractFinalBill, true);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACTFINALBILL", "مشاهده ".Translate() + ContractFinalBillTitle, actionContractFinalBill, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACTFINALBILL", "ويرايش ".Translate() + ContractFinalBillTitle, actionContractFinalBill, true);
            xAccessMgr.CreateAction("CONTRACT", "DELETE_CONTRACTFINALBILL", "حذف ".Translate() + ContractFinalBillTitle, actionContractFinalBill, true);
            xAccessMgr.CreateAction("CONTRACT", "PRINT_CONTRACTFINALBILL", "چاپ ".Translate() + ContractFinalBillTitle, actionContractFinalBill, true);
            xAccessMgr.CreateAction("CONTRACT", "CONFIRM_CONTRACTFINALBILL", "تاييد ".Translate() + ContractFinalBillTitle, actionContractFinalBill, true);
            xAccessMgr.CreateAction("CONTRACT", "IDLE_CONTRACTFINALBILL", "ابطال ".Translate() + ContractFinalBillTitle, actionContractFinalBill, true);

            var actionContractRejectBill = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_CONTRACTREJECTBILL", ContractRejectBillTitle, actionOpr);
            xAccessMgr.CreateAction("CONTRACT", "INSERT_CONTRACTREJECTBILL", "تعريف ".Translate() + ContractRejectBillTitle + " جديد".Translate(), actionContractRejectBill, true);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACTREJECTBILL", "مشاهده ".Translate() + ContractRejectBillTitle, actionContractRejectBill, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACTREJECTBILL", "ويرايش ".Translate() + ContractRejectBillTitle, actionContractRejectBill, true);
            xAccessMgr.CreateAction("CONTRACT", "DELETE_CONTRACTREJECTBILL", "حذف ".Translate() + ContractRejectBillTitle, actionContractRejectBill, true);
            xAccessMgr.CreateAction("CONTRACT", "PRINT_CONTRACTREJECTBILL", "چاپ ".Translate() + ContractRejectBillTitle, actionContractRejectBill, true);
            xAccessMgr.CreateAction("CONTRACT", "CONFIRM_CONTRACTREJECTBILL", "تاييد ".Translate() + ContractRejectBillTitle, actionContractRejectBill, true);
            xAccessMgr.CreateAction("CONTRACT", "IDLE_CONTRACTREJECTBILL", "ابطال ".Translate() + ContractRejectBillTitle, actionContractRejectBill, true);

            var actionContractBOM = xAccessMgr.CreateAction("CONTRACT", "CONTRACT_CONTRACTBOM", ContractBOMTitle, actionOpr);
            xAccessMgr.CreateAction("CONTRACT", "INSERT_CONTRACTBOM", "تعريف ".Translate() + ContractBOMTitle + " جديد".Translate(), actionContractBOM, true);
            xAccessMgr.CreateAction("CONTRACT", "VIEW_CONTRACTBOM", "مشاهده ".Translate() + ContractBOMTitle, actionContractBOM, true);
            xAccessMgr.CreateAction("CONTRACT", "EDIT_CONTRACTBOM", "ويرايش ".Translate() + ContractBOMTitle, actionContractBOM, true);
            xAccessMgr.CreateAction("CONTRACT", "DELETE_CONTRACTBOM", "حذف ".Translate() + ContractBOMTitle, actionContractBOM, true);
            xAccessMgr.CreateAction("CONTRACT", "PRINT_CONTRACTBOM", "چاپ ".Translate() + ContractBOMTitle, actionContractBOM, true);
            xAccessMgr.CreateAction("CONTRACT", "CONFIRM_CONTRACTBOM", "تاييد ".Translate() + ContractBOMTitle, actionContractBOM, true);


        }

        /// <summary>
        /// Each step first checks that the table or column it needs exists, or that the one it adds
        /// does not. This means a second run after a successful one makes no further changes. Order
        /// matters here. Discount becomes ItemDiscount before DiscountAmount is filled from
        /// ItemDiscount, PureAmount exists before ItemDiscount2 is spread over it, and
        /// DiscountAmount exists before TotalDiscount sums it. The renames use the SQL Server
        /// sp_rename procedure.
        /// </summary>
        public void PreUpdateSchema()
        {
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "ContractItem", "Discount") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractItem", "ItemDiscount"))
            {
                DBOpr.DoNonQuerySQL("sp_rename 'ContractItem.Discount', 'ItemDiscount', 'COLUMN'");
            }
            if (DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBillItem", "Discount") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBillItem", "ItemDiscount"))
            {
                DBOpr.DoNonQuerySQL("sp_rename 'ContractBillItem.Discount', 'ItemDiscount', 'COLUMN'");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractItem", "DiscountAmount"))
            {
                DBOpr.AddColumn("ContractItem", "DiscountAmount", "float");
                // A DiscountType of null or 0 treats ItemDiscount as a percent. For example,
                // InputQty 4, UnitAmount 250 and ItemDiscount 10 give 4*250*10/100 = 100. Type 1
                // takes ItemDiscount as the amount, any other type gets 0, and the result is
                // rounded to whole units.
                DBOpr.DoNonQuerySQL(@"Update ContractItem Set DiscountAmount = ROUND(Case 
                    When IsNull(DiscountType, 0)=0 Then (InputQty * UnitAmount * ItemDiscount) / 100  
                    When DiscountType=1 Then ItemDiscount 
                    else 0 End,0)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractBillItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBillItem", "DiscountAmount"))
            {
                DBOpr.AddColumn("ContractBillItem", "DiscountAmount", "float");
                DBOpr.DoNonQuerySQL(@"Update ContractBillItem Set DiscountAmount = ROUND(Case 
                    When IsNull(DiscountType, 0)=0 Then (InputQty * UnitAmount * ItemDiscount) / 100  
                    When DiscountType=1 Then ItemDiscount 
                    else 0 End,0)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractItem", "PureAmount"))
            {
                DBOpr.AddColumn("ContractItem", "PureAmount", "float");
                // Fills the line amount as quantity times unit amount, without any discount,
                // rounded to whole units. The ItemDiscount2 spread below relies on it.
                DBOpr.DoNonQuerySQL(@"Update ContractItem Set PureAmount = Round(InputQty * UnitAmount,0)");
            }
            
            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractBillItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBillItem", "PureAmount"))
            {
                DBOpr.AddColumn("ContractBillItem", "PureAmount", "float");
                DBOpr.DoNonQuerySQL(@"Update ContractBillItem Set PureAmount = Round(InputQty * UnitAmount,0)");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractItem", "ItemDiscount2"))
            {
                DBOpr.AddColumn("ContractItem", "ItemDiscount2", "float");
                // Spreads each contract's rounded header Discount over its items in proportion to
                // PureAmount, rounding each share. The item with the largest ID also takes the
                // rounding remainder, and a contract with a single item gives it the whole
                // discount. Example: a discount of 100 over three items with equal PureAmount
                // gives 33, 33 and 34 to the last. Contracts whose rounded discount is 0 or less
                // are left untouched.
                DBOpr.DoNonQuerySQL(@"update si set ItemDiscount2 = 
		                case 
			                when s.icount = 1 then s.Discount 
			                when si.id=s.ilastid then ROUND(si.pureamount * s.Discount / s.iamt, 0) + s.idiff
			                else ROUND(si.pureamount * s.Discount / s.iamt, 0)
		                end
                from ContractItem si join
                (
	                select 
		                dd.* , dd.Discount - sum(ROUND(ii.pureamount * dd.Discount / dd.iamt, 0)) idiff
	                from ContractItem ii join 
	                (
		                select
			                d.id,ROUND(d.Discount,0) as Discount, max(i.id) ilastid, count(*) icount, sum(i.pureamount) iamt
		                from Contract d join ContractItem i on d.id=i.ParentDocID
		                where ROUND(d.Discount,0) > 0
		                group by d.id, ROUND(d.Discount,0) 
	                ) dd on dd.id=ii.ParentDocID
	                group by dd.id, dd.Discount, dd.ilastid, dd.icount, dd.iamt
                ) s on s.id=si.ParentDocID");
            }

            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractBillItem") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBillItem", "ItemDiscount2"))
            {
                DBOpr.AddColumn("ContractBillItem", "ItemDiscount2", "float");
                // This uses the same proportional spread as for contract items, but joins bill
                // items to ContractBill by ParentDocID.
                DBOpr.DoNonQuerySQL(@"update si set ItemDiscount2 = 
		                case 
			                when s.icount = 1 then s.Discount 
			                when si.id=s.ilastid then ROUND(si.pureamount * s.Discount / s.iamt, 0) + s.idiff
			                else ROUND(si.pureamount * s.Discount / s.iamt, 0)
		                end
                from ContractBillItem si join
                (
	                select 
		                dd.* , dd.Discount - sum(ROUND(ii.pureamount * dd.Discount / dd.iamt, 0)) idiff
	                from ContractBillItem ii join 
	                (
		                select
			                d.id,ROUND(d.Discount,0) as Discount, max(i.id) ilastid, count(*) icount, sum(i.pureamount) iamt
		                from ContractBill d join ContractBillItem i on d.id=i.ParentDocID
		                where ROUND(d.Discount,0) > 0
		                group by d.id, ROUND(d.Discount,0) 
	                ) dd on dd.id=ii.ParentDocID
	                group by dd.id, dd.Discount, dd.ilastid, dd.icount, dd.iamt
                ) s on s.id=si.ParentDocID");
            }

            // The header total is the rounded sum of the items' DiscountAmount, so this step must
            // come after the DiscountAmount back-fill above. A contract with no items gets null
            // from the subquery.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Contract") && !DBOpr.FieldExist(HBFactory.Instance().Database, "Contract", "TotalDiscount"))
            {
                DBOpr.AddColumn("Contract", "TotalDiscount", "float");
                DBOpr.DoNonQuerySQL(@"Update d Set d.TotalDiscount = Round((Select Sum(DiscountAmount) From ContractItem where ParentDocID=d.id),0) From Contract d");
            }
            if (DBOpr.TableExist(HBFactory.Instance().Database, "ContractBill") && !DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBill", "TotalDiscount"))
            {
                DBOpr.AddColumn("ContractBill", "TotalDiscount", "float");
                DBOpr.DoNonQuerySQL(@"Update d Set d.TotalDiscount = Round((Select Sum(DiscountAmount) From ContractBillItem where ParentDocID=d.id),0) From ContractBill d");
            }
            // Leaves BaseBillID as the single link from a bill to the bill it is based on. An
            // older InitialBillID column is renamed to BaseBillID. Then FinalBillID values fill
            // any empty BaseBillID before FinalBillID is dropped. NewBill later looks up follow-up
            // bills through BaseBill.
            var xInitialBillID = DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBill", "BaseBillID");
            if (!xInitialBillID && DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBill", "InitialBillID"))
            {
                DBOpr.DoNonQuerySQL("sp_rename 'ContractBill.InitialBillID', 'BaseBillID', 'COLUMN'");
                xInitialBillID = true;
            }
            // Runs only when BaseBillID exists, so the FinalBillID values have a column to move
            // into before that column is dropped.
            if (xInitialBillID && DBOpr.FieldExist(HBFactory.Instance().Database, "ContractBill", "FinalBillID"))
            {
                DBOpr.DoNonQuerySQL(@"update ContractBill set BaseBillID = FinalBillID where BaseBillID is null and FinalBillID is not null");
                DBOpr.DropColumn("ContractBill", "FinalBillID");
            }
            // The new contract PlaceID is taken from the contract's highest-ID bill that has a
            // PlaceID, found through the GenericDoc RefDocID links. Contracts with no such bill
            // keep null.
            if (DBOpr.TableExist(HBFactory.Instance().Database, "Contract") && !DBOpr.FieldExist(HBFactory.Instance().Database, "Contract", "PlaceID"))
            {
                DBOpr.AddColumn("Contract", "PlaceID", "int");
                DBOpr.DoNonQuerySQL(@"update c set placeid = b.PlaceID
                    from Contract c 
                    join (
                    select 
                     d.id, max(b.id) lastBillID
                    from Contract d 
	                    join GenericDoc g on d.id = g.id 
	                    join GenericDoc bg on bg.RefDocID=g.id
	                    join ContractBill b on bg.id=b.id
                    where
	                    b.PlaceID is not null
                    group by d.id 
                    ) cb on c.id = cb.id
                    join ContractBill b on cb.lastBillID=b.id
                    ");
            }
        }

        /// <summary>
        /// Rebuilds the access action tree and stores "1" in UseSaleBond on every call.
        /// </summary>
        public void UpdateSchema()
        {
            DefineActions();

            Param.SetParam("UseSaleBond", "1");
        }
        
        #endregion

        /// <summary>
        /// Stored as "1" or "0". The getter converts the int from GetIntParam, so any non-zero
        /// stored number reads as true. The two flags below work the same way.
        /// </summary>
        public bool GenerateType1ContractBillGenldItems
        {
            get
            {
                return Convert.ToBoolean(Param.GetIntParam("GenerateType1ContractBillGenldItems"));
            }
            set
            {
                Param.SetParam("GenerateType1ContractBillGenldItems", value ? "1" : "0");
            }
        }
        public bool GenerateType2ContractBillGenldItems
        {
            get
            {
                return Convert.ToBoolean(Param.GetIntParam("GenerateType2ContractBillGenldItems"));
            }
            set
            {
                Param.SetParam("GenerateType2ContractBillGenldItems", value ? "1" : "0");
            }
        }
        public bool GenerateInverseType1ContractBillGenldItems
        {
            get
            {
                return Convert.ToBoolean(Param.GetIntParam("GenerateInverseType1ContractBillGenldItems"));
            }
            set
            {
                Param.SetParam("GenerateInverseType1ContractBillGenldItems", value ? "1" : "0");
            }
        }



        /// <summary>
        /// Creates an unsaved bill of type T for a contract, optionally based on an earlier bill.
        /// The contract is the argument or, if that is null, the base bill's RefContract, and it
        /// must be InProgress. An initial bill is returned as soon as it is set up from the
        /// contract. Every other kind needs a saved, non-draft base bill that no active bill is
        /// already based on, and copies that bill's content and DocNo.
        /// </summary>
        public static T NewBill<T>(CContract xContract, CContractBillBase baseBill = null) where T : CContractBillBase
        {
            // An idle base bill blocks any new bill. The message names the base bill, its status
            // and the title that fits T.
            if (baseBill != null && baseBill.IsIdle || baseBill?.DocStatus == EDocStatus.Idle)
                throw new Exception( "{0} {1} است و امکان صدور {2} وجود ندارد.".Translate( baseBill.DocDescription, baseBill.DocStatusTitle, Instance().GetContractBillTitle(typeof(T))));

            xContract = xContract ?? baseBill?.RefContract;

            if (xContract == null)
                throw new CException("قرارداد نامشخص است".Translate());

            if (xContract.ContractStatus != EContractStatus.InProgress)
                throw new CException("صورت وضعيت جديد فقط براي قراردادهاي در حال انجام، ايجاد مي شود".Translate()); 

            // The bill is built by reflection, so T needs a public parameterless constructor.
            // Without one, GetConstructor returns null and the Invoke call fails.
            var result = (T)typeof(T).GetConstructor(Type.EmptyTypes).Invoke(null);
            result.InitNew(xContract);
            // Currency, agreed rate and a hint made of the contract's description and comments are
            // set after InitNew.
            result.CurrentCurrency = xContract.CurrentCurrency;
            result.CurrencyAgreementRate = xContract.CurrencyAgreementRate;
            result.Hint = xContract.DocDescription + " - " + xContract.Comments;

            // Initial bills skip every remaining base-bill check, even when a base bill was
            // passed.
            if (result is CContractInitialBill)
                return result;

            if (baseBill == null)
                throw new CException("صورت وضعيت مرجع مشخص نشده است".Translate());
            else
            {
                if (baseBill.IsNew)
                    throw new CException("{0} ثبت نشده است".Translate( baseBill.DocDescription));
                if (baseBill.DocStatus == EDocStatus.Draft)
                    throw new CException("{0} در وضعيت پيش نويس است".Translate( baseBill.DocDescription));

                // Looks for an active bill whose BaseBill is this one. Only one follow-up bill of
                // any kind may exist for each base bill.
                var exbill = CPersistable.Get<CContractBillBase>(
                    Condition.Merge(
                        Condition.GetActiveCondition(),
                        Condition.MakeNumeric("{0}.BaseBill", baseBill.ID)
                        ));
                if (exbill != null)
                    throw new CException("قبلا براي {0} {1} صادر شده است".Translate( baseBill.DocDescription, exbill.DocDescription));

                // The allowed chains are: a final bill only from an initial bill, and a reject
                // bill from an initial or a final bill.
                if (result is CContractFinalBill && !(baseBill is CContractInitialBill))
                    throw new CException("براي {0} نمي توان صورت وضعيت نهايي صادر كرد. تنها براي صورت وضعيت اوليه مي توان نهايي صادر كرد. ".Translate(baseBill.DocDescription));

                if (result is CContractRejectBill && !(baseBill is CContractInitialBill) && !(baseBill is CContractFinalBill))
                    throw new CException("براي {0} نمي توان صورت وضعيت برگشتي صادر كرد. تنها براي صورت وضعيت نهايي و اوليه مي توان برگشتي صادر كرد. ".Translate(baseBill.DocDescription));

                // Content is copied from the base bill first. DocNo and BaseBill are then set, so
                // the new bill carries the base bill's number and links back to it.
                baseBill.CopyTo(result, true);
                result.DocNo = baseBill.DocNo;
                result.BaseBill = baseBill;
            }

            return result;
        }

    }
}
