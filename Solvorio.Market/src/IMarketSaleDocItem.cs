/*
 * One line of a market sale document: a good id with unit, making, benefit, commission and
 * discount amounts, plus read-only pure, total, tax and tax-inclusive amounts.
 */
using Solvorio.Good;
using System.ComponentModel;

namespace Solvorio.Market
{

    public interface IMarketSaleDocItem : IGoodDocRefItem, INotifyPropertyChanged
    {
        int GoodID { get; set; }

        double InputQtyForBinding { set; get; }

        double UnitAmount { get; set; }

        double MakingAmount { get; set; }

        double BenefitAmount { get; set; }

        double CommissionAmount { get; set; }

        double PureAmount { get; }

        double Amount { get; }

        double DiscountAmount { get; set; }

        double TaxAndTollAmount { get; }

        double AmountWithTax { get; }

        void CalcTotalTaxAmount();
    }

}
