using Solvorio.Common;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Shared amounts for contract progress bills. The confirmed bill amount is stored in the base
    /// Amount.
    /// </summary>
    public partial class CTTMSContracting : CTTMSBase
    {
        public string ContractBillConfrimDate { get; set; } // imp:تاريخ تاييد صورت وضعيت توسط كارفرما

        //مجموع دستمزد پيش بيني شده در صورت وضعيت عملکرد پيمانکار.
        public double ConfimedBillAmount
        {
            get { return Amount; }
            set { Amount = value; }
        }
        /// <summary>
        /// Returned bills carry negative signed amounts, so adding the signed values of normal and
        /// returned bills gives the net.
        /// </summary>
        public double ConfimedBillAmountSigned
        {
            get { return IsReturned ? (ConfimedBillAmount * -1) : ConfimedBillAmount; }
        }
        public double DeductibleSigned
        {
            get { return IsReturned ? (Deductible * -1) : Deductible; }
        }
        /// <summary>
        /// Net amount: the confirmed bill amount minus Deductible only. Insure, PerformanceDeposit,
        /// Alalhesab and OtherDeductions are not subtracted here.
        /// </summary>
        public double ConfimedPureBillAmountSigned
        {
            get { return IsReturned ? (ConfimedPureBillAmount * -1) : ConfimedPureBillAmount; }
        }
        //میزان بیمه کارفرما در صورت تائید حسابرس
        public double Insure { get; set; }
        //میزان ودیعه حسن انجام کار در صورت تائید حسابرس
        public double PerformanceDeposit { get; set; }
        //میزان این صورت حسابالحساب در صورت تائید حسابرس
        public double Alalhesab { get; set; }
        //سایر کسورات در صورت تائید حسابرس
        public double OtherDeductions { get; set; }
        //کسورات (بیمه - پیش دریافت و ...) IMP
        public double Deductible { get; set; }
        //مبلغ خدمات خالص
        public double ConfimedPureBillAmount
        {
            get { return ConfimedBillAmount - Deductible; }
        }

        #region TAX, TOLL, other Toll
        public double TaxTollOtherToll { get { return Tax + Toll + OtherToll; } }
        #endregion

        #region account
        public CAccount PreReciveAccount { get; set; }
        public CAccount PrePayAccount { get; set; }
        public CAccount InsureAccount { get; set; }
        public CAccount PerformanceAccount { get; set; }
        public CAccount AlalhasabAccount { get; set; }
        public CAccount OtherDeductionsAccount { get; set; }

        #endregion
    }
}
