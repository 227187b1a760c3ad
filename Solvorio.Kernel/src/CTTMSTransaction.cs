/*
 * Shared base for sale and purchase records, adding a net total, a display name and validation
 * that collects every problem before throwing once.
 */
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    public class CTTMSTransaction : CTTMSBase
    {
        public bool IsViaAgent { get; set; }
        public bool IsSumTotal { get; set; }
        /// <summary>
        /// Discount is subtracted and taxes added: 1000 - 100 + 90 + 10 + 5 = 1005.
        /// </summary>
        public override double Total { get { return this.Amount - this.AmountOfDiscount + this.Tax + this.Toll + this.OtherToll; } }
        public string Name { get { return this.TTMSChapterTitle + " - " + (CalrenorOther.Empty(this.BillDate) ? null : "تاريخ: " + this.BillDate) + (CalrenorOther.Empty(this.BillNo) ? null : "شماره: " + this.BillNo) + (CalrenorOther.Empty(this.PersonName) ? null : "طرف معامله: " + this.PersonName); } }
        /// <summary>
        /// Records flagged IsNotForReport skip validation entirely; earlier exceptions are cleared
        /// first. BillDate is compared to DocDate as text, so the order is right only when both
        /// share one format. Summary records (IsSumTotal) skip the per-bill checks, and an Amount
        /// of 0 always fails.
        /// </summary>
        public virtual void Validate()
        {
            if (this.IsNotForReport) return;
            ValidationExceptions?.Clear();
            if (!CalrenorDateTime.ValidDate(this.DocDate))
                AddValidationException("تاريخ سند معتبر نيست".Translate());
            else if (CalrenorDateTime.ValidDate(this.BillDate) && this.BillDate.CompareTo(this.DocDate) > 0)
                AddValidationException("تاریخ صورتحساب بعد از تاريخ سند مجاز نيست".Translate());

            if (!this.IsSumTotal)
            {
                if (!CalrenorDateTime.ValidDate(this.BillDate))
                    AddValidationException("تاريخ صورتحساب معتبر نيست".Translate());
                if (this.Person == null)
                    AddValidationException("خريدار مشخص نيست".Translate());
                if (CalrenorOther.Empty(this.TTMSGoodTitle))
                    AddValidationException("کالا مشخص نيست".Translate());
                if (this.GoodType == ECTTMSGoodType.Undefined)
                    AddValidationException("نوع كالا مشخص نيست".Translate());
            }

            if (this.Amount == 0)
                AddValidationException("مبلغ مشخص نيست".Translate());

            ThrowValidatoinExceptionIfExists();
        }

    }
}
