/*
 * Holds an outgoing contract progress bill that reads its counterparty, title, amount, date and
 * number through Contract, while amounts, deductions and signed values come from CTTMSContracting.
 * NewTTMS builds a new record with the kernel's default tax flag, Validate checks required bill
 * fields before saving, and CopyInformationFrom fills a new bill from an earlier one. The
 * ILoggable members give the log system, title, date, number and description.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System.Text;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Outgoing contract progress bill. It always uses Contract directly, with no contract-system
    /// switch.
    /// </summary>
    public partial class CTTMSContractOut : CTTMSContracting, ILoggable
    {
        /// <summary>
        /// Derived from Contract, so assignments are ignored.
        /// </summary>
        public override IPerson Person 
        { 
            get
            {
                // Null when no contract is set, so callers must handle a missing counterparty.
                return Contract?.PersonSide;
            }
            set
            {
               //do nothing
            }
        }
        #region برای صورت وضعیت ورودی و خروجی 
        //پیش پرداخت
        public double PrePay { get; set; }
        #endregion

        public override ETTMSChapter TTMSChapterType
        {
            get
            {
                return ETTMSChapter.ContractOut_LongTime;
            }
        }

        /// <summary>
        /// Confirmed amount minus Deductible, plus Tax, Toll and OtherToll. For example, bill 2000,
        /// deductible 500 and taxes 150 give 1650.
        /// </summary>
        public override double Total { get { return ConfimedPureBillAmount + TaxTollOtherToll; } }

        public override string EventText
        {
            get
            {
                // The label depends only on IsReturned, so a normal bill and a returned bill get
                // different event texts.
                if (IsReturned == false)
                    return "صورت وضعيت عادي";
                else
                    return "صورت وضعيت برگشتي";
            }
        }

        /// <summary>
        /// The only contract slot here; the four Contract* properties below all read through it.
        /// </summary>
        public ITTMSContract Contract { get; set; }


        public string ContractTitle { get { return Contract?.Title; } }
        /// <summary>
        /// Falls back to 0 when no contract is linked, while the string properties fall back to
        /// null.
        /// </summary>
        public double ContractAmount { get { return Contract?.ContractAmount ?? 0; } }
        public string ContractDate { get { return Contract?.ContractDate; } }
        public string ContractNo { get { return Contract?.ContractNo; } }

        /// <summary>
        /// Throws on the first missing field. No report type is needed here.
        /// </summary>
        public void Validate(DBSession xDbs)
        {
            // xDbs is not read; the checks use only this record's fields.
            if (CalrenorOther.Empty(BillNo))
                throw new CException("شماره صورت وضعيت را وارد كنيد".Translate());
            if (!CalrenorDateTime.ValidDate(BillDate))
                throw new CException("تاريخ صورت وضعيت را وارد كنيد".Translate());
            // ContractBillConfrimDate is checked last, so it is reported only after the bill
            // number and bill date pass.
            if (!CalrenorDateTime.ValidDate(ContractBillConfrimDate))
                throw new CException("تاريخ تاييد صورت وضعيت توسط كارفرما را وارد كنيد".Translate());
        }

        public static CTTMSContractOut NewTTMS()
        {
            // PayTaxToll starts from the kernel-wide default and can be changed afterwards.
            return new CTTMSContractOut()
            {
                PayTaxToll = CKernelMgr.Instance().HasDocDefaultTax
            };
        }
        /// <summary>
        /// Copies contract, deductions and prepayment from an earlier outgoing bill, then the base
        /// fields. Any other record type throws.
        /// </summary>
        public override void CopyInformationFrom(CTTMSBase oldContractOut)
        {
            // The as-cast gives null both for another record type and for a null argument, so both
            // cases throw.
            CTTMSContractOut oldCasted = oldContractOut as CTTMSContractOut;
            if (oldCasted ==null)
                throw new CException("ابجكت از نوع كارفرمايي نمي باشد");

            Contract = oldCasted.Contract;
            ContractBillConfrimDate = oldCasted.ContractBillConfrimDate;
            Alalhesab = oldCasted.Alalhesab;
            Deductible = oldCasted.Deductible;
            Insure = oldCasted.Insure;
            PerformanceDeposit = oldCasted.PerformanceDeposit;
            // PrePay is the prepayment field that only outgoing bills have.
            PrePay = oldCasted.PrePay;
            OtherDeductions = oldCasted.OtherDeductions;
            // Base fields are copied after the subclass fields.
            base.CopyInformationFrom(oldCasted);
        }

        public virtual string LogSystem
        {
            get { return "TaxBook"; }
        }

        public virtual string LogDocTitle
        {
           // The chapter title is looked up through ResourceMgr with no prefix.
           get { return ResourceMgr.Instance().GetString( TTMSChapterTitle); }
        }
        public string LogDocDate
        {
            get { return DocDate; }
        }

        public virtual long LogDocNo
        {
            get { return DocNo; }
        }

        /// <summary>
        /// Returns null when Contract is null.
        /// </summary>
        public override string LogDescription
        {
            get
            {
                return Contract?.Title;
            }
        }


    }
}
