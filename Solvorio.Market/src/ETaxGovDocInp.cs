using System.ComponentModel;

namespace Solvorio.Market
{
    /// <summary>
    /// The numbers skip 5 and 6, so cast only the listed values.
    /// </summary>
    public enum ETaxGovDocInp
    {
        [Description("فروش")]
        Sale = 1,

        [Description("ارز")]
        Currency = 2,

        [Description("طلا جواهر")]
        Gold = 3,

        [Description("قرارداد پيمانكاري")]
        Contract = 4,

        [Description("صادرات")]
        Export = 7,
        // Names the sale part uses
        NormalTax = Sale, ExportGoods = Export, WithTollAndTax = Gold, SaleDocWageBenefitSolitarySetting = Gold, Exclusive = Gold,
        // The contract part's: a contract bill's invoice
        System_to_System = Contract,
        // The web's sale repository: a gold document, whose items carry making, benefit and commission amounts
        Fill = Gold,
        // The tax part's: the gold pattern's making, profit and commission lines, the currency pattern's bought and
        // sold lines, and the contract pattern
        Factor = Gold, BuyAndSell = Currency, SpotSale = Contract
    }
}
