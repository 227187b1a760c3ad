/*
 * Holds a document's chosen currency and derives its labels and exchange rates through
 * CurrencyUtility. Setting the symbol selects CurrentCurrency, while reading it recomputes from
 * CurrentCurrency. SystemRate depends on DocDate, so DocDate should be set first.
 */
using Solvorio.Common;
using System;
using Solvorio.Resource;

namespace Solvorio.Kernel.Currency
{
    [Serializable]
    public class CurrencyPickerType
    {
        public int CurrentCurrencyNumber => (int)CurrentCurrency;
        public ECurrency CurrentCurrency { get; set; } = CurrencyUtility.GetBaseCurrency();
        private string currentCurrencySymbol;
        public bool IsSelected { get; set; }
        public bool IsBaseCurrency => CurrencyUtility.IsBaseCurrency(CurrentCurrency);
        public string CurrentCurrencySymbol
        {
            get { return CurrencyUtility.GetSymbolCurrency(CurrentCurrency); }
            set
            {
                currentCurrencySymbol = value;
                // An empty symbol leaves CurrentCurrency unchanged.
                if (!currentCurrencySymbol.Empty())
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol, false);
            }
        }
        public string DocDate { get; set; }
        public double SystemRate
        {
            get { return CurrencyUtility.GetCurrencyRate((string)null, CurrentCurrency, DocDate); }
        }
        public double InverseSystemRate
        {
            // A zero rate yields zero instead of dividing by zero.
            get { if (SystemRate != 0) return 1 / SystemRate; return 0; }
        }
        private double agreementRate;
        public double AgreementRate
        {
            get
            {
                return agreementRate;
            }
            set
            {
                // The base currency forces a rate of 1, checked at set time. Set CurrentCurrency
                // first: changing it later keeps the stored rate.
                agreementRate = CurrencyUtility.IsBaseCurrency(CurrentCurrency) ? 1 : value;
            }
        }
        public double InverseAgreementRate
        {
            get
            {
                if (AgreementRate != 0) return (1 / AgreementRate); return 0;
            }
            // Stores the reciprocal, so 0.5 becomes 2, unless the base-currency rule above forces
            // 1.
            set { AgreementRate = value == 0 ? 0 : (1 / value); }
        }

        public string CurrencyTitle
        {
            get { return CurrencyUtility.CurrencyTitle(CurrentCurrency).Translate(); }
        }
        public string CurrencySymbolText
        {
            get { return CurrentCurrencySymbol + " " + CurrencyTitle; }
        }
        public string RateTitle => 
        CurrentCurrencySymbol+ ": " + CurrencyUtility.RateForUI(CurrentCurrency, agreementRate > 0 ? agreementRate : (double?)SystemRate);
    }
}
