using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System.ComponentModel;
using System.Dynamic;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Values are stored as integers in ledger items and rate JSON, so reordering or inserting
    /// members changes the meaning of saved data.
    /// </summary>
    public enum ECurrency
    {
        /// <summary>
        /// None stays 0 so an unset currency reads as no currency.
        /// </summary>
        None = 0,
        Rial,
        Dollar,
        [Description("Euro")]
        UnitedEuro,
        Rupee,
        [Description("Uae Dirham")]
        DirhamEmarati,
        [Description("Turk Lir")]
        TurkLira
    }

    public enum ECurrencySource
    {
        None = 0,
        Base = 1,
        InvoiceDollar = 2,
        Rate = 3
    }
    public enum ECurrencyRateType
    {
        Normal = 0,
        ExchangedPeriodStart = 1,
        ExchangedPeriodConv = 2
    }

    public static class CalrenorExtensionMethods
    {
        /// <summary>
        /// The amount is formatted with the item's own currency and rate.
        /// </summary>
        public static string CurrencyAmountText(this ICurrencyable currencyable, double amount, bool withBaseCurrency)
        {
            return CurrencyUtility.AmountText(currencyable.CurrentCurrency, amount, withBaseCurrency, currencyable.CurrentCurrencyRate);
        }
    }
}
