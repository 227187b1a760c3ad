/*
 * Stores a contract with a counterparty (title, number, date, amount, deposit percentages,
 * account, project) and saves it in its own session only after Validate passes. GetList merges the
 * caller's filter with a contract-type condition. CalcInsure and CalcPerformanceDeposit turn the
 * stored percentages into rounded amounts.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using NHibernate;
using NHibernate.Classic;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
	///<summary>
	///CTTMSContract کلاس
	///</summary>
	public class CTTMSContract: CPersistable, ILoggable, ITTMSContract
	{
        
		public string Title { get; set; }
		public string ContractNo { get; set; }
		public string ContractDate { get; set; }
		public double Amount { get; set; }
		/// <summary>
		/// Alias for Amount, so both names read and write the same value.
		/// </summary>
		public double ContractAmount { get { return Amount; } set { Amount = value; } }
		public double PerformancePercent { get; set; }
		public double InsurePercent { get; set; }
		public IPerson PersonSide { get; set; }
        public string PersonName { get { return PersonSide?.Name ; } }
		public CAccount ContractAccount { get; set; }
        public CProject Project { get; set; }
        public ETTMSContractType ContractType { get; set; }
        public string ContractTypeTitle
        {
            get
            {
                return CalrenorOther.GetEnumDescription(typeof(ETTMSContractType), ContractType);
            }
        }
        /// <summary>
        /// Checks run in order and throw CException at the first failure. The account is required
        /// only when UseTaxBookMini is off, and a zero amount counts as missing.
        /// </summary>
        public void Validate (DBSession xDbs)
        {
            if (CalrenorOther.Empty(Title))
                throw new CException(Resource.CalrenorExtensionMethods.Translate("موضوع قرارداد را وارد كنيد"));

            if (CalrenorOther.Empty(ContractNo))
                throw new CException(Resource.CalrenorExtensionMethods.Translate("شماره قرارداد  را وارد كنيد."));

            if (ContractAmount == 0)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("مبلغ كل قرارداد را وارد كنيد"));


            if (!CalrenorDateTime.ValidDate(ContractDate))
                throw new CException(Resource.CalrenorExtensionMethods.Translate("تاريخ قرارداد را وارد كنيد"));

            if (PersonSide == null)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("شحص طرف قرارداد را وارد كنيد"));

            if (!AppConfig.Instance().UseTaxBookMini)if (ContractAccount == null)
                throw new CException(Resource.CalrenorExtensionMethods.Translate("لطفا حساب معين را مشخص كنيد"));
        }
        /// <summary>
        /// Validation runs before base.Save, so an invalid contract throws before anything is
        /// written and the session is never committed.
        /// </summary>
        public override void Save ()
        {
            var dbs = new DBSession ( false, true);
            Validate (dbs);
            base.Save(dbs);

            dbs.Commit ();
        }

        #region Shared (Static)

        /// <summary>
        /// The caller's hql filter is merged with an equality on the numeric ContractType, so only
        /// contracts of the given type are returned.
        /// </summary>
        public static IList<CTTMSContract> GetList(ETTMSContractType contractType, string hql)
        {
            var cond = Condition.Merge
                    (hql, Condition.MakeNumeric ("{0}.ContractType", (int) contractType, true), true);
            return GetList<CTTMSContract> (cond);
        }

        #endregion

        ///<summary>
        ///New : ایجاد قرارداد جدید
        ///</summary>
        public static CTTMSContract New(ETTMSContractType contractType)
        {
            return new CTTMSContract
            {
                ContractType = contractType
            };
        }


        /// <summary>
        /// Takes a percentage of the amount, rounded to a whole number. For example, 5 percent of
        /// 1,000,000 gives 50,000. Math.Round rounds halves to even, so 2.5 becomes 2.
        /// </summary>
        public double CalcInsure(double amount)
        {
            return Math.Round(InsurePercent / 100 * amount);
        }

        public double CalcPerformanceDeposit(double amount)
        {
            return Math.Round(PerformancePercent / 100 * amount);
        }
        public virtual string LogSystem { get { return "TTMSContract"; } }
        public string LogDocTitle { get { return Resource.CalrenorExtensionMethods.Translate(("قرارداد {0}"), ContractTypeTitle); } }
        /// <summary>
        /// Has no setter and nothing here assigns it, so it is always null.
        /// </summary>
        public string LogDocDate { get ; }
        public long LogDocNo { get { return ID; } }
        public override string LogDescription { get { return Title; } }
    }
}
