/*
 * Holds a real-estate pre-sale record: contract number, date and type, property location and
 * registration plate, use type, payment date and counterparty side. NewTTMS gives a new record its
 * defaults, and Validate must pass before the record is stored. CopyInformationFrom carries the
 * property details over from an earlier pre-sale. The ILoggable members describe the record by
 * contract-type title and contract number.
 */
using Solvorio.Common;
using Solvorio.Resource;
using System.Text;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Real-estate pre-sale record; its total is the plain amount, with no taxes added.
    /// </summary>
    public partial class CTTMSEstateActivity : CTTMSBase, ILoggable
    {
        public override ETTMSChapter TTMSChapterType
        {
            get
            {
                return ETTMSChapter.EstateActivity;
            }
        }
        /// <summary>
        /// Taxes are not added even when PayTaxToll is set; for example, Amount 5000 gives Total
        /// 5000.
        /// </summary>
        public override double Total { get { return Amount; } }

        public override string EventText
        {
            get
            {
                // Normal and returned pre-sales get different labels, chosen only by IsReturned.
                if (IsReturned == false)
                    return "پيش فروش عادي";
                else
                    return "پيش فروش برگشتي";
            }
        }

        public string ContractNo { get; set; }

        public string ContractDate { get; set; }

        public ECTTMSEstateActivityContractType ContractType { get; set; }
        public string ContractTypeTitle
        {
            get
            {
                // Shows the enum's description text rather than its raw name.
                return GetEnumDescription(typeof(ECTTMSEstateActivityContractType), ContractType);
            }
        }

        public string State { get; set; }

        public string City { get; set; }

        public string Address { get; set; }

        /// <summary>
        /// Stored as free text; Validate only requires it to be non-empty.
        /// </summary>
        public string RegistedPlak { get; set; } // imp:پلاك ثبتي

        public ECTTMSEstateActivityKarbariType KarbariType{ get; set; }
        public string KarbariTypeTitle
        {
            get
            {
                return GetEnumDescription(typeof(ECTTMSEstateActivityKarbariType), KarbariType);
            }
        }

        public string PaymentDate { get; set; }

        /// <summary>
        /// Records which side the counterparty is on, separate from the Person reference copied in
        /// CopyInformationFrom.
        /// </summary>
        public ECTTMSPersonSideType PersonSideType { get; set; }

        /// <summary>
        /// Checks fields in this order and throws on the first failure. The address must be at
        /// least 10 characters, and Amount only has to be non-zero, so negative amounts pass.
        /// </summary>
        public void Validate(DBSession xDbs)
        {

            // The contract date is checked before the contract number, so a record missing both
            // reports the date first.
            if (!CalrenorDateTime.ValidDate(ContractDate))
                throw new CException(ResourceMgr.Instance().GetString("تاريخ قرارداد را وارد كنيد"));

            if (Empty(ContractNo))
                throw new CException(ResourceMgr.Instance().GetString("شماره قرارداد را وارد كنيد"));


            if (Empty(State))
                throw new CException(ResourceMgr.Instance().GetString("استان را وارد كنيد"));

            if (Empty(City))
                throw new CException(ResourceMgr.Instance().GetString("شهر را وارد كنيد"));

            // Length counts every character, spaces included. For example, a 9-character address
            // fails and a 10-character one passes.
            if (Empty(Address) || Address.Length < 10)
                throw new CException(ResourceMgr.Instance().GetString("ادرس را وارد كنيد"));

            if (Empty(RegistedPlak))
                throw new CException(ResourceMgr.Instance().GetString("پلاك ثبتي را وارد كنيد"));
            if (!CalrenorDateTime.ValidDate(PaymentDate))
                throw new CException(ResourceMgr.Instance().GetString("تاريخ پرداخت را وارد كنيد"));
            // Amount is compared exactly with zero, so any non-zero value passes, however small.
            if (Amount == 0)
                throw new CException(ResourceMgr.Instance().GetString("مبلغ را وارد كنيد"));
        }

        /// <summary>
        /// Delegates straight to the base save with no extra step before it.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            base.Save(xDbs);
        }
 
        public virtual string LogSystem
        {
            // The log system is this type's name rather than the TaxBook value the contract bills
            // use.
            get { return "CTTMSEstateActivity"; }
        }



        public virtual string LogDocTitle
        {
            // The resource-translated chapter title is prefixed with TTMS-.
            get { return "TTMS-" + ResourceMgr.Instance().GetString(TTMSChapterTitle); }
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
                // For example, a contract-type title T and contract number 12 give T followed by
                // the Persian contract-number label and 12.
                return ContractTypeTitle + " - شماره قرارداد: " + ContractNo;
            }

        }
        /// <summary>
        /// Defaults a new record to a normal contract, residential use and a purchaser
        /// counterparty.
        /// </summary>
        public static CTTMSEstateActivity NewTTMS()
        {
            // PayTaxToll takes the kernel default here, although Total ignores taxes.
            CTTMSEstateActivity result = new CTTMSEstateActivity()
            {
                ContractType = ECTTMSEstateActivityContractType.Normal,
                KarbariType = ECTTMSEstateActivityKarbariType.Maskoni,
                PersonSideType = ECTTMSPersonSideType.Purchaser,
                PayTaxToll = CKernelMgr.Instance().HasDocDefaultTax
            };
            return result;
        }
        /// <summary>
        /// Copies the property and contract details and the counterparty from an earlier pre-sale,
        /// then the base fields.
        /// </summary>
        public override void CopyInformationFrom(CTTMSBase oldObj)
        {
            // A null argument or any other record type fails the cast and throws.
            CTTMSEstateActivity oldCasted = oldObj as CTTMSEstateActivity;
            if (oldCasted==null)
                throw new CException("ابجكت از نوع پيش فروش املاك نمي باشد");

            Address= oldCasted.Address;
            City = oldCasted.City;
            ContractDate = oldCasted.ContractDate;
            ContractNo = oldCasted.ContractNo;
            ContractType = oldCasted.ContractType;
            KarbariType = oldCasted.KarbariType;
            PersonSideType= oldCasted.PersonSideType;
            PaymentDate =oldCasted.PaymentDate;
            RegistedPlak = oldCasted.RegistedPlak;
            State = oldCasted.State;
            // The counterparty is copied directly here, because this type does not derive Person
            // from a contract.
            Person = oldCasted.Person;
            // The base copy runs last, after the pre-sale fields.
            base.CopyInformationFrom(oldCasted);
        }

  
  

    }
}
