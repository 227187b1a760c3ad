/*
 * Purchase tax record: a CTTMSTransaction in the Purchase chapter, with a label chosen by
 * IsReturned, logging fields, a factory that pre-fills defaults, and a copy that carries
 * counterparty and good details over from another purchase.
 */
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public class CTTMSPurchase : CTTMSTransaction, ILoggable
    {
        #region implement CTTMSBase

        public override ETTMSChapter TTMSChapterType { get { return ETTMSChapter.Purchase; } }
        public override string EventText
        {
            get
            {
                // IsReturned false gives the normal purchase label, true the returned purchase
                // label.
                if (IsReturned == false)
                    return "خريد عادي";
                else
                    return "خريد برگشتي";
            }
        }
        #endregion implement CTTMSBase

        #region Event of Class
        private void PreSave(DBSession xDbs)
        {
			bool update = IsSumTotal;
        }
        /// <summary>
        /// PreSave runs before base.Save but writes nothing to the record.
        /// </summary>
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
        public override string LogDescription { get { return this.TTMSGoodTitle; } }
        #endregion ILoggable Members
        #region static part

        /// <summary>
        /// In mini mode with defaults requested, copies GoodType, TTMSGoodTitle and BillDate from
        /// the purchase row with the latest BillDate, turning null columns into empty strings; with
        /// no purchase rows nothing is copied. In full mode with defaults, GoodType becomes
        /// OtherGoods. PayTaxToll follows HasDocDefaultTax whatever withDefaultvalues is.
        /// </summary>
        public static CTTMSPurchase NewTTMS(bool withDefaultvalues = true)
        {
			CTTMSPurchase p = new CTTMSPurchase();
			
            // set defaultes that are like last saved values
            if (AppConfig.Instance(false).UseTaxBookMini)
            {
                if (withDefaultvalues)
                {
                    System.Collections.ArrayList arr = DBOpr.ExecuteQuery(@"select top 1 t.GoodType, t.TTMSGoodTitle, t.BillDate, t.BillNo from TTMSBase t where t.TTMS_Type = 'Purchase' order by t.BillDate desc", false);
                    if (arr != null && arr.Count > 0)
                    {
                        object[] row = arr[0] as object[];
                        p.GoodType = (ECTTMSGoodType)row[0];
                        p.TTMSGoodTitle = row[1]?.ToString() ?? "";
                        p.BillDate = row[2]?.ToString() ?? "";
                    }
                }
            }
            else
            {
                if (withDefaultvalues)
                    p.GoodType = ECTTMSGoodType.OtherGoods;
            }

            p.PayTaxToll = CKernelMgr.Instance().HasDocDefaultTax;

            return p;
        }
        #endregion static part
		
        #region Methods
        /// <summary>
        /// Throws when the source is not a purchase, a null source included, since the cast then
        /// yields null. Copies counterparty, good fields and IsSumTotal, then hands the rest to the
        /// base copy.
        /// </summary>
        public override void CopyInformationFrom(CTTMSBase oldPurchase)
        {
            //---check parameter---//
            var purchase = oldPurchase as CTTMSPurchase;
            if (purchase == null)
                throw new CException("ابجكت از نوع خريد نمي باشد");

            this.Person = purchase.Person;
            this.GoodType = purchase.GoodType;
            this.TTMSGoodCode = purchase.TTMSGoodCode;
            this.TTMSGoodTitle = purchase.TTMSGoodTitle;
            this.IsSumTotal = purchase.IsSumTotal;
            base.CopyInformationFrom(purchase);

        }
        #endregion
    }
}
