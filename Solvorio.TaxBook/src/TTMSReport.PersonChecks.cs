/*
 * Validates TTMS tax-report records and records each problem as error text on the record or on its
 * person. Five checkers cover the import record's own customs or delivery fields, and the person
 * on sales, purchases, contract counterparties and imports. Each checker resets the target's error
 * text, appends one entry per failed rule through AddErrorText, and returns true when that text is
 * non-empty, so callers read the messages from ErrorText afterwards. The sale, purchase and
 * contract checkers also blank an SSN or economic code that fails validation, so calling them
 * changes the person. State and city names are resolved through CPersonMgr.GetTTMSCityCode.
 */
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Person;
using Stimulsoft.Report;
using System;
using System.IO;

namespace Solvorio.TaxBook
{
    public partial class TTMSReport
    {
        /// <summary>
        /// قواعد تشخيص خطا - فقط خريدها و واردات
        /// </summary>
        public static bool DetectImportErrors(CTTMSImport import, FileInfo ttmsSrcFile = null)
        {
            import.ResetErrorText();

            // The import's purchase type picks the rule set: Curetage needs the declaration date,
            // the declaration number and two customs codes, local and overseas purchases need a
            // location, and any other type value is itself reported as an error.
            if (import.ImportPurchaseType == ECTTMSImportPurchaseType.Curetage)
            {
                if (import.CuretageDate.Empty())
                    import.AddErrorText("تاريخ کوتاژ اظهارنامه گمرکي");

                // A declaration number of zero counts as missing.
                if (import.CuretageNO == 0)
                    import.AddErrorText("شماره کوتاژ اظهارنامه گمرکي");

                // The customs code is checked only by the length of its text form: a value
                // printing as 50100 passes, while 501 or 501000 fails. Nothing compares the digits
                // against a list.
                if ((import.EvaluationCustomsCode.ToString()).Length != 5)
                    import.AddErrorText("کد گمرک محل ارزيابي");

                if ((import.InputOutputCustomsCode.ToString()).Length != 5)
                    import.AddErrorText("کد گمرک ورودي");
            }
            else if (import.ImportPurchaseType == ECTTMSImportPurchaseType.LocalPurchase
                || import.ImportPurchaseType == ECTTMSImportPurchaseType.OverseasPurchase)
            {
                // Location fields are required only when no country code is set. With a country
                // code present, state, city and delivery address are not checked at all.
                if (import.CountryCode.Empty())
                {
                    // Both names must be present before a lookup is made. If either is blank, the
                    // same state-and-city error is added without calling CPersonMgr.
                    if (!import.State.Empty() && !import.City.Empty())
                    {
                        string stateCode = "";
                        // Only the returned city code is examined here. The stateCode filled in
                        // through ref is not checked in this method, unlike in the person
                        // checkers.
                        decimal cityCode = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(import.State, import.City, ref stateCode));
                        if (cityCode == 0)
                            import.AddErrorText(" استان و شهر");
                    }
                    else
                        import.AddErrorText(" استان و شهر");

                    // The delivery address is checked independently of the state-and-city result,
                    // so one call can add both errors.
                    if (import.DeliverAddress.Empty())
                        import.AddErrorText("آدرس محل تحويل ");
                }
            }
            else
                import.AddErrorText("نوع واردات و ساير اطلاعات را مشخص كنيد");

            // True means at least one rule failed. The reset at the start keeps errors from an
            // earlier call out of this result.
            return !(import.ErrorText.Empty());
        }

        /// <summary>
        /// قواعد تشخيص خطا - فروشها
        /// </summary>
        public static bool DetectSalePersonErrors(CTTMSSale ttmsItem, bool isAggregateSmallAmounts = false)
        {
            // A null item yields false, as does a sum-total row whose person is null or IsReal, so
            // such rows never fail. Any other row without a person yields true, yet no error text
            // is written because there is no person to hold it.
            if (ttmsItem == null || (ttmsItem.IsSumTotal && (ttmsItem.Person == null || ttmsItem.Person.IsReal)))
            {
                return false;
            }
            else if (ttmsItem.Person == null)
                return true;

            // From here on Person is non-null, so the ?. operators below never short-circuit.
            // Clearing the error text makes the result reflect this call alone.
            ttmsItem.Person?.ResetErrorText();

            // A HaqiqiH buyer code is reported as an error asking for the tax-liability type.
            // Checking continues, so all other problems are listed in the same pass.
            if (ttmsItem.Person?.HCKharidarType1Code == EHCKharidarType1Code.HaqiqiH)
            {
                ttmsItem.Person?.AddErrorText("نوع مشموليت مالياتي را مشخص كنيد");
            }

            // Only NoGharea, CIF and FOB buyers must supply a name, state, city and address.
            // Buyers with other codes skip these presence checks but still face the format checks
            // below.
            if (ttmsItem.Person.HCKharidarType1Code == EHCKharidarType1Code.NoGharea 
                || ttmsItem.Person.HCKharidarType1Code == EHCKharidarType1Code.CIF
                || ttmsItem.Person.HCKharidarType1Code == EHCKharidarType1Code.FOB)
            {
                // IsLegal and PersonType are tested separately, so a person may get the
                // company-name check, the first-and-last-name check, both or neither, depending on
                // those two values.
                if (ttmsItem.Person.IsLegal)
                {
                    if (ttmsItem.Person?.CompanyName.Empty() == true)
                    {
                        ttmsItem.Person.AddErrorText("نام شخص حقوقي");
                    }
                }
                if (ttmsItem.Person.PersonType == EPersonType.Physical)
                {
                    if (ttmsItem.Person.FName.Empty() || ttmsItem.Person.LName.Empty())
                    {
                        ttmsItem.Person.AddErrorText("نام و نام خانوادگي");
                    }
                }
                if (ttmsItem.Person.State.Empty())
                {
                    ttmsItem.Person.AddErrorText("استان");
                }
                if (ttmsItem.Person.City.Empty())
                {
                    ttmsItem.Person.AddErrorText("شهر");
                }
                if (ttmsItem.Person.Address.Empty())
                {
                    ttmsItem.Person.AddErrorText("آدرس");
                }
            }

            // An SSN that is blank or fails ValidateSSN is overwritten with an empty string on the
            // person object itself, so the caller sees the cleared value after the call.
            if (ttmsItem.Person?.SSN.Empty(true) == true || ttmsItem.Person.ValidateSSN() == false)
            {
                ttmsItem.Person.SSN = "";
            }

            // Likewise, an economic code that fails ValidateEconomyCode is cleared rather than
            // reported at this point.
            if (ttmsItem.Person?.ValidateEconomyCode() == false)
            {
                ttmsItem.Person.EconomicalCode = "";
            }

            // For NoGharea buyers the two identifiers are rechecked and reported when non-empty
            // and invalid. This runs after the clearing above and so sees the values as they stand
            // after that step.
            if (ttmsItem.Person.HCKharidarType1Code == EHCKharidarType1Code.NoGharea)
            {
                if (!ttmsItem.Person.SSN.Empty(true) && ttmsItem.Person.ValidateSSN() == false)
                {
                    ttmsItem.Person.AddErrorText("كد ملي");
                }

                if (!ttmsItem.Person.EconomicalCode.Empty(true) && ttmsItem.Person.ValidateEconomyCode() == false)
                {
                    ttmsItem.Person.AddErrorText("كد اقتصادي");
                }
            }

            // The lookup runs only when both state and city are present. Missing values were
            // reported above, but only for the NoGharea, CIF and FOB codes.
            if (!ttmsItem.Person?.State.Empty() == true)
            {
                if (ttmsItem.Person?.City.Empty() == false)
                {
                    string stateCode = "";
                    decimal cityCode = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(ttmsItem.Person?.State, ttmsItem.Person?.City, ref stateCode));
                    // An empty stateCode means the state name was not recognised. A zero result
                    // means the city was not found in that state. Both can be reported together.
                    if (stateCode == "")
                    {
                        ttmsItem.Person?.AddErrorText("استان صحيح نيست");
                    }
                    if (cityCode == 0)
                    {
                        ttmsItem.Person?.AddErrorText("نام شهر صحيح نيست");
                    }
                }
            }

            if (!ttmsItem.Person?.Address.Empty() == true)
            {
                // For example, an address of 9 characters is reported, while one of exactly 10
                // passes.
                if (ttmsItem.Person?.Address.Length < 10)
                {
                    ttmsItem.Person?.AddErrorText("آدرس حداقل 10 حرف باشد");
                }
            }

            // A postal code is optional: only a non-empty one is run through ValidatePostalCode.
            if (ttmsItem.Person.PostalCode.Empty(true) == false && ttmsItem.Person.ValidatePostalCode() == false)
            {
                ttmsItem.Person.AddErrorText("كد پستي");
            }

            // The else branch covers every PersonType other than Physical, so those persons are
            // judged by CompanyName length. A one-character name fails and a two-character name
            // passes.
            if (ttmsItem.Person?.PersonType == EPersonType.Physical)
            {
                if (!ttmsItem.Person?.FName.Empty() == true)
                {
                    if (ttmsItem.Person?.FName.Length < 2)
                    {
                        ttmsItem.Person?.AddErrorText("نام حداقل 2 حرف باشد");
                    }
                }
                if (!ttmsItem.Person?.LName.Empty() == true)
                {
                    if (ttmsItem.Person?.LName.Length < 2)
                    {
                        ttmsItem.Person?.AddErrorText("نام خانوادگي حداقل 2 حرف باشد");
                    }
                }
            }
            else
            {
                if (!ttmsItem.Person?.CompanyName.Empty() == true)
                {
                    if (ttmsItem.Person?.CompanyName.Length < 2)
                    {
                        ttmsItem.Person?.AddErrorText("نام شركت 2 حرف باشد");
                    }
                }
            }

            // Person is known to be non-null here, so this is true exactly when some rule added
            // error text.
            return !ttmsItem.Person?.ErrorText.Empty() == true;
        }

        /// <summary>
        /// قواعد تشخيص خطا - خريدها و واردات
        /// </summary>
        public static bool DetectPurchasePersonErrors(CTTMSPurchase ttmsItem, bool isAggregateSmallAmounts = false)
        {
            // This is the same guard as in the sale checker. Null items and sum-total rows with a
            // null or IsReal person return false, and other rows without a person return true with
            // no error text written.
            if (ttmsItem == null || (ttmsItem.IsSumTotal && (ttmsItem.Person == null || ttmsItem.Person.IsReal)))
            {
                return false;
            }
            else if (ttmsItem.Person == null)
                return true;

            ttmsItem.Person?.ResetErrorText();

            // This mirrors the sale checker but is keyed on the seller code, so a HaqiqiH seller
            // is reported as lacking a tax-liability type.
            if (ttmsItem.Person?.HCForoushandeType1Code == EHCForoushandeType1Code.HaqiqiH)
            {
                ttmsItem.Person?.AddErrorText("نوع مشموليت مالياتي را مشخص كنيد");
            }
            // Only AtbaeKhaareji sellers must supply name, state, city and address. Here a
            // non-Physical PersonType, not IsLegal, selects the company-name check, so exactly one
            // of the two name checks applies.
            if (ttmsItem.Person?.HCForoushandeType1Code == EHCForoushandeType1Code.AtbaeKhaareji)
            {
                if (ttmsItem.Person?.PersonType != EPersonType.Physical)
                {
                    if (ttmsItem.Person?.CompanyName.Empty() == true)
                    {
                        ttmsItem.Person?.AddErrorText("نام شخص حقوقي");
                    }
                }

                if (ttmsItem.Person?.PersonType == EPersonType.Physical)
                {
                    if (ttmsItem.Person?.FName.Empty() == true || ttmsItem.Person?.LName.Empty() == true)
                    {
                        ttmsItem.Person?.AddErrorText("نام و نام خانوادگي");
                    }
                }

                if (ttmsItem.Person?.State.Empty() == true)
                {
                    ttmsItem.Person?.AddErrorText("استان");
                }
                if (ttmsItem.Person?.City.Empty() == true)
                {
                    ttmsItem.Person?.AddErrorText("شهر");
                }
                if (ttmsItem.Person?.Address.Empty() == true)
                {
                    ttmsItem.Person?.AddErrorText("آدرس");
                }
            }

            // Blank or invalid SSNs and invalid economic codes are cleared on the person, as in
            // the sale checker. The AtbaeKhaareji recheck below then runs on the cleared values.
            if (ttmsItem.Person?.SSN.Empty(true) == true || ttmsItem.Person.ValidateSSN() == false)
            {
                ttmsItem.Person.SSN = "";
            }

            if (ttmsItem.Person?.ValidateEconomyCode() == false)
            {
                ttmsItem.Person.EconomicalCode = "";
            }

            if (ttmsItem.Person.HCForoushandeType1Code == EHCForoushandeType1Code.AtbaeKhaareji)
            {
                if (!ttmsItem.Person.SSN.Empty(true) && ttmsItem.Person.ValidateSSN() == false)
                {
                    ttmsItem.Person.AddErrorText("كد ملي");
                }

                if (!ttmsItem.Person.EconomicalCode.Empty(true) && ttmsItem.Person.ValidateEconomyCode() == false)
                {
                    ttmsItem.Person.AddErrorText("كد اقتصادي");
                }
            }

            if (!ttmsItem.Person?.State.Empty() == true)
            {
                if (ttmsItem.Person?.City.Empty() == false)
                {
                    string stateCode = "";
                    decimal cityCode = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(ttmsItem.Person?.State, ttmsItem.Person?.City, ref stateCode));
                    if (stateCode == "")
                    {
                        ttmsItem.Person?.AddErrorText("استان نا صحيح است");
                    }

                    if (cityCode == 0)
                    {
                        ttmsItem.Person?.AddErrorText("نام شهر صحيح نيست");
                    }
                }
            }

            // A non-empty address under 10 characters is reported. An empty address is reported
            // only above, and only for AtbaeKhaareji sellers.
            if (!ttmsItem.Person?.Address.Empty() == true && ttmsItem.Person?.Address.Length < 10)
            {
                ttmsItem.Person?.AddErrorText("آدرس حداقل 10 حرف باشد");
            }

            if (ttmsItem.Person.PostalCode.Empty(true) == false && ttmsItem.Person.ValidatePostalCode() == false)
            {
                ttmsItem.Person.AddErrorText("كد پستي");
            }

            if (ttmsItem.Person?.PersonType == EPersonType.Physical)
            {
                if (!ttmsItem.Person?.FName.Empty() == true && ttmsItem.Person?.FName.Length < 2)
                {
                    ttmsItem.Person?.AddErrorText("نام حداقل 2 حرف باشد");
                }
                if (!ttmsItem.Person?.LName.Empty() == true && ttmsItem.Person?.LName.Length < 2)
                {
                    ttmsItem.Person?.AddErrorText("نام خانوادگي حداقل 2 حرف باشد");
                }
            }
            else
            {
                if (!ttmsItem.Person?.CompanyName.Empty() == true && ttmsItem.Person?.CompanyName.Length < 2)
                {
                    ttmsItem.Person?.AddErrorText("نام شركت حداقل 2 حرف باشد");
                }
            }

            // True exactly when some rule added error text to the person.
            return !ttmsItem.Person?.ErrorText.Empty() == true;
        }

        /// <summary>
        /// قواعد تشخيص خطا در حساب طرف قرارداد – خريدها و واردات
        /// </summary>
        public static bool DetectContractInPersonErrors(ITTMSContract TTMSContract)
        {
            // The counterparty is read through PersonSide with no null checks, so the contract and
            // its PersonSide must be non-null, or a NullReferenceException follows. Unlike the
            // sale and purchase checkers, the name, state, city and address presence checks apply
            // whatever the seller type code.
            TTMSContract.PersonSide.ResetErrorText();

            if (TTMSContract.PersonSide.HCForoushandeType1Code == EHCForoushandeType1Code.HaqiqiH)
            {
                TTMSContract.PersonSide.AddErrorText("نوع مشموليت مالياتي را مشخص كنيد");
            }

            // The company name is read from Name here, not from CompanyName.
            if (TTMSContract.PersonSide.PersonType != EPersonType.Physical && TTMSContract.PersonSide.Name.Empty())
            {
                TTMSContract.PersonSide.AddErrorText("نام شخص حقوقي");
            }

            if (TTMSContract.PersonSide.PersonType == EPersonType.Physical)
            {
                if (TTMSContract.PersonSide.FName.Empty() || TTMSContract.PersonSide.LName.Empty())
                {
                    TTMSContract.PersonSide.AddErrorText("نام و نام خانوادگي");
                }
            }

            if (TTMSContract.PersonSide.State.Empty())
            {
                TTMSContract.PersonSide.AddErrorText("استان");
            }
            if (TTMSContract.PersonSide.City.Empty())
            {
                TTMSContract.PersonSide.AddErrorText("شهر");
            }
            if (TTMSContract.PersonSide.Address.Empty())
            {
                TTMSContract.PersonSide.AddErrorText("آدرس");
            }

            // Failing identifiers are blanked first, then rechecked and reported only while
            // non-empty and invalid. This applies to every seller type rather than to one code.
            if (TTMSContract.PersonSide?.SSN.Empty(true) == true || TTMSContract.PersonSide.ValidateSSN() == false)
            {
                TTMSContract.PersonSide.SSN = "";
            }

            if (TTMSContract.PersonSide.ValidateEconomyCode() == false)
            {
                TTMSContract.PersonSide.EconomicalCode = "";
            }

            if (!TTMSContract.PersonSide.SSN.Empty(true) && TTMSContract.PersonSide.ValidateSSN() == false)
            {
                TTMSContract.PersonSide.AddErrorText("كد ملي");
            }

            if (!TTMSContract.PersonSide.EconomicalCode.Empty(true) && TTMSContract.PersonSide.ValidateEconomyCode() == false)
            {
                TTMSContract.PersonSide.AddErrorText("كد اقتصادي");
            }

            // The city lookup runs whenever both state and city are filled in, and an unrecognised
            // state and an unknown city are reported independently.
            if (!TTMSContract.PersonSide.State.Empty() && !TTMSContract.PersonSide.City.Empty())
            {
                string stateCode = "";
                decimal cityCode = Convert.ToDecimal(CPersonMgr.GetTTMSCityCode(TTMSContract.PersonSide.State, TTMSContract.PersonSide.City, ref stateCode));
                if (stateCode == "")
                {
                    TTMSContract.PersonSide.AddErrorText("استان نا صحيح است");
                }

                if (cityCode == 0)
                {
                    TTMSContract.PersonSide.AddErrorText("نام شهر صحيح نيست");
                }
            }

            if (!TTMSContract.PersonSide.Address.Empty() && TTMSContract.PersonSide.Address.Length < 10)
            {
                TTMSContract.PersonSide.AddErrorText("آدرس حداقل 10 حرف باشد");
            }

            if (TTMSContract.PersonSide.PostalCode.Empty(true) == false && TTMSContract.PersonSide.ValidatePostalCode() == false)
            {
                TTMSContract.PersonSide.AddErrorText("كد پستي");
            }

            if (TTMSContract.PersonSide.PersonType == EPersonType.Physical)
            {
                if (!TTMSContract.PersonSide.FName.Empty() && TTMSContract.PersonSide.FName.Length < 2)
                {
                    TTMSContract.PersonSide.AddErrorText("نام حداقل 2 حرف باشد");
                }
                if (!TTMSContract.PersonSide.LName.Empty() && TTMSContract.PersonSide.LName.Length < 2)
                {
                    TTMSContract.PersonSide.AddErrorText("نام خانوادگي حداقل 2 حرف باشد");
                }
            }
            else
            {
                // A non-physical person's Name must be at least two characters long when one is
                // given.
                if (!TTMSContract.PersonSide.Name.Empty() && TTMSContract.PersonSide.Name.Length < 2)
                {
                    TTMSContract.PersonSide.AddErrorText("نام شركت حداقل 2 حرف باشد");
                }
            }

            // True when any rule added error text to PersonSide.
            return !TTMSContract.PersonSide.ErrorText.Empty();
        }

        /// <summary>
        /// There is no sum-total guard here. A null Person makes every ?. comparison false, so the
        /// method adds nothing and returns false. TTMSItem itself must be non-null.
        /// </summary>
        public static bool DetectImportPersonErrors(CTTMSImport TTMSItem, FileInfo ttmsSrcFile = null, string xBaseDirectory = "")
        {
            // When no file is passed, a FileInfo for TTMS.mdb is built under xBaseDirectory, or
            // under the application base directory when xBaseDirectory is empty.
            if (ttmsSrcFile == null)
            {
                if (xBaseDirectory.Empty())
                    xBaseDirectory = AppDomain.CurrentDomain.BaseDirectory;

                ttmsSrcFile = new FileInfo(Path.Combine(xBaseDirectory, "TTMS.mdb"));
            }

            TTMSItem.Person?.ResetErrorText();

            if (TTMSItem.Person?.HCForoushandeType1Code == EHCForoushandeType1Code.HaqiqiH)
            {
                TTMSItem.Person?.AddErrorText("نوع مشموليت مالياتي را مشخص كنيد");
            }

            // For imports other than Curetage, an AtbaeKhaareji seller with an empty SSN is
            // reported. Curetage imports skip this rule.
            if (TTMSItem.ImportPurchaseType != ECTTMSImportPurchaseType.Curetage)
            {
                if (TTMSItem.Person?.HCForoushandeType1Code == EHCForoushandeType1Code.AtbaeKhaareji
                    && TTMSItem.Person?.SSN.Empty() == true)
                {
                    TTMSItem.Person?.AddErrorText("كد اتباع خارجي ");
                }
            }

            // Name presence is required for every import person regardless of type code:
            // CompanyName for non-physical persons, and first and last name for physical ones.
            if (TTMSItem.Person?.PersonType != EPersonType.Physical)
            {
                if (TTMSItem.Person?.CompanyName.Empty() == true)
                {
                    TTMSItem.Person?.AddErrorText("نام شخص حقوقي");
                }
            }

            if (TTMSItem.Person?.PersonType == EPersonType.Physical)
            {
                if (TTMSItem.Person?.FName.Empty() == true || TTMSItem.Person?.LName.Empty() == true)
                {
                    TTMSItem.Person?.AddErrorText("نام و نام خانوادگي");
                }
            }

            // Each given name part must be at least two characters long. For non-physical persons,
            // CompanyName is held to the same two-character minimum under a different error text.
            if (TTMSItem.Person?.PersonType == EPersonType.Physical)
            {
                if (!TTMSItem.Person?.FName.Empty() == true && TTMSItem.Person?.FName.Length < 2)
                {
                    TTMSItem.Person?.AddErrorText("نام حداقل 2 حرف باشد");
                }
                if (!TTMSItem.Person?.LName.Empty() == true && TTMSItem.Person?.LName.Length < 2)
                {
                    TTMSItem.Person?.AddErrorText("نام خانوادگي حداقل 2 حرف باشد");
                }
            }
            else
            {
                if (!TTMSItem.Person?.CompanyName.Empty() == true && TTMSItem.Person?.CompanyName.Length < 2)
                {
                    TTMSItem.Person?.AddErrorText("شرح حساب حداقل 2 حرف باشد");
                }
            }

            // Here the ID is validated by CalrenorOther.ValidateSSN, with IsLegal selecting the rule
            // for legal versus physical persons. The error is reported instead of the value being
            // cleared.
            if (!TTMSItem.Person?.SSN.Empty() == true)
            {
                if (CalrenorOther.ValidateSSN(TTMSItem.Person?.SSN, TTMSItem.Person?.IsLegal) == false)
                {
                    TTMSItem.Person?.AddErrorText("كد/شناسه صحيح نيست");
                }
            }

            return !TTMSItem.Person?.ErrorText.Empty() == true;
        }

    }
}
