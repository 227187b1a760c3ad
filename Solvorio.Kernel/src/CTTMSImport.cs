/*
 * Holds an import bill whose returned state comes from its purchase type. Totals in three amount
 * bases add tax and tolls to the office amount and subtract the discount. PreSave runs before the
 * NHibernate save and update hooks and before the explicit Save. NewTTMS gives a new import its
 * defaults, and CopyInformationFrom copies the import-specific fields before the base fields.
 */
using Solvorio.Common;
using NHibernate;
using NHibernate.Classic;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Kernel
{
    public partial class CTTMSImport : CTTMSImportExport, ILoggable
    {
        public override ETTMSChapter TTMSChapterType
        {
            get
            {
                return ETTMSChapter.Import;
            }
        }
        public override string EventText
        {
            get
            {
                if (IsReturned == false)
                    return "واردات عادي";
                else
                    return "واردات برگشتي";
            }
        }
 
        /// <summary>
        /// E.g. office amount 2000, Tax 180, Toll 20, OtherToll 0, discount 100 gives 2100; the
        /// currency totals use the same formula on their own fields.
        /// </summary>
        public override double Total { get { return AmountAccordingOffice + Tax + Toll + OtherToll- AmountOfDiscount; } }
        public override double TotalCurrency { get { return AmountAccordingOfficeCurrency + TaxCurrency + TollCurrency + OtherTollCurrency - AmountOfDiscountCurrency ; } }
        public override double TotalCurrencyRial { get { return AmountAccordingOfficeCurrencyRial + TaxCurrencyRial + TollCurrencyRial + OtherTollCurrencyRial- AmountOfDiscountCurrencyRial; } }


        #region ....nhibernate....

        public ECTTMSImportPurchaseType ImportPurchaseType { get; set; }
        public string ImportPurchaseTypeTitle
		{
			get
			{
                return GetEnumDescription(typeof(ECTTMSImportPurchaseType), ImportPurchaseType);
			}
		}
        /// <summary>
        /// True only for BackPurchaseWithoutCustomsDeclaration; assigned values are discarded, so
        /// EventText follows ImportPurchaseType.
        /// </summary>
        public override bool IsReturned
        {
            get => ImportPurchaseType == ECTTMSImportPurchaseType.BackPurchaseWithoutCustomsDeclaration ;
            set { }
        }

        /// <summary>
        /// PreSave runs before the base update hook, so its changes are in place when the base
        /// decides the veto.
        /// </summary>
        public override LifecycleVeto OnUpdate(ISession s)
        {
            PreSave();
            return base.OnUpdate(s);
        }

        /// <summary>
        /// Same order as OnUpdate for the first save.
        /// </summary>
        public override LifecycleVeto OnSave(ISession s)
        {
            PreSave();
            return base.OnSave(s);
        }


        /// <summary>
        /// PreSave also runs on an explicit save through a DBSession, before base.Save.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            PreSave();
         

            base.Save(xDbs);
        }



        #endregion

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
            get {  return DocDate; }
        }

        public virtual long LogDocNo
        {
            get { return DocNo; }
        }
        /// <summary>
        /// Purchase type title and good title, separated by a tab.
        /// </summary>
        public override string LogDescription
        {
            get
            {
                return ImportPurchaseTypeTitle + "\t" + TTMSGoodTitle;
            }
        }

        /// <summary>
        /// A new import starts as a plain Import of OtherGoods, with PayTaxToll from the kernel
        /// default.
        /// </summary>
        public static CTTMSImport NewTTMS()
        {
            return new CTTMSImport()
            {
                ImportPurchaseType = ECTTMSImportPurchaseType.Import,
                GoodType = ECTTMSGoodType.OtherGoods,
                PayTaxToll = CKernelMgr.Instance().HasDocDefaultTax
            };
        }
        public override void CopyInformationFrom(CTTMSBase oldImport)
        {
            // Only another CTTMSImport is accepted; anything else, including null, throws.
            CTTMSImport oldCasted = oldImport as CTTMSImport;
            if (oldCasted == null)
                throw new CException("ابجكت از نوع واردات نمي باشد");

            Person = oldCasted.Person;
            GoodType = oldCasted.GoodType;
            TTMSGoodCode =oldCasted.TTMSGoodCode;
            TTMSGoodTitle =oldCasted.TTMSGoodTitle;
            AmountAccordingLicence = oldCasted.AmountAccordingLicence;
            CuretageDate = oldCasted.CuretageDate;
            CuretageNO =oldCasted.CuretageNO;
            DeliverAddress =oldCasted.DeliverAddress;
            EvaluationCustomsCode =oldCasted.EvaluationCustomsCode;
            ImportPurchaseType =oldCasted.ImportPurchaseType;
            InputOutputCustomsCode =oldCasted.InputOutputCustomsCode;
            LCDate = oldCasted.LCDate;
            LCNO = oldCasted.LCNO;
            // Base fields are copied after the import-specific ones.
            base.CopyInformationFrom(oldCasted);
        }


    }
}
