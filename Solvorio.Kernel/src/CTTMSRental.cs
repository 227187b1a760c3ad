/*
 * Persistent rent contract that CTTMSRent records point to, holding the parties, property location
 * and registration, rent and deposit figures and the accounts to post to. Save runs Validate and
 * then persists through the base class. GetList loads every contract, and NewTTMS gives a contract
 * with default type, usage and side.
 */
using System.Collections.Generic;
using Solvorio.Common;
using NHibernate;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public class CTTMSRental : CPersistable,  ILoggable
    {
	
		#region Members

        public string ContractNo { get; set; }
        public string ContractDate { get; set; }
        public int PartnersCount { get; set; }
        public string BuildingUsageType { get; set; }
        public string MachineType { get; set; }
        public string Comment { get; set; }
        public ECTTMSRentContractType ContractType { get; set; }
        /// <summary>
        /// Each title here is the enum description of the stored value.
        /// </summary>
        public string ContractTypeTitle { get { return CalrenorOther.GetEnumDescription(typeof(ECTTMSRentContractType), this.ContractType); } }
        public ECTTMSRentKarbariType KarbariType { get; set; }
        public string KarbariTypeTitle { get { return CalrenorOther.GetEnumDescription(typeof(ECTTMSRentKarbariType), this.KarbariType); } }
        public string BeginRentDate { get; set; }
        public string EndRentDate { get; set; }
        public double Deposit { get; set; }
        public double RentAmount { get; set; }
        public string State { get; set; }
        public string City { get; set; }
        public string Address { get; set; }
        public string BuildingID { get; set; }
        public string PartRegistration { get; set; }
        public string MainRegistedPlak { get; set; }
        public string SubRegistedPlak { get; set; }
        public string PostalCode { get; set; }
        public string Tel { get; set; }
        public string TelCode { get; set; }
        public ECTTMSRentSideType RentSideType { get; set; }
        public string RentSideTypeTitle { get { return CalrenorOther.GetEnumDescription(typeof(ECTTMSRentSideType), this.RentSideType); } }
        public IPerson Person { get; set; }
        /// <summary>
        /// Null when no Person is set.
        /// </summary>
        public CSubSb SubSb { get { return this.Person?.SubSb; } }
        public string PersonName { get { return this.Person?.Name; } }
        public CAccount RentAccount { get; set; }
        public CAccount RentDepositAccount { get; set; }
        public CSubSb RentItemSubSb { get; set; }
        /// <summary>
        /// Display text joining contract number, date, usage title and person name; null parts
        /// become empty text.
        /// </summary>
        public string Title { get { return "ش قرارداد: " + this.ContractNo + " - تاريخ: " + this.ContractDate + " - " + this.KarbariTypeTitle + " - " + this.PersonName; } }
			
        #endregion
		
		#region Event of Class

        /// <summary>
        /// Throws at the first failed rule. RentAccount is required unless in mini mode, and the
        /// renter check reads RentAccount.HasSubSb only in full mode, where the line before has
        /// already ruled out a null account. A renter contract whose RentAccount has HasSubSb set
        /// also needs RentItemSubSb.
        /// </summary>
        public void Validate(DBSession xDbs)
        {
            if (this.Person == null)
                throw new CException("لطفا شخص طرف معامله را انتحاب كنيد".Translate());
            if (!CalrenorDateTime.ValidDate(this.ContractDate))
                throw new CException("تاريخ قرارداد را وارد كنيد".Translate());
            if(CalrenorOther.Empty(this.ContractNo))
                throw new CException("شماره قرارداد را وارد كنيد".Translate());
            if (!AppConfig.Instance(false).UseTaxBookMini && this.RentAccount == null)
                throw new CException("معين اجاره را وارد كنيد".Translate());
            if (this.RentSideType == ECTTMSRentSideType.Renter && AppConfig.Instance(false).UseTaxBookMini == false && this.RentAccount.HasSubSb && this.RentItemSubSb == null)
                throw new CException("لطفا تفصيلي مورد اجاره را انتحاب كنيد".Translate());
            // Location and registration fields are required for every usage type except
            // VasaielNaghlie and Machinery.
            if (this.KarbariType != ECTTMSRentKarbariType.VasaielNaghlie && this.KarbariType != ECTTMSRentKarbariType.Machinery)
            {
                if (CalrenorOther.Empty(this.State))
                    throw new CException("استان را وارد كنيد".Translate());
                if (CalrenorOther.Empty(this.City))
                    throw new CException("شهر را وارد كنيد".Translate());
                if (CalrenorOther.Empty(this.Address))
                    throw new CException("ادرس را وارد كنيد".Translate());
                if (CalrenorOther.Empty(this.MainRegistedPlak))
                    throw new CException("پلاك ثبتي اصلي را وارد كنيد".Translate());
                if (CalrenorOther.Empty(this.SubRegistedPlak))
                    throw new CException("پلاك ثبتي فرعي را وارد كنيد".Translate());
                if (CalrenorOther.Empty(this.PartRegistration))
                    throw new CException("بخش ثبتي را وارد كنيد".Translate());
            }
        }
        private void PreSave(DBSession xDbs)
        {
        }
        /// <summary>
        /// Validate runs first, so an invalid contract throws before anything is written.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            this.Validate(xDbs);
            PreSave(xDbs);
            base.Save(xDbs);
        }
        #endregion Event of Class

        #region static part
        /// <summary>
        /// Opens its own DBSession, loads every contract with an unfiltered HQL query, closes the
        /// session and returns the list.
        /// </summary>
        public static IList<CTTMSRental> GetList()
        {
            var xDbs = new DBSession(false, true);
            IList<CTTMSRental> list = xDbs.Session.CreateQuery(@"from CTTMSRental ").List<CTTMSRental>();
            xDbs.Close();
            return list;
        }
        /// <summary>
        /// Defaults: Official contract, Maskoni usage, Landlord side.
        /// </summary>
        public static CTTMSRental NewTTMS()
        {
            return new CTTMSRental
            {
                ContractType = ECTTMSRentContractType.Official,
                KarbariType = ECTTMSRentKarbariType.Maskoni,
                RentSideType = ECTTMSRentSideType.Landlord
            };
        }
        #endregion static part

        #region ILoggable Members
        public virtual string LogSystem { get { return "CTTMSRental"; } }
        public virtual string LogDocTitle { get { return "قرارداد اجاره نامه".Translate(); } }
        /// <summary>
        /// Contracts log no document date, and the log number is the persisted ID.
        /// </summary>
        public string LogDocDate { get { return null; } }
        public virtual long LogDocNo { get { return this.ID; } }
        public override string LogDescription { get { return this.ContractTypeTitle + " - شماره قرارداد: " + this.ContractNo; } }
        #endregion ILoggable Members
    }
}
