/*
 * Defines currency source and rate-type enums, plus extension methods that route amount formatting
 * and tolerance comparisons to CurrencyUtility and CKernelMgr.
 */
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System.ComponentModel;
using System.Dynamic;

namespace Solvorio.Kernel
{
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
        /// Formats the amount using the object's own current currency and rate, so callers need not
        /// pass them.
        /// </summary>
        public static string CurrencyAmountText(this ICurrencyable currencyable, double amount, bool withBaseCurrency)
        {
            return CurrencyUtility.AmountText(currencyable.CurrentCurrency, amount, withBaseCurrency, currencyable.CurrentCurrencyRate);
        }

        // Receiver forms of CKernelMgr's comparisons within the tolerance, as the inventory calls them.
        public static bool IsGreater(this double a, decimal b) => CKernelMgr.IsGreater(a, b);
        public static bool IsGreater(this decimal a, decimal b) => CKernelMgr.IsGreater(a, b);
    }
}
