/*
 * Holds an export bill whose returned state comes from its sale type, not from a stored flag.
 * Totals in three amount bases add tax and tolls to the office amount and subtract the discount.
 * PreSave runs before the base NHibernate save and update hooks. NewTTMS gives a new export its
 * defaults, and CopyInformationFrom copies the export-specific fields before the base fields.
 */
using Solvorio.Common;
using NHibernate;
using NHibernate.Classic;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Kernel
{
    public partial class CTTMSExport : CTTMSImportExport, ILoggable
    {
        public override ETTMSChapter TTMSChapterType
        {
            get
            {
                return ETTMSChapter.Export;
            }
        }
        public override string EventText
        {
            get
            {
                if (IsReturned == false)
                    return "صادرات عادي";
                else
                    return "صادرات برگشتي";
            }
        }
        /// <summary>
        /// E.g. office amount 1000, Tax 90, Toll 10, OtherToll 0, discount 50 gives 1050; the two
        /// currency totals follow the same formula on their own fields.
        /// </summary>
        public override double Total { get { return AmountAccordingOffice + Tax + Toll + OtherToll - AmountOfDiscount; } }
        public override double TotalCurrency { get { return AmountAccordingOfficeCurrency + TaxCurrency + TollCurrency + OtherTollCurrency - AmountOfDiscountCurrency ; } }
        public override double TotalCurrencyRial { get { return AmountAccordingOfficeCurrencyRial + TaxCurrencyRial + TollCurrencyRial + OtherTollCurrencyRial - AmountOfDiscountCurrencyRial; } }

        #region ....nhibernate....

        public ECTTMSExportSaleType ExportSaleType { get; set; }
        public string ExportSaleTypeTitle
        {
            get
            {
                return GetEnumDescription(typeof(ECTTMSExportSaleType), ExportSaleType);
            }
        }
        /// <summary>
        /// True only for BackSaleWithoutCustomsDeclaration; the setter discards values, so
        /// EventText and anything else reading IsReturned follow ExportSaleType.
        /// </summary>
        public override bool IsReturned
        {
            get => ExportSaleType == ECTTMSExportSaleType.BackSaleWithoutCustomsDeclaration;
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
        /// Sale type title and good title, separated by a tab.
        /// </summary>
        public override string LogDescription
        {
            get
            {
                return ExportSaleTypeTitle + "\t" + TTMSGoodTitle;
            }
        }

        /// <summary>
        /// A new export starts as a plain Export of OtherGoods, with PayTaxToll from the kernel
        /// default.
        /// </summary>
        public static CTTMSExport NewTTMS()
        {
            CTTMSExport result = new CTTMSExport()
            {
                ExportSaleType = ECTTMSExportSaleType.Export,
                GoodType = ECTTMSGoodType.OtherGoods,
                PayTaxToll =CKernelMgr.Instance().HasDocDefaultTax

            };
            return result;
        }
        public override void CopyInformationFrom(CTTMSBase oldImport)
        {
            // Only another CTTMSExport is accepted; anything else, including null, throws.
            CTTMSExport oldCasted = oldImport as CTTMSExport;
            if (oldCasted == null)
                throw new CException("ابجكت از نوع صادرات نمي باشد");

            Person = oldCasted.Person;
            GoodType = oldCasted.GoodType;
            TTMSGoodCode =oldCasted.TTMSGoodCode;
            TTMSGoodTitle =oldCasted.TTMSGoodTitle;
            AmountAccordingLicence = oldCasted.AmountAccordingLicence;
            CuretageDate = oldCasted.CuretageDate;
            CuretageNO =oldCasted.CuretageNO;
            DeliverAddress =oldCasted.DeliverAddress;
            EvaluationCustomsCode =oldCasted.EvaluationCustomsCode;
            ExportSaleType =oldCasted.ExportSaleType;
            InputOutputCustomsCode =oldCasted.InputOutputCustomsCode;
            LCDate = oldCasted.LCDate;
            LCNO = oldCasted.LCNO;
            // Base fields are copied after the export-specific ones.
            base.CopyInformationFrom(oldCasted);
        }

   


    }
}
