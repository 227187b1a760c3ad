/*
 * Describes an object whose amounts can be held in another currency. It carries a multi-currency
 * flag, the chosen currency with its symbol and read-only rate, an agreed rate kept as a string,
 * and debit and credit amounts in that currency.
 */
using System.Collections.Generic;

namespace Solvorio.Kernel
{
    public interface ICurrencyable
    {
	    bool HasMultiCurrency { get; set; }
	    string CurrencyType { get; set; }

	    List<ECurrency> CurrencyTypeList { get; }
	    ECurrency CurrentCurrency { get; set; }
	    string CurrencyAgreementRate { get; set; }

	    bool ValidateCurrency();
	    double DebitCurrencyAmount { get; set; }
	    double CreditCurrencyAmount { get; set; }
	    string CurrentCurrencySymbol { get; set; }
	    double CurrentCurrencyRate { get; }
    }
}
