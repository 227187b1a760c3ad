/*
 * Extension and static helpers for ECurrency, built on the kernel manager's settings: base
 * currency, the multi-currency switch, available currencies and digit counts. Per-document rates
 * are kept as a JSON list of key/value pairs keyed by currency name. The Write, Read and Set
 * methods round-trip that format, and GetCurrencyRate reads it first before falling back to the
 * newest stored CCurrencyRate row. Most methods short-circuit when multi-currency is off or the
 * currency is the base one, giving a rate of 1, the input unchanged or an empty list. For base
 * currencies listed in INVERSE_RATES, rates are shown inverted.
 */
using Solvorio.Common;
using Solvorio.Kernel.Currency;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Kernel
{
    public static class CurrencyUtility
    {
        public static bool IsBaseCurrency(this ECurrency currencyType)
        {
            return CKernelMgr.Instance().BaseCurrencyType.Equals(currencyType);
        }

        public static bool IsBaseCurrency(this ICurrencyable currencyable)
        {
            return CKernelMgr.Instance().BaseCurrencyType.Equals(currencyable.CurrentCurrency);
        }

        /// <summary>
        /// ECurrency.None counts as neither base nor non-base.
        /// </summary>
        public static bool IsNonBaseCurrency(this ECurrency currencyType)
        {
            return currencyType != ECurrency.None && !currencyType.IsBaseCurrency();
        }

        public static bool IsNonBaseCurrency(this ICurrencyable currencyable)
        {
            return currencyable.CurrentCurrency != ECurrency.None && !currencyable.CurrentCurrency.IsBaseCurrency();
        }

        /// <summary>
        /// Anything that is not an ECurrency, null included, becomes 0, which the ECurrency
        /// overload titles as IRR.
        /// </summary>
        public static string CurrencyTitle(this object currencyType)
        {
            return ((currencyType as ECurrency?) ?? 0).CurrencyTitle();
        }

        public static string CurrencyTitle(this ECurrency currencyType)
        {
            return ((currencyType == 0)? ECurrency.IRR : currencyType).GetEnumDescription<ECurrency>();
        }

        public static string CurrencyTitleSymbol(this ECurrency currencyType)
        {
            // Gives "symbol _ description"; only the description maps 0 to IRR, while the symbol
            // is looked up on the value as passed.
            return currencyType.GetSymbolCurrency()
                + " _ "
                + ((currencyType == 0) ? ECurrency.IRR : currencyType).GetEnumDescription<ECurrency>();
        }

        public static string CurrencyName(this ECurrency currencyType)
        {
            return currencyType.GetEnumName();
        }

        public static ECurrency GetCurrencyByTitle(string currencyTitile)
        {
            var xEnum = CalrenorOther.EnumToTextValue<ECurrency>().FirstOrDefault(c => c.Text.CalrenorEqual(currencyTitile));
            // An unmatched title, or a Value that is not an ECurrency, yields None.
            return xEnum?.Value as ECurrency? ?? ECurrency.None;
        }
        public static ECurrency GetCurrencyByName(string name)
        {
            // Only exact enum names pass IsDefined, so an unknown name returns None instead of
            // letting Enum.Parse throw.
            if (!System.Enum.IsDefined(typeof(ECurrency), name))
                return ECurrency.None;
            return (ECurrency)System.Enum.Parse(typeof(ECurrency), name);
        }

        public static string GetSymbolCurrency(this ECurrency currency)
        {
            return currency.GetEnumSymbol<ECurrency>();
        }

        public static ECurrency GetBaseCurrency()
        {
            return CKernelMgr.Instance().BaseCurrencyType;
        }

        /// <summary>
        /// Base currencies for which rates are displayed as their inverse.
        /// </summary>
        public static List<ECurrency> INVERSE_RATES = new List<ECurrency>() { ECurrency.USD, ECurrency.EUR, ECurrency.CAD };

        public static bool ShowReverseRate
        {
            get
            {
                return INVERSE_RATES.Contains(GetBaseCurrency());
            }
        }
        public static double NormalizeRate(double rate)
        {
            // Without reverse display the rate becomes a whole number: -1234.7 becomes 1234.
            if (!ShowReverseRate)
            {
                return System.Math.Floor(System.Math.Abs(rate));
            }

            if (rate == 0)
                return 0;

            // With reverse display the inverse is rounded up: 0.0003 gives 1/3333.33, whose
            // ceiling is 3334, so the result is 1/3334.
            return 1.0 / System.Math.Ceiling(1.0 / System.Math.Abs(rate));
        }
        public static double RateForUI(ECurrency curr, double? rate)
        {
            // A null rate gives 0. Inversion applies only when reverse display is on, the rate is
            // non-zero and the currency is not the base, so 0.0004 becomes 2500.
            if (!ShowReverseRate || (rate ?? 0) == 0 || curr == GetBaseCurrency())
                return rate ?? 0;

            return 1.0 / rate.Value;
        }

        public static string AmountText(ECurrency curr, double amount, bool withBaseCurrency, double rate)
        {
            // The magnitude is rounded to CurrencyDecimalDigits and a negative amount is wrapped
            // in parentheses, so -5.678 with 2 digits shows a formatted 5.68 in parentheses.
            string result = CalrenorOther.fnts(System.Math.Round(System.Math.Abs(amount), CKernelMgr.Instance().CurrencyDecimalDigits));
            if (amount < 0)
            {
                result = "(" + result + ")";
            }
            if (!CKernelMgr.Instance().UseMultiCurrency)
                return result;
            result += " " + GetSymbolCurrency(curr);
            // The base-currency equivalent is amount times rate, rounded to DecimalDigits, and it
            // keeps its sign instead of using parentheses.
            if (withBaseCurrency && curr != CKernelMgr.Instance().BaseCurrencyType)
            {
                result += " " + @"معادل".Translate() + " " + CalrenorOther.fnts(System.Math.Round(amount * rate, CKernelMgr.Instance().DecimalDigits));
                result += " " + CKernelMgr.Instance().BaseCurrencySymbol;
            }

            return result;
        }

        public static string BaseCurrencyTitle
        {
            get
            {
                return CKernelMgr.Instance().BaseCurrencyTitle;
            }
        }
		/// <summary>
		/// Keeps the given currency unless multi-currency is on and a SubSb with a non-empty
		/// currency restriction excludes it. In that case it picks an allowed currency, falling
		/// back to the base currency when none is found and xIgnoreNoneCurrency is set.
		/// </summary>
		public static ECurrency GetCurrencyBySubSb(this ECurrency xCurrentCurrency, CSubSb xSubSb, bool xIgnoreNoneCurrency = true)
        {
            if(xSubSb == null)
            {
                return xCurrentCurrency;
            }

            if (!CKernelMgr.Instance().UseMultiCurrency)
            {
                return xCurrentCurrency;
            }

            if (xSubSb.CurrencyType.Empty())
            {
                return xCurrentCurrency;
            }

            if (xSubSb.CurrencyTypeList.Contains(xCurrentCurrency))
            {
                return xCurrentCurrency;
            }

            // Enum.GetValues is ordered by value, so the lowest-valued allowed currency wins; with
            // no match the result is the enum's zero value.
            ECurrency lResult = System.Enum.GetValues(typeof(ECurrency)).Cast<ECurrency>().FirstOrDefault(a => xSubSb.CurrencyTypeList.Contains(a));

            if (lResult <= 0 && xIgnoreNoneCurrency)
            {
                lResult = GetBaseCurrency();
            }

            return lResult;
        }
        public static IEnumerable<ECurrency> GetCurrencies(string c)
        {
            // A null or blank string yields an empty sequence. A non-numeric entry throws, but only when
            // the sequence is enumerated.
            string[] arr = c?.Replace(" ", "").Split(new[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < arr?.Length; i++)
                yield return (ECurrency)System.Convert.ToInt32(arr[i]);
        }

        public static string RatesTitle(IList<CurrencyPickerType> list)
        {
            if (list == null || list.Count == 0)
                return "";
            // Joins each RateTitle with single spaces.
            return list.Select(x => x.RateTitle).Aggregate((ag, x) => ag + " " + x);
        }
        public static IList<CurrencyPickerType> GetAvailableCurrency(bool xRemoveBaseCurrency = false, List<ECurrency> xSubsbCurrencyList = null, CAccount xAccount = null, string xDocDate = "", string xCurrencyAgreementRate = "")
        {
            if (!CKernelMgr.Instance().UseMultiCurrency)
            {
                return new List<CurrencyPickerType>();
            }
            // An account without multi-currency gets just the base currency, with no date or
            // agreement rate set.
            if(xAccount != null && !xAccount.HasMultiCurrency)
            {
                var lBaseCurrency = GetBaseCurrency();
                return new List<CurrencyPickerType> { new CurrencyPickerType { CurrentCurrency = lBaseCurrency } };
            }
            var xResult = CKernelMgr.Instance().AvailableCurrencyTypes;
            if(xRemoveBaseCurrency)
            {
                xResult.Remove(GetBaseCurrency());
            }
            if(xSubsbCurrencyList?.Count > 0)
            {
                xResult = xResult.Where(xSubsbCurrencyList.Contains).ToList();
            }

            // Each agreement rate comes from the JSON: 1 for the base currency and 0 when the
            // currency is absent.
            return xResult.Select(c=>new CurrencyPickerType { CurrentCurrency = c
                , DocDate = xDocDate
                , AgreementRate = ReadCurrencyRateFromJson(xCurrencyAgreementRate, c) }
                ).ToList();

        }

        public static IEnumerable<ECurrency> GetAvailableCurrencys(bool xRemoveBaseCurrency = false)
        {
            var lResult = CKernelMgr.Instance().AvailableCurrencyTypes;
            if (xRemoveBaseCurrency)
            {
                lResult?.Remove(GetBaseCurrency());
            }
            // Returns null if the manager's list is null; otherwise the list is sorted by enum
            // name, descending.
            return lResult?.OrderByDescending(c => CurrencyName(c)).ToList();
        }
        public static IList GetCurrencyList()
        {
            return CKernelMgr.Instance().AvailableCurrencyTypes.Select(a => new TextValue { Value = a, Text = a.CurrencyTitleSymbol() }).ToList();
        }

        public static ECurrency GetCurrencyBySymbol(string symbol, bool xHasNonCurrency = false)
        {
            // An empty symbol means None when xHasNonCurrency is set, and otherwise the base
            // currency's symbol.
            if (symbol.Empty())
            {
                if(xHasNonCurrency)
                {
                    return ECurrency.None;
                }
                else
                {
                    symbol = CKernelMgr.Instance().BaseCurrencyType.GetSymbolCurrency();
                }
            }
            // A symbol that matches nothing gives the enum's zero value; None comes only from a
            // null available list.
            return CKernelMgr.Instance().AvailableCurrencyTypes?.Where(c => c.GetSymbolCurrency().CalrenorEqual(symbol))?.FirstOrDefault() ?? ECurrency.None;
        }
        public static string WriteCurrencyRateToJson(List<KeyValuePair<ECurrency, double>> list)
        {
            if (list == null)
                return null;
            // Keys are stored by enum name, so [USD, 42000] serializes as
            // [{"Key":"USD","Value":42000.0}].
            return WriteCurrencyRateToJson(list.Select(c => new KeyValuePair<string, double>(c.Key.CurrencyName(), c.Value)).ToList());
        }
        public static string WriteCurrencyRateToJson(List<KeyValuePair<string, double>> list)
        {
            if (list == null)
                return null;
            return JsonConvert.SerializeObject(list);
        }
        public static List<KeyValuePair<ECurrency, double>> ReadCurrencyRateFromJson(string json)
        {
            try
            {
                // Empty or unparseable JSON yields null, and unknown names map to None.
                if (json.Empty()) return null;
                return JsonConvert.DeserializeObject<List<KeyValuePair<string, double>>>(json)?
                    .Select(c => new KeyValuePair<ECurrency, double>(GetCurrencyByName(c.Key), c.Value)).ToList();
            }
            catch
            {
                return null;
            }
        }

        public static double ReadCurrencyRateFromJson(string json, ECurrency xCurrency)
        {
            try
            {
                // The base currency and 0 rate 1. A missing currency or unreadable JSON gives 0,
                // which GetCurrencyRate takes as a cue to look up stored rates.
                if (xCurrency == 0 || xCurrency.IsBaseCurrency()) return 1;
                if (json.Empty()) return 0;
                return JsonConvert.DeserializeObject<List<KeyValuePair<string, double>>>(json)?
                    .FirstOrDefault(c => GetCurrencyByName(c.Key) == xCurrency).Value ?? 0;
            }
            catch
            {
                return 0;
            }
        }

        public static double GetLastExchangeRate(string xFromDate, string xToDate, ECurrency xCurrency, DBSession dbs)
        {
            return GetLastExchangeRate(xFromDate, xToDate, xCurrency, dbs?.Session);
        }

        public static double GetLastExchangeRate(string xFromDate, string xToDate, ECurrency xCurrency, ISession s)
        {
            if (xCurrency == 0 || xCurrency == CKernelMgr.Instance().BaseCurrencyType) 
                return 1;
            // Both dates must be valid for any non-base currency. The newest exchange-flagged rate
            // document in the date window supplies the rate, and no row gives 0.
            if (!xFromDate.ValidDate())
            {
                throw new System.Exception(@"جهت تعيين تسعير ارزي تاريخ موثر الزامي است".Translate());
            }
            if (!xToDate.ValidDate())
            {
                throw new System.Exception(@"جهت تعيين تسعير ارزي تاريخ موثر الزامي است".Translate());
            }
            return ReadCurrencyRateFromJson(CCurrencyRate.GetList<string, CCurrencyRate>(s, new QueryParam
            {
                Select = "{0}.Rates",
                Limit = 1,
                Condition = Condition.Merge(@"{0}.IsExchange = 1"
                , Condition.MakeGreaterThan("{0}.GenericDoc.DocDate", xFromDate)
                , Condition.MakeLessThan("{0}.GenericDoc.DocDate", xToDate)) + " Order By {0}.GenericDoc.DocDate Desc",
            })?.FirstOrDefault(), xCurrency);
        }

        public static double GetCurrencyRate(string json, ECurrency xCurrency, string xDate, DBSession dbs = null)
        {
            return GetCurrencyRate(json, xCurrency, xDate, dbs?.Session);
        }

        public static double GetCurrencyRate(string json, ECurrency xCurrency, string xDate, ISession s)
        {
            // None, multi-currency switched off or the base currency all give 1 without reading
            // the JSON.
            if (xCurrency == ECurrency.None || !CKernelMgr.Instance().UseMultiCurrency || xCurrency.IsBaseCurrency()) 
                return 1;
            var result = ReadCurrencyRateFromJson(json, xCurrency);
            if (result == 0)
            {
                // The date is required only when the JSON has no usable rate. The fallback takes
                // the newest rate document dated up to xDate, with no exchange-flag filter.
                if (!xDate.ValidDate())
                {
                    throw new System.Exception(@"جهت تبديل ارزي تاريخ موثر الزامي است".Translate());
                }
                return ReadCurrencyRateFromJson(CCurrencyRate.GetList<string, CCurrencyRate>(s, new QueryParam
                {
                    Select = "{0}.Rates",
                    Limit = 1,
                    Condition = Condition.Merge(Condition.MakeLessThanOrEqual("{0}.GenericDoc.DocDate", xDate))
                    + " Order By {0}.GenericDoc.DocDate Desc",
                })?.FirstOrDefault(), xCurrency);
            }
            return result;
        }

        public static string SetCurrencyRate(string json, ECurrency currency, double value)
        {
            if (!CKernelMgr.Instance().UseMultiCurrency || currency.IsBaseCurrency()) 
                return json;
            // Existing pairs are merged by currency. Unreadable JSON starts from an empty list and
            // drops its content, and two entries mapping to the same currency, such as two unknown
            // names both becoming None, make ToDictionary throw.
            var result = (ReadCurrencyRateFromJson(json) ?? new List<KeyValuePair<ECurrency, double>>())
                .ToDictionary(i => i.Key, i => i.Value);

            if (result.ContainsKey(currency))
            {
                result[currency] = value;
            }
            else
            {
                result.Add(currency, value);
            }
            return WriteCurrencyRateToJson(result.ToList());
        }

        public static ECurrency ChangeCurrencyType(ECurrency xCurrencyType, List<ECurrency> xSubsbCurrencyList, CAccount xAccount = null)
        {
            if (xAccount == null || !xAccount.HasMultiCurrency)
            {
                return GetBaseCurrency();
            }
            var xAvailableCurrencyTypes = CKernelMgr.Instance().AvailableCurrencyTypes.OrderBy(a => (int)a).ToList();
            // Cycles to the next allowed currency in ascending value order. With [1, 2, 4] and
            // current 2, the search starts at index 2 and picks 4; from 4, 3 % 3 is 0, so it wraps
            // to index 0. A currency not in the list gives IndexOf -1, so the search starts at 0.
            int xCurrentIndex = xAvailableCurrencyTypes.IndexOf(xCurrencyType) + 1;
            int xNextIndex = xCurrentIndex % xAvailableCurrencyTypes.Count == 0 ? 0 : xCurrentIndex;
            var lResult = xAvailableCurrencyTypes.FirstOrDefault(a => xAvailableCurrencyTypes.IndexOf(a) >= xNextIndex && (xSubsbCurrencyList == null || xSubsbCurrencyList?.Count == 0 || xSubsbCurrencyList.Contains(a)));

            // When no allowed currency lies after the current one, the search restarts from the
            // beginning; if still nothing is found, the input currency is returned.
            if (lResult == ECurrency.None)
            {
                xNextIndex = 0;
                lResult = xAvailableCurrencyTypes.FirstOrDefault(a => xAvailableCurrencyTypes.IndexOf(a) >= xNextIndex && (xSubsbCurrencyList == null || xSubsbCurrencyList?.Count == 0 || xSubsbCurrencyList.Contains(a)));
            }

            return lResult <= 0 ? xCurrencyType : lResult;
        }

        public static List<ECurrency> GetAvailableListForSubsb(int xSubsbAllowedCurrency = 0)
        {
            var lResult = CKernelMgr.Instance().AvailableCurrencyTypes.OrderBy(a => (int)a).ToList();
            if(xSubsbAllowedCurrency == 0)
            {
                return lResult;
            }

            // The argument is a bit mask: 6 keeps currencies whose value shares bit 2 or 4, and 0
            // keeps all.
            return lResult.Where(a => ((int)a & xSubsbAllowedCurrency) > 0).ToList();
            
        }

        public static List<ECurrency> GetCurrenciesList(string xCurrencies = "")
        {
            var lResult = new List<ECurrency>();
            if(xCurrencies.Empty())
            {
                return lResult;
            }
            // A single value is parsed as is, while lists drop spaces and empty entries, so "1,
            // ,4" gives [1, 4]. Any non-numeric entry makes int.Parse throw right away, unlike the
            // lazy GetCurrencies.
            if(!xCurrencies.Contains(","))
            {
                lResult.Add((ECurrency)int.Parse(xCurrencies));
            }
            else
            {
                var lList = xCurrencies.Replace(" ", "").Split(',').Where(a => !a.Empty()).ToList();
                if (lList.Count == 0)
                {
                    return lResult;
                }
                else
                {
                    foreach (var lItem in lList)
                    {
                        lResult.Add((ECurrency)int.Parse(lItem));
                    }
                }
            }
            return lResult;
        }
    }
}
