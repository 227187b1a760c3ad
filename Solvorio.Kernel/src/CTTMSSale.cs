/*
 * Sale tax record: a CTTMSTransaction in the Sale chapter, with a label chosen by IsReturned,
 * logging fields, a factory that pre-fills from the latest sale, and a copy that carries
 * counterparty and good details over from another sale.
 */
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public class CTTMSSale : CTTMSTransaction, ILoggable
    {
        #region implement CTTMSBase

        public override ETTMSChapter TTMSChapterType { get { return ETTMSChapter.Sale; } }
        public override string EventText
        {
            get
            {
                // IsReturned chooses between the normal and the returned sale label.
                if (IsReturned == false)
                    return "فروش عادي";
                else
                    return "فروش برگشتي";
            }
        }
        #endregion implement CTTMSBase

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
        /// the sale with the latest BillDate and proposes the next bill number: a stored BillNo of
        /// 41 gives 42. A blank or non-numeric BillNo leaves BillNo unset. Full mode sets no good
        /// defaults here, unlike purchases. PayTaxToll follows HasDocDefaultTax in every case.
        /// </summary>
        public static CTTMSSale NewTTMS(bool withDefaultvalues = true)
        {
            CTTMSSale s = new CTTMSSale();

            // set defaultes that are like last saved values
            if (AppConfig.Instance(false).UseTaxBookMini)
            {
                if (withDefaultvalues)
                {
                    System.Collections.ArrayList arr = DBOpr.ExecuteQuery(@"select top 1 t.GoodType, t.TTMSGoodTitle, t.BillDate, t.BillNo from TTMSBase t where t.TTMS_Type = 'Sale' order by t.BillDate desc", false);
                    if (arr != null && arr.Count > 0)
                    {
                        object[] row = arr[0] as object[];
                        s.GoodType = (ECTTMSGoodType)row[0];
                        s.TTMSGoodTitle = row[1]?.ToString() ?? "";
                        s.BillDate = row[2]?.ToString() ?? "";
                        if (row[3] != null && row[3].ToString() != "")
                        {
                            long num = 0;
                            if (long.TryParse(row[3].ToString() ?? "", out num))
                                s.BillNo = (++num).ToString() ?? "";
                        }
                    }
                }
            }

            s.PayTaxToll = CKernelMgr.Instance().HasDocDefaultTax;

            return s;
        }
        #endregion static part

        #region Methods
        /// <summary>
        /// Throws unless the source is a sale, then copies counterparty, good fields and IsSumTotal
        /// before the base copy.
        /// </summary>
        public override void CopyInformationFrom(CTTMSBase oldSale)
        {
            //---check parameter---//
            var sale = oldSale as CTTMSSale;
            if (sale == null)
                throw new CException("ابجكت از نوع فروش نمي باشد");

            this.Person = sale.Person;
            this.GoodType = sale.GoodType;
            this.TTMSGoodCode = sale.TTMSGoodCode;
            this.TTMSGoodTitle = sale.TTMSGoodTitle;
            this.IsSumTotal = sale.IsSumTotal;
            base.CopyInformationFrom(sale);

        }
        #endregion
    }
}
