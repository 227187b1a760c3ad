/*
 * Rent tax record tied to a CTTMSRental contract: counterparty, address and registration details
 * are read through the Rental reference and come back null, or 0 for PartnersCount, when no
 * contract is set. PaymentSubject drives the event label and whether the record counts as
 * returned.
 */
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public partial class CTTMSRent : CTTMSBase, ILoggable
    {

        /// <summary>
        /// Read from the contract and assignments are ignored, so set Rental to change the
        /// counterparty.
        /// </summary>
        public override IPerson Person { get { return this.Rental?.Person; } set { } }

        #region override base

        public override ETTMSChapter TTMSChapterType { get { return ETTMSChapter.Rent; } }
        /// <summary>
        /// Unlike sales and purchases, no discount or other toll enters the total: Amount 1000, Tax
        /// 90 and Toll 10 give 1100.
        /// </summary>
        public override double Total { get { return this.Amount + this.Tax + this.Toll; } }

		
        /// <summary>
        /// Any PaymentSubject outside the four listed gives null.
        /// </summary>
        public override string EventText
        {
            get
            {
                if (this.PaymentSubject == ECTTMSPaymentSubject.Rent)
                    return "اجاره";
                else if (this.PaymentSubject == ECTTMSPaymentSubject.RentBack)
                    return "استرداد اجاره";
                else if (this.PaymentSubject == ECTTMSPaymentSubject.Deposit)
                    return "وديعه";
                else if (this.PaymentSubject == ECTTMSPaymentSubject.DepositBack)
                    return "استرداد وديعه";
                else
                    return null;
            }
        }
        private bool isReturned { get; set; }
        /// <summary>
        /// True only for RentBack and DepositBack; the setter ignores its value.
        /// </summary>
        public override bool IsReturned { get { return this.PaymentSubject == ECTTMSPaymentSubject.RentBack || this.PaymentSubject == ECTTMSPaymentSubject.DepositBack; } set { } }
        #endregion override base

        #region Rental Members
        public string ContractNo { get { return this.Rental?.ContractNo; } } 
        public string ContractDate { get { return this.Rental?.ContractDate; } }
        public int PartnersCount { get { return this.Rental?.PartnersCount ?? 0; } }
        public string BuildingUsageType { get { return this.Rental?.BuildingUsageType; } }
        public string MachineType { get { return this.Rental?.MachineType; } }
        public string ContractTypeTitle { get { return this.Rental?.ContractTypeTitle; } }
        public string KarbariTypeTitle { get { return this.Rental?.KarbariTypeTitle; } }
        public string State { get { return this.Rental?.State; } }
        public string City { get { return this.Rental?.City; } }
        public string Address { get { return this.Rental?.Address; } }
        public string BuildingID { get { return this.Rental?.BuildingID; } }
        public string PartRegistration { get { return this.Rental?.PartRegistration; } }
        public string MainRegistedPlak { get { return this.Rental?.MainRegistedPlak; } }
        public string SubRegistedPlak { get { return this.Rental?.SubRegistedPlak; } }
        public string PostalCode { get { return this.Rental?.PostalCode; } }
        public string Tel { get { return this.Rental?.Tel; } }
        public string TelCode { get { return this.Rental?.TelCode; } }
        public ECTTMSPaymentSubject PaymentSubject { get; set; }
        /// <summary>
        /// The label is the enum description of PaymentSubject.
        /// </summary>
        public string PaymentSubjectTitle { get { return CalrenorOther.GetEnumDescription<ECTTMSPaymentSubject>(this.PaymentSubject); } }
        public string RentSideTypeTitle { get { return this.Rental?.RentSideTypeTitle; } }
        public CTTMSRental Rental { get; set; }
        #endregion Rental Members

        #region static part
        /// <summary>
        /// New rent records default to a rent payment with PayTaxToll off.
        /// </summary>
        public static CTTMSRent NewTTMS()
        {
            return new CTTMSRent() { PaymentSubject = ECTTMSPaymentSubject.Rent, PayTaxToll = false };
        }

        #endregion


        #region Methods

        /// <summary>
        /// Throws unless the source is a rent record. The copy shares the same CTTMSRental object
        /// rather than cloning it.
        /// </summary>
        public override void CopyInformationFrom(CTTMSBase oldRent)
        {
            //---check parameter---//
            var rent = oldRent as CTTMSRent;
            if (rent == null)
                throw new CException("ابجكت از نوع اجاره نمي باشد");

            this.Rental = rent.Rental;
            this.PaymentSubject = rent.PaymentSubject;
            base.CopyInformationFrom(rent);
        }

		#endregion Methods
			
		#region Event of Class

        /// <summary>
        /// Requires a contract and a non-zero Amount; Save below does not run this check.
        /// </summary>
        public void Validate(DBSession xDbs)
        {
            if (this.Rental == null)
                throw new CException("لطفا اجاره نامه را انتحاب كنيد".Translate());
            if (this.Amount == 0)
                throw new CException("مبلغ  را وارد كنيد".Translate());
        }
        private void PreSave(DBSession xDbs)
        {
        }
        public override void Save(DBSession xDbs)
        {
            PreSave(xDbs);
            base.Save(xDbs);
        }
        #endregion Event of Class

        #region ILoggable Members
        public virtual string LogSystem { get { return "TaxBook"; } }
        public virtual string LogDocTitle { get { return "TTMS-" + this.TTMSChapterTitle; } }
        public string LogDocDate { get { return this.DocDate; } }
        public virtual long LogDocNo { get { return this.DocNo; } }
        /// <summary>
        /// With no contract both looked-up parts are null and only the fixed label text remains.
        /// </summary>
        public override string LogDescription { get { return this.ContractTypeTitle + " - شماره قرارداد: " + this.ContractNo; } }
        #endregion ILoggable Members
    }
}
