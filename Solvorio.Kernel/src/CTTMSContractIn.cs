/*
 * Holds an incoming long-term contract bill: its contract is kept in one of two slots, chosen by
 * the static UseContract flag, and its person, contract details and log text are all read through
 * ContractObj. Total adds the confirmed bill amount, less deductions, to its taxes and tolls.
 * Validate rejects a bill that lacks its number, either date or a report type. GetListFullAsync
 * loads bills by HQL and, when UseContract is on, finds each bill's contract by walking its
 * document chain and fetching all those contracts in one query. It can then keep only bills of one
 * contract or of given person IDs.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Kernel
{
    public partial class CTTMSContractIn: CTTMSContracting, ILoggable
    {
        /// <summary>
        /// Static and shared by every instance; the initializer reads the config once when the type
        /// is first used. Changing it later switches which slot ContractObj reads, so a contract
        /// stored in the other slot stops being visible.
        /// </summary>
        public static bool UseContract { get; set; } = AppConfig.Instance(false).UseContract;


        /// <summary>
        /// Comes from the contract's PersonSide and is null when no contract is set; assignments
        /// are ignored, so the person changes only through ContractObj.
        /// </summary>
        public override IPerson Person 
        { 
            get
            {
                return ContractObj?.PersonSide;
            }
            set
            {
               //do nothing
            }
        }

        public override ETTMSChapter TTMSChapterType
        {
            get
            {
                return ETTMSChapter.ContractIn_LongTime;
            }
        }

        /// <summary>
        /// ConfimedPureBillAmount is Amount minus Deductible, e.g. Amount 1000, Deductible 200, Tax
        /// 90, Toll 10, OtherToll 0 gives 800 + 100 = 900; IsReturned does not change the sign
        /// here.
        /// </summary>
        public override double Total { get { return ConfimedPureBillAmount + TaxTollOtherToll; } }

        public override string EventText
        {
            get
            {
                if (IsReturned == false)
                    return "صورت وضعيت عادي";
                else
                    return "صورت وضعيت برگشتي";
            }
        }

        public ITTMSContract Contract { get; set; }
        private ITTMSContract contractFromContractSystem { get; set; }


        /// <summary>
        /// Reads and writes Contract or contractFromContractSystem depending on UseContract, so
        /// callers never choose the slot themselves.
        /// </summary>
        public ITTMSContract ContractObj
        {
            get
            {
                if (UseContract)
                    return contractFromContractSystem;
                else
                    return Contract;
            }
            set
            {
                if (UseContract)
                    contractFromContractSystem = value;
                else
                    Contract = value;
            }
        }

        public string ContractTitle { get { return ContractObj?.Title; } }
        /// <summary>
        /// Gives 0 instead of null when no contract is set.
        /// </summary>
        public double ContractAmount { get { return ContractObj?.ContractAmount ?? 0; } }
        public string ContractDate { get { return ContractObj?.ContractDate; } }
        public string ContractNo { get { return ContractObj?.ContractNo; } }
        public double PreReceive { get; set; }
        public EContractReportType ContractReportType { get; set; }
        public string ContractReportTypeTitle
        { get { return GetEnumDescription<EContractReportType>(ContractReportType); } }

        /// <summary>
        /// Checks run in this order and the first failure throws a CException with a translated
        /// message, so only one problem is reported per call.
        /// </summary>
        public void Validate(DBSession xDbs)
        {
            if (CalrenorOther.Empty(BillNo))
                throw new CException("شماره صورت وضعيت را وارد كنيد".Translate());
            if (!CalrenorDateTime.ValidDate(BillDate))
                throw new CException("تاريخ صورت وضعيت را وارد كنيد".Translate());
            if (!CalrenorDateTime.ValidDate(ContractBillConfrimDate))
                throw new CException("تاريخ تاييد صورت وضعيت توسط كارفرما را وارد كنيد".Translate());
            if (ContractReportType == EContractReportType.NoType)
                throw new CException("نوع گزارش را وارد كنيد".Translate());
        }

        public virtual string LogSystem
        {
            get { return "TaxBook"; }
        }

        public virtual string LogDocTitle
        {
            get { return "TTMS-" + TTMSChapterTitle; }
        }
        public string LogDocDate
        {
            get { return DocDate; }
        }

        public virtual long LogDocNo
        {
            get { return DocNo; }
        }

        public override string LogDescription
        {
            get
            {
                return ContractObj?.Title;
            }
        }

        /// <summary>
        /// PayTaxToll starts from the kernel's default tax setting.
        /// </summary>
        public static CTTMSContractIn NewTTMS()
        {
            return new CTTMSContractIn()
            {
                PayTaxToll = CKernelMgr.Instance().HasDocDefaultTax
            };
        }
        /// <summary>
        /// Copies both contract slots, so the copied bill is linked through ContractObj whichever
        /// slot it uses.
        /// </summary>
        public override void CopyInformationFrom(CTTMSBase oldContractIn)
        {
            // Only another CTTMSContractIn is accepted; any other bill type, or null, throws.
            CTTMSContractIn oldCasted = oldContractIn as CTTMSContractIn;
            if (oldCasted ==null)
                throw new CException("ابجكت از نوع پيمانكاري نمي باشد");

            Contract = oldCasted.Contract;
            contractFromContractSystem = oldCasted.contractFromContractSystem;
            ContractBillConfrimDate = oldCasted.ContractBillConfrimDate;
            Alalhesab = oldCasted.Alalhesab;
            ContractReportType = oldCasted.ContractReportType;
            Deductible = oldCasted.Deductible;
            Insure = oldCasted.Insure;
            PerformanceDeposit = oldCasted.PerformanceDeposit;
            PreReceive = oldCasted.PreReceive;
            OtherDeductions = oldCasted.OtherDeductions;
            // The base copy runs last, after the contract-specific fields.
            base.CopyInformationFrom(oldCasted);
        }

        public static async Task<IList<CTTMSContractIn>> GetListFullAsync(DBSession dbs, string hql, string SubSbID = null, int ContractID = 0)
        {
            // The list is loaded synchronously; only the contract lookup below is awaited.
            IList<CTTMSContractIn> result = CPersistable.GetList<CTTMSContractIn>(dbs, hql, false); 
            // Contracts are resolved, and ContractID applied, only when UseContract is on;
            // otherwise ContractObj reads Contract as loaded with the bill.
            if (result?.Count > 0 && UseContract)
            {
                // Keeps bills whose second-level parent document has this ID; a bill with a
                // shorter chain yields null and is dropped.
                if (ContractID != 0)
                    result = result.Where(c => c.GenericDoc?.RefDoc?.ParentDoc?.RefDoc?.ParentDoc?.ID == ContractID).ToList();
                if (result != null && result.Count() > 0)
                {
                    // Picks each bill's contract ID: the second-level parent if that link exists,
                    // else the first-level parent, else 0. E.g. parent 7 whose own parent is 3
                    // gives 3; with no second link it gives 7.
                    var arrayOfID = new int[result.Count];
                    for (int i = 0; i < result.Count; i++)
                    {
                        if (result[i]?.GenericDoc?.RefDoc?.ParentDoc?.RefDoc != null)
                            arrayOfID[i] = result[i].GenericDoc.RefDoc.ParentDoc.RefDoc.ParentDoc.ID;
                        else
                            arrayOfID[i] = result[i].GenericDoc?.RefDoc?.ParentDoc?.ID ?? 0;
                    }
                    // A single IN query fetches every needed contract; repeated IDs and zeros go
                    // into the list as they are.
                    var conditionStr = $"Select c From CContract c where {Condition.MakeIn("c.ID", string.Join(", ", arrayOfID))}";
                    var contracts = await dbs.GetListAsync<ITTMSContract>(conditionStr);
                    var temp = contracts.Where(c => c.ContractAmount > 0 && c.PersonSide.Name != null);

                    _ = temp?.Count();
                    // Uses the same chain rule as the ID array; a bill with no matching contract
                    // gets null.
                    foreach (var contact in result)
                    {
                        if (contact.GenericDoc?.RefDoc?.ParentDoc?.RefDoc != null)
                            contact.ContractObj = contracts.FirstOrDefault(c => c.ID == (contact.GenericDoc?.RefDoc?.ParentDoc?.RefDoc?.ParentDoc?.ID ?? 0));
                        else
                            contact.ContractObj = contracts.FirstOrDefault(c => c.ID == (contact.GenericDoc?.RefDoc?.ParentDoc?.ID ?? 0));
                    }
                }

            }

            // SubSbID is a comma-separated list of person IDs. Results come grouped in that ID
            // order, e.g. "4,9" gives person 4's bills, then person 9's. A repeated ID repeats its
            // bills, and an empty or non-numeric part makes Convert.ToInt32 throw.
            if (SubSbID?.Length > 0)
                result = SubSbID.Split(',').SelectMany(x => result.Where(y => y.ContractObj?.PersonSide?.ID == Convert.ToInt32(x))).ToList();

            return result;
        }

        /// <summary>
        /// Blocks the calling thread until the async version completes.
        /// </summary>
        public static IList<CTTMSContractIn> GetListFull(DBSession dbs, string hql, string SubSbID = null, int ContractID = 0)
        {
            return GetListFullAsync(dbs, hql, SubSbID, ContractID).GetAwaiter().GetResult();
        }
    }
}
