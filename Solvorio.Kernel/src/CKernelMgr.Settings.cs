/*
 * Holds the kernel manager's settings as properties over the Param store. The account tree
 * factories are handled first: each falls back to a singleton and is replaced only when injection
 * is allowed, and there are mappings between factories, account types and account levels. Owner
 * details live on a saved person record. OwnerPerson finds or builds that record, and each owner
 * setter loads it, changes one field and saves it. Numeric precision is computed in SetDigitsParam
 * into static fields that the digit and format getters return as stored. Most other members are
 * on/off flags, stored as "1" or "0" and read as true when the value is above zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Report;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.Kernel
{
    public partial class CKernelMgr
    {
        /// <summary>
        /// The getter falls back to CAccountFactory.Instance() while nothing has been injected. The
        /// setter accepts a new factory only when value.CanInjectOn approves it against the current
        /// getter result, which is the default instance on first injection. A rejected value leaves
        /// the previous factory in place with no error.
        /// </summary>
        public static ITreeFactory<CAccount> AccountFactory
        {
            get
            {
                return accountFactory ?? CAccountFactory.Instance();
            }
            set
            {
                if (value.CanInjectOn(AccountFactory))
                {
                    accountFactory = value;
                }
            }
        }

        /// <summary>
        /// Follows the same inject-or-keep pattern as AccountFactory, defaulting to
        /// CSubSbFactory.Instance().
        /// </summary>
        public static ITreeFactory<CSubSb> SubSbFactory
        {
            get
            {
                return subSbFactory ?? CSubSbFactory.Instance();
            }
            set
            {
                if (value.CanInjectOn(SubSbFactory))
                {
                    subSbFactory = value;
                }
            }
        }

        /// <summary>
        /// Follows the same inject-or-keep pattern, defaulting to CPlaceFactory.Instance().
        /// </summary>
        public static ITreeFactory<CPlace> PlaceFactory
        {
            get
            {
                return placeFactory ?? CPlaceFactory.Instance();
            }
            set
            {
                if (value.CanInjectOn(PlaceFactory))
                {
                    placeFactory = value;
                }
            }
        }

        /// <summary>
        /// Follows the same inject-or-keep pattern, defaulting to CCenterFactory.Instance().
        /// </summary>
        public static ITreeFactory<CCenter> CenterFactory
        {
            get
            {
                return centerFactory ?? CCenterFactory.Instance();
            }
            set
            {
                if (value.CanInjectOn(CenterFactory))
                {
                    centerFactory = value;
                }
            }
        }

        /// <summary>
        /// Follows the same inject-or-keep pattern, defaulting to CProjectFactory.Instance().
        /// </summary>
        public static ITreeFactory<CProject> ProjectFactory
        {
            get
            {
                return projectFactory ?? CProjectFactory.Instance();
            }
            set
            {
                if (value.CanInjectOn(ProjectFactory))
                {
                    projectFactory = value;
                }
            }
        }

        /// <summary>
        /// Resolves a type to whichever factory its property currently returns, injected or
        /// default. Any value outside the five listed types returns null, so callers must handle a
        /// null factory.
        /// </summary>
        public static ITreeFactory GetAccountFactory(EAccountType accType)
        {
            switch (accType)
            {
                case EAccountType.Account:
                    return AccountFactory;
                case EAccountType.SubSb:
                    return SubSbFactory;
                case EAccountType.Place:
                    return PlaceFactory;
                case EAccountType.Center:
                    return CenterFactory;
                case EAccountType.Project:
                    return ProjectFactory;
                default:
                    return null;
            }
        }


        /// <summary>
        /// Maps a factory back to an account type through its BizType. A null factory or null
        /// BizType makes every IsAssignableFrom check false, so the result falls through to
        /// Account. Anything not matched by the four specific checks also ends as Account. For
        /// example, a factory whose BizType is CPlace or a subclass of it yields Place.
        /// </summary>
        public static EAccountType GetAccountType(ITreeFactory accFac)
        {
            var t = accFac?.BizType;
            if (typeof(CSubSb).IsAssignableFrom(t))
            {
                return EAccountType.SubSb;
            }
            if (typeof(CPlace).IsAssignableFrom(t))
            {
                return EAccountType.Place;
            }
            if (typeof(CCenter).IsAssignableFrom(t))
            {
                return EAccountType.Center;
            }
            if (typeof(CProject).IsAssignableFrom(t))
            {
                return EAccountType.Project;
            }
            return EAccountType.Account;
        }

        /// <summary>
        /// Assigns through the property setters, so each factory passes its own CanInjectOn check.
        /// One rejected factory does not stop the others from being set.
        /// </summary>
        public static void RegisterAccountFactories(ITreeFactory<CAccount> accountFac, ITreeFactory<CSubSb> subSbFac,
                                                     ITreeFactory<CPlace> placeFac, ITreeFactory<CCenter> centerFac,
                                                     ITreeFactory<CProject> projectFac)
        {
            AccountFactory = accountFac;
            SubSbFactory = subSbFac;
            PlaceFactory = placeFac;
            CenterFactory = centerFac;
            ProjectFactory = projectFac;
        }

        /// <summary>
        /// Handler for the current-year change event; it delegates to calcViewDates.
        /// </summary>
        private void CKernelMgr_OnCurrentYearChanged(object sender, EventArgs e)
        {
            calcViewDates();
            
        }

        /// <summary>
        /// There are two modes. With UseMarketAsVaset set, a logged-in non-admin user gets the
        /// person from CBasePerson.GetCurrent(), falling back to the cached OwnerPersonID person
        /// when that is null. Admins and the no-user case keep the cached one, and nothing is
        /// created, so the result can be null. Otherwise, a missing cached person is built from the
        /// Owner* params, saved, and its ID stored under OwnerPersonID.
        /// </summary>
        public static IPerson OwnerPerson
        {
            get 
            {

                var ownerPerson = Param.GetCachedParam<IPerson>("OwnerPersonID");
                if (AccessMgr.UseMarketAsVaset)
                {
                    var currentUser = AccessMgr.Instance().CurrentUser;
                    if (currentUser != null && !currentUser.IsAdmin)
                    {
                        var targetPerson = CBasePerson.GetCurrent();
                        if (targetPerson != null)
                        {
                            ownerPerson = targetPerson;
                        }
                    }
                }
                else
                {
                    if (ownerPerson == null)
                    {
                        // PersonType becomes 0 only when OwnerType trims to exactly "0". A missing
                        // param or any other text becomes 1, the same default OwnerType uses when
                        // there is no person.
                        ownerPerson = new CBasePerson()
                            {
                                PersonType = (EPersonType)(Param.GetParam("OwnerType")?.Trim() == "0" ? 0 : 1),
                                CompanyName = Param.GetParam("OwnerName"),
                                Comments = Param.GetParam("OwnerComments"),
                                Address = Param.GetParam("OwnerAddress"),
                                TelCode = Param.GetParam("OwnerTelCode"),
                                Tel = Param.GetParam("OwnerTel"),
                                Fax = Param.GetParam("OwnerFax"),
                                Mobile = Param.GetParam("OwnerMobile"),
                                SSN = Param.GetParam("OwnerSSN"),
                                PostalCode = Param.GetParam("OwnerPostalCode"),
                                RegisterNo = Param.GetParam("OwnerRegisterNo"),
                                EconomicalCode = Param.GetParam("OwnerEconomicalCode"),
                                City = Param.GetParam("OwnerCity"),
                                State = Param.GetParam("OwnerState"),
                                ChiefName = Param.GetParam("OwnerBossName"),
                                BranchNo = Param.GetParam("OwnerBranchNo"),
                            };
                        // Saving comes first and the saved record's ID is then written to
                        // OwnerPersonID, so the next read can find this person instead of building
                        // another.
                        ownerPerson.Save();
                        Param.SetParam("OwnerPersonID", ownerPerson.ID.ToString());
                    }
                }
                return ownerPerson;
            }
        }

        /// <summary>
        /// In UseMarketAsVaset mode with a non-empty SubscriptionNo, the trimmed number is appended
        /// in parentheses, so Name "N" with SubscriptionNo " 120 " reads "N (120)". In every other
        /// case the plain name is used. A null result becomes "-".
        /// </summary>
        public static string OwnerName
        {
            get
            {
                var ownerPerson = OwnerPerson;
                var val = AccessMgr.UseMarketAsVaset && !(ownerPerson?.SubscriptionNo).Empty()
                              ? ownerPerson?.Name + " (" + ownerPerson?.SubscriptionNo.Trim() + ")"
                              : ownerPerson?.Name;
                return val ?? "-";
            }
            set
            {
                // Every owner setter below follows this shape. It loads OwnerPerson, which may
                // itself create and save a person, sets one field and saves. When no person is
                // available the value is dropped without error.
                var person = OwnerPerson;
                if (person != null)
                {
                    person.Name = value;
                }
                person?.Save();
            }
        }

        public static string OwnerComments
        {
            // Reads straight from the person record. The getter returns null when there is no
            // owner person.
            get { return OwnerPerson?.Comments; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.Comments = value;
                }
                person?.Save();
            }
        }

        public static string OwnerAddress
        {
            get { return OwnerPerson?.Address; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.Address = value;
                }
                person?.Save();
            }
        }

        public static string OwnerTel
        {
            get { return OwnerPerson?.Tel; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.Tel = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// The getter returns "" in UseMarketAsVaset mode whatever is stored, while the setter
        /// still writes Fax to the person.
        /// </summary>
        public static string OwnerFax
        {
            get
            {
                if(AccessMgr.UseMarketAsVaset)
                {
                    return "";
                }
                else
                {
                    return OwnerPerson?.Fax;
                }
            }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.Fax = value;
                }
                person?.Save();
            }
        }

        public static string OwnerSSN
        {
            get { return OwnerPerson?.SSN; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.SSN = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// Kept as its own Param row rather than on the person, written as "1" or "0".
        /// </summary>
        public static bool OwnerSSNChecked
        {
            get { return Param.GetIntParam("OwnerSSNChecked") > 0; }
            set { Param.SetParam("OwnerSSNChecked", value ? "1" : "0"); }
        }

        public static string OwnerPostalCode
        {
            get { return OwnerPerson?.PostalCode; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.PostalCode = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// Returns 1 when there is no owner person. The setter casts the int straight to
        /// EPersonType without checking its range.
        /// </summary>
        public static int OwnerType
        {
            get { return (int?) OwnerPerson?.PersonType ?? 1; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.PersonType = (EPersonType) value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// Like OwnerFax, the getter hides the stored value in UseMarketAsVaset mode and returns
        /// "".
        /// </summary>
        public static string OwnerRegisterNo
        {
            get
            {
                if(AccessMgr.UseMarketAsVaset)
                {
                    return "";
                }
                else
                {
                    return OwnerPerson?.RegisterNo;
                }
            }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.RegisterNo = value;
                }
                person?.Save();
            }
        }

        public static string OwnerEconomicalCode
        {
            get { return OwnerPerson?.EconomicalCode; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.EconomicalCode = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// A Param-only value that is not copied to or from the person record.
        /// </summary>
        public static string OwnerOldEconomicalCode
        {
            get { return Param.GetParam("OwnerOldEconomicalCode"); }
            set { Param.SetParam("OwnerOldEconomicalCode", value); }
        }

        public static string OwnerCity
        {
            get { return OwnerPerson?.City; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.City = value;
                }
                person?.Save();
            }
        }

        public static string OwnerTelCode
        {
            get { return OwnerPerson?.TelCode; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.TelCode = value;
                }
                person?.Save();
            }
        }

        public static string OwnerMobile
        {
            get { return OwnerPerson?.Mobile; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.Mobile = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// An empty stored value reads as "2". That default is not written back, so the Param row
        /// stays empty until set.
        /// </summary>
        public static string OwnerTaxSignStatus
        {
            get
            {
                var val = Param.GetParam("OwnerTaxSignStatus");
                return val.Empty() ? "2" : val;
            }
            set { Param.SetParam("OwnerTaxSignStatus", value); }
        }

        public static string OwnerChiefName
        {
            get { return OwnerPerson?.ChiefName; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.ChiefName = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// Reads through GetIntParam and writes the integer back as its string form.
        /// </summary>
        public static int OwnerNationality
        {
            get { return Param.GetIntParam("OwnerNationality"); }
            set { Param.SetParam("OwnerNationality", Convert.ToString(value)); }
        }

        public static string OwnerState
        {
            get { return OwnerPerson?.State; }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.State = value;
                }
                person?.Save();
            }
        }

        /// <summary>
        /// Tax office and tax code are Param-only pass-throughs, separate from the person record.
        /// </summary>
        public static string OwnerTaxOffice
        {
            get { return Param.GetParam("OwnerTaxOffice"); }
            set { Param.SetParam("OwnerTaxOffice", value); }
        }

        public static string OwnerTaxCode
        {
            get { return Param.GetParam("OwnerTaxCode"); }
            set { Param.SetParam("OwnerTaxCode", value); }
        }

        public static string OwnerBranchNo
        {
            get
            {
                return OwnerPerson?.BranchNo;
            }
            set
            {
                var person = OwnerPerson;
                if (person != null)
                {
                    person.BranchNo = value;
                }
                person?.Save();
            }
        }


        /// <summary>
        /// An instance property that passes straight through to the ArmFileName Param row.
        /// </summary>
        public string ArmFileName
        {
            get { return Param.GetParam("ArmFileName"); }
            set { Param.SetParam("ArmFileName", value); }
        }

        public bool AddOldRemainTo4ColumnBilan
        {
            get { return Param.GetParam("AddOldRemainTo4ColumnBilan").Val() > 0; }
        }

        /// <summary>
        /// True when the param is above zero or when either AppConfig flag, UseAsia or UseTaxGov,
        /// is set. With either flag on, the param cannot turn the feature off.
        /// </summary>
        public bool UseEditByPencil
        {
            get { return Param.GetParam("UseEditByPencil").Val() > 0 || AppConfig.Instance().UseAsia || AppConfig.Instance().UseTaxGov; }
        }

        /// <summary>
        /// First normalises selectedItems into an int sequence, trying in turn a typed
        /// IEnumerable&lt;int&gt;, a non-generic IEnumerable or object[] cast element-wise to int,
        /// and a single boxed int. Null or any other input excludes nothing. It then takes every
        /// SelectClosingJournalType item as an int, removes the selected ones and hands the rest to
        /// GetOrValue. For example, items {1,2,4} with selection [2] leave {1,4}.
        /// </summary>
        public static int ExcludedClosingJournalTypeVal(object selectedItems)
        {
            var closingJournalTypes = selectedItems as IEnumerable<int>;
            if (closingJournalTypes == null)
            {
                var journalTypes = selectedItems as System.Collections.IEnumerable;
                // Cast<int> is lazy, so an element that is not a boxed int only throws
                // InvalidCastException later, when Except is enumerated.
                closingJournalTypes = journalTypes?.Cast<int>();
            }
            if (closingJournalTypes == null)
            {
                var journalTypes = selectedItems as object[];
                closingJournalTypes = journalTypes?.Cast<int>();
            }
            if (closingJournalTypes == null && selectedItems is int)
            {
                var journalType = (int) selectedItems;
                closingJournalTypes = new[] {journalType};
            }
            IEnumerable<int> journalTypeVals = SelectClosingJournalType.EnumSelectItems().Select(x => (int) x);
            if (closingJournalTypes != null)
            {
                journalTypeVals = journalTypeVals.Except(closingJournalTypes);
            }
            return journalTypeVals.GetOrValue();
        }

        /// <summary>
        /// Tests the level value against SubSb, Place, Center and Project in that order with
        /// HasEnum. The first match decides, so a value matching several maps to the earliest one.
        /// No match gives Account.
        /// </summary>
        public static EAccountType AccountLevelToAccountType(int xAccLvl)
        {
            if (EAccountLevel.SubSb.HasEnum<EAccountLevel>(xAccLvl))
            {
                return EAccountType.SubSb;
            }
            if (EAccountLevel.Place.HasEnum<EAccountLevel>(xAccLvl))
            {
                return EAccountType.Place;
            }
            if (EAccountLevel.Center.HasEnum<EAccountLevel>(xAccLvl))
            {
                return EAccountType.Center;
            }
            if (EAccountLevel.Project.HasEnum<EAccountLevel>(xAccLvl))
            {
                return EAccountType.Project;
            }
            return EAccountType.Account;
        }

        /// <summary>
        /// Returns false only for Place, Center or Project when its Use flag is off, and true for
        /// every other type. For example, with UseCenter off and UsePlace on, Center gives false
        /// and Place gives true.
        /// </summary>
        public static bool UseAccType(EAccountType x)
        {
            var kernelMgr = Instance();
            return !((EAccountType.Place == x && !kernelMgr.UsePlace
                      || EAccountType.Center == x && !kernelMgr.UseCenter) || EAccountType.Project == x && !kernelMgr.UseProject) ;
        }

        /// <summary>
        /// Group level 1 admits only Ledger and Account. Group level 2 admits levels whose numeric
        /// value is 4 or more, filtered by the same Use flags as UseAccType. Every other
        /// combination, including any other group level, returns false.
        /// </summary>
        public static bool UseAccLevel(int GroupLevel, EAccountLevel x)
        {
            if (GroupLevel == 1 && (x == EAccountLevel.Ledger || x == EAccountLevel.Account))
            {
                return true;
            }
            if (GroupLevel == 2 && (int) x >= 4)
            {
                var kernelMgr = Instance();
                return !((EAccountLevel.Place == x && !kernelMgr.UsePlace
                          || EAccountLevel.Center == x && !kernelMgr.UseCenter) || EAccountLevel.Project == x && !kernelMgr.UseProject) ;
            }
            return false;
        }

        /// <summary>
        /// Lists account types other than value 0 and other than types disabled by UseAccType. Only
        /// the "RcvPaySbjDuration" subject supplies an ordering key: Project gets -1000, Place gets
        /// -900 and every other type keeps its numeric value. Any other subject passes a null
        /// order. A null list from EnumSelectItems becomes an empty list.
        /// </summary>
        public static IList<EAccountType> AccountTypeOrderedListFor(string xListSubject = "")
        {
            Func<EAccountType, int> order = null;
            if (xListSubject == "RcvPaySbjDuration")
            {
                order = x => x == EAccountType.Project ? -1000 : x == EAccountType.Place ? -900 : (int)x;
            }
            var types = xListSubject == "RcvPaySbjDuration"
                            ? CalrenorOther.EnumSelectItems(x => (int) x != 0 && UseAccType(x), order)
                            : CalrenorOther.EnumSelectItems<EAccountType>(x => (int) x != 0 && UseAccType(x), order);
            return types?.ToList() ?? new List<EAccountType>();
        }


        /// <summary>
        /// UsePlace and UseProject read through Val(), while UseCenter reads through GetIntParam.
        /// All three return true when their value is above zero.
        /// </summary>
        public bool UsePlace
        {
            get { return Param.GetParam("UsePlace").Val() > 0; }
        }

        public bool UseCenter
        {
            get
            {
                return Param.GetIntParam("UseCenter") > 0;
            }
        }

        public bool UseProject
        {
            get { return Param.GetParam("UseProject").Val() > 0; }
        }

        /// <summary>
        /// True only when projects are enabled as well, so the param alone cannot require a
        /// disabled project level.
        /// </summary>
        public bool ProjectIsRequired
        {
            get { return UseProject && Param.GetParam("ProjectIsRequired").Val() > 0; }
        }

        /// <summary>
        /// Reads the precision and currency params once and stores the results in static fields.
        /// Those fields back DecimalDigits, CurrencyDecimalDigits, their formats and the Epsilon
        /// values. The results are also pushed into CReport2, along with the report border colour.
        /// An unset base currency, ECurrency.None, is treated as IRR.
        /// </summary>
        private static void SetDigitsParam()
        {
            var digits = Param.GetParam("DecimalDigits");
            var currencyDigits = Param.GetParam("CurrencyDecimalDigits");
            useMultiCurrency = Param.GetIntParam("UseMultiCurrency") > 0;
            baseCurrencyType = (ECurrency) Param.GetIntParam("BaseCurrencyType");
            if (baseCurrencyType == ECurrency.None)
            {
                baseCurrencyType = ECurrency.IRR;
            }
            // Defaults to 2 decimals only when DecimalDigits is empty, multi-currency is on and
            // the base currency is not IRR. Otherwise the param's Val() is used as is.
            if (string.IsNullOrEmpty(digits) && useMultiCurrency && baseCurrencyType != ECurrency.IRR)
            {
                decimalDigits = 2;
            }
            else
            {
                decimalDigits = digits.Val();
            }
            // The exponent has a floor of 1, so Epsilon is at most 0.1. Zero digits gives 0.1, 2
            // gives 0.01 and 3 gives 0.001.
            Epsilon = Math.Pow(10, -1*Math.Max(1, decimalDigits));
            EpsilonDecimal = Convert.ToDecimal(Epsilon);
            CReport2.Decimal_Digits = decimalDigits;
            if (useMultiCurrency)
            {
                if (string.IsNullOrEmpty(currencyDigits))
                {
                    // With multi-currency on and no explicit setting, currency amounts get two
                    // more decimals than base amounts, so 2 becomes 4. With multi-currency off,
                    // currency digits always equal the base digits.
                    currencyDecimalDigits = decimalDigits + 2;
                }
                else
                {
                    currencyDecimalDigits = currencyDigits.Val();
                }
            }
            else
            {
                currencyDecimalDigits = decimalDigits;
            }
            decimalFormat = decimalDigits.DecimalFormat();
            currencyDecimalFormat = currencyDecimalDigits.DecimalFormat();
            CReport2.CurrencyDecimal_Digits = currencyDecimalDigits;
            CReport2.SetBorderColor(Param.GetParam("ReportBorderColor"));
            
        }

        /// <summary>
        /// The setting (Param row IsCompleteFinancialModel) under which a cheque entered with a receipt is saved with it.
        /// </summary>
        public bool IsCompleteFinancialModel => Param.GetIntParam("IsCompleteFinancialModel") > 0;

        /// <summary>
        /// This getter and the precision getters below it call GetParam, discard the result, and
        /// return the static field set by SetDigitsParam. A changed param is therefore not
        /// reflected until SetDigitsParam runs again.
        /// </summary>
        public bool UseMultiCurrency
        {
            get
            {
                Param.GetParam("UseMultiCurrency");
                return useMultiCurrency;
            }
        }


        public int DecimalDigits
        {
            get
            {
                Param.GetParam("DecimalDigits");
                return decimalDigits;
            }
        }

        public string DecimalFormat
        {
            get
            {
                Param.GetParam("DecimalDigits");
                return decimalFormat;
            }
        }

        public int CurrencyDecimalDigits
        {
            get
            {
                Param.GetParam("CurrencyDecimalDigits");
                return currencyDecimalDigits;
            }
        }

        /// <summary>
        /// Math.Round without a MidpointRounding argument rounds halves to even, so 0.125 at 2
        /// digits gives 0.12. A digit count outside 0 to 15 makes Math.Round throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public double CurrencyRound( double amt)
        {
            return Math.Round(amt, this.CurrencyDecimalDigits);
        }

        public string CurrencyDecimalFormat
        {
            get
            {
                Param.GetParam("CurrencyDecimalDigits");
                return currencyDecimalFormat;
            }
        }


        /// <summary>
        /// Recomputed on every read. An empty param means three more digits than the currency
        /// amounts, so 4 currency digits become 7.
        /// </summary>
        public int UnitAmountDecimalDigits
        {
            get 
            {
                int? val= null;
                var unitAmountDecimalDigits = Param.GetParam("UnitAmountDecimalDigits");
                val = string.IsNullOrEmpty(unitAmountDecimalDigits)
                              ? CurrencyDecimalDigits + 3
                              : unitAmountDecimalDigits.Val();
                return val.Value;
            }
        }

        /// <summary>
        /// Built on the first read and kept in unitAmountDecimalFormat. Later changes to
        /// UnitAmountDecimalDigits are not picked up while that field holds a value.
        /// </summary>
        public string UnitAmountDecimalFormat
        {
            get
            {
                return unitAmountDecimalFormat
                       ?? (unitAmountDecimalFormat = UnitAmountDecimalDigits.DecimalFormat());
            }
        }

        /// <summary>
        /// تعداد ارقام اعشار مقادير تعدادي
        /// </summary>
        public int QtyDecimalDigits
        {
            // Each read has side effects. It sets CReport2.QtyDecimal_Digits and refreshes
            // QtyEpsilon and QtyEpsilonDecimal, with the same floor of 1 as Epsilon: 0 digits
            // gives 0.1 and 3 gives 0.001.
            get
            {
                int? val=null;
                
                    var digits = Param.GetIntParam("QtyDecimalDigits");
                    CReport2.QtyDecimal_Digits = digits;
                    val = digits;
                QtyEpsilon = Math.Pow(10, -1 * Math.Max(1, val.Value));
                QtyEpsilonDecimal = Convert.ToDecimal(QtyEpsilon);

                return val.Value;
            }
        }

        /// <summary>
        /// Cached after the first read, so the QtyDecimalDigits side effects run through this
        /// getter only once.
        /// </summary>
        public string QtyDecimalFormat
        {
            get
            {
                return qtyDecimalFormat
                       ?? (qtyDecimalFormat = QtyDecimalDigits.DecimalFormat());
            }
        }

        /// <summary>
        /// Not cached, unlike QtyDecimalFormat. Each call rereads QtyDecimalDigits, with its side
        /// effects, and passes neg on to DecimalFormat.
        /// </summary>
        public string QtyDecimalFormatWithNeg(string neg = null)
        {
               return QtyDecimalDigits.DecimalFormat(neg);
        }

        public bool ShowCurrencyRateOnStartup
        {
            get { return Param.GetParam("ShowCurrencyRateOnStartup").Val() > 0; }
            set { Param.SetParam("ShowCurrencyRateOnStartup", value ? "1" : "0"); }
        }

        /// <summary>
        /// The getter needs multi-currency on as well as the param above zero. The setter stores
        /// the flag whether or not multi-currency is on.
        /// </summary>
        public bool CurrencyRateChangeGenld
        {
            get { return @Instance().UseMultiCurrency && Param.GetIntParam("CurrencyRateChangeGenld") > 0; }
            set { Param.SetParam("CurrencyRateChangeGenld", value ? "1" : "0"); }
        }

        

        public int CurrencyRateChangeAccountID
        {
            get { return Param.GetIntParam("CurrencyRateChangeAccountID"); }
            set { Param.SetParam("CurrencyRateChangeAccountID", value.ToString()); }
        }

        /// <summary>
        /// The getter throws a translated message when the cached param resolves to no account, so
        /// callers that may run without this setting should check CurrencyRateChangeAccountID
        /// first. The setter stores the account's ID, and null becomes 0.
        /// </summary>
        public CAccount CurrencyRateChangeAccount
        {
            get
            {
                var acc = Param.GetCachedParam<CAccount>("CurrencyRateChangeAccountID");
                if (acc == null)
                {
                    throw new Exception("در تنظيمات حساب تسعير ارز را مشخص نماييد.".Translate());
                }
                return acc;
            }
            set { CurrencyRateChangeAccountID = value != null ? value.ID : 0; }
        }

        public bool GenLdReviewOrderByID
        {
            get { return Param.GetParam("GenLdReviewOrderByID").Val() > 0; }
            set { Param.SetParam("GenLdReviewOrderByID", value ? "1" : "0"); }
        }

        public bool IsCheckOrderDocNo
        {
            get { return Param.GetParam("IsCheckOrderDocNo").Val() > 0; }
            set { Param.SetParam("IsCheckOrderDocNo", value ? "1" : "0"); }
        }

        public bool IgnoreDocKindForDocNoForBookAndTreasury
        {
            get { return Param.GetIntParam("IgnoreDocKindForDocNoForBookAndTreasury") > 0; }
            set { Param.SetParam("IgnoreDocKindForDocNoForBookAndTreasury", value ? "1" : "0"); }
        }

        /// <summary>
        /// The value is loaded lazily into the nullable field. The setter writes the param and
        /// clears the field so the next read reloads it. A change made to the Param row any other
        /// way is not seen until that happens.
        /// </summary>
        public bool IgnoreBankAccount
        {
            get
            {
                ignoreBankAccount = ignoreBankAccount ??
                    (Param.GetParam("IgnoreBankAccount").Val() > 0);

                return ignoreBankAccount.Value;
            }
            set
            {
                Param.SetParam("IgnoreBankAccount", value ? "1" : "0");
                ignoreBankAccount = null;
            }
        }

        public bool UseBankAccount { get { return !IgnoreBankAccount; } }

        /// <summary>
        /// Held only in memory and never stored. While true, it forces CheckAccountNature to false
        /// whatever the param says.
        /// </summary>
        public bool IngnoreCheckAccountNature { get; set; }
        
        public bool CheckAccountNature
        {
            get { return !IngnoreCheckAccountNature && Param.GetIntParam("CheckAccountNature") > 0; }
        }

        /// <summary>
        /// Returns the raw integer rather than a flag, so callers can tell apart values above 1.
        /// </summary>
        public int UseGenNo
        {
            get { return Param.GetIntParam("UseGenNo"); }
        }

        public bool ShowPlace
        {
            get { return Param.GetParam("ShowPlace").Val() > 0; }
        }

        public bool PrintSubSb
        {
            get { return Param.GetParam("PrintSubSb").Val() > 0; }
            set { Param.SetParam("PrintSubSb", value ? "1" : "0"); }
        }

        public bool PrintCenter
        {

            get { return Param.GetParam("PrintCenter").Val() > 0; }
            set { Param.SetParam("PrintCenter", value ? "1" : "0"); }
        }

        public bool PrintProject
        {
            get { return Param.GetParam("PrintProject").Val() > 0; }
           set { Param.SetParam("PrintProject", value ? "1" : "0"); }
        }

        public bool PrintPlace
        {
            get { return Param.GetParam("PrintPlace").Val() > 0; }
            set { Param.SetParam("PrintPlace", value ? "1" : "0"); }
        }

        public bool PrintDocRefNo
        {
            get { return Param.GetParam("PrintDocRefNo").Val() > 0; }
            set { Param.SetParam("PrintDocRefNo", value ? "1" : "0"); }
        }

        /// <summary>
        /// A missing value is seeded as "1" and written back, so the first read stores true as the
        /// default.
        /// </summary>
        public bool PrintDetailLedger
        {
            get
            {
                var val = Param.GetParam("PrintDetailLedger");
                if (string.IsNullOrEmpty(val))
                {
                    val = "1";
                    Param.SetParam("PrintDetailLedger", val);
                }
                return val.Val() > 0;
            }
            set { Param.SetParam("PrintDetailLedger", value ? "1" : "0"); }
        }

        /// <summary>
        /// A missing value is seeded as "0" and written back, so the default stored is false.
        /// </summary>
        public bool PrintDetailSubsi
        {
            get
            {
                var val = Param.GetParam("PrintDetailSubsi");
                if (string.IsNullOrEmpty(val))
                {
                    val = "0";
                    Param.SetParam("PrintDetailSubsi", val);
                }
                return val.Val() > 0;
            }
            set { Param.SetParam("PrintDetailSubsi", value ? "1" : "0"); }
        }

        public bool PrintDetailAmount
        {
            get { return Param.GetParam("PrintDetailAmount").Val() > 0; }
            set { Param.SetParam("PrintDetailAmount", value ? "1" : "0"); }
        }

        public bool PrintSummarizeItems
        {
            get { return Param.GetParam("PrintSummarizeItems").Val() > 0; }
            set { Param.SetParam("PrintSummarizeItems", value ? "1" : "0"); }
        }

        /// <summary>
        /// The first read of a missing value copies the current PrintSummarizeItems setting and
        /// stores it. After that the two settings change independently.
        /// </summary>
        public bool PrintIgnoreSummarizeSingleItems
        {
            get
            {
                var val = Param.GetParam("PrintIgnoreSummarizeSingleItems");
                if (string.IsNullOrEmpty(val))
                {
                    val = PrintSummarizeItems ? "1" : "0";
                    Param.SetParam("PrintIgnoreSummarizeSingleItems", val);
                }
                return val.Val() > 0;
            }
            set { Param.SetParam("PrintIgnoreSummarizeSingleItems", value ? "1" : "0"); }
        }

        public bool PrintTabularGenLd
        {
            get { return Param.GetParam("PrintTabularGenLd").Val() > 0; }
            set { Param.SetParam("PrintTabularGenLd", value ? "1" : "0"); }
        }

        public bool PrintTabularGenLdSubSbName
        {
            get { return Param.GetParam("PrintTabularGenLdSubSbName").Val() > 0; }
            set { Param.SetParam("PrintTabularGenLdSubSbName", value ? "1" : "0"); }
        }

        public bool DocPrintTabularGenLd
        {
            get { return Param.GetParam("DocPrintTabularGenLd").Val() > 0; }
            set { Param.SetParam("DocPrintTabularGenLd", value ? "1" : "0"); }
        }

        public bool PrintOutlineAccounts
        {
            get { return Param.GetParam("PrintOutlineAccounts").Val() > 0; }
            set { Param.SetParam("PrintOutlineAccounts", value ? "1" : "0"); }
        }

        public bool DocPrintOutlineAccounts
        {
            get { return Param.GetParam("DocPrintOutlineAccounts").Val() > 0; }
            set { Param.SetParam("DocPrintOutlineAccounts", value ? "1" : "0"); }
        }

        /// <summary>
        /// Seeded from PrintDetailAmount the same way. The document print setting starts equal to
        /// the general one and then diverges only through its own setter.
        /// </summary>
        public bool DocPrintDetailAmount
        {
            get
            {
                var val  = Param.GetParam("DocPrintDetailAmount");
                if(string.IsNullOrEmpty(val))
                {
                    val = this.PrintDetailAmount ? "1" : "0";
                    Param.SetParam("DocPrintDetailAmount", val);
                }
                return val.Val() > 0;
            }
            set { Param.SetParam("DocPrintDetailAmount", value ? "1" : "0"); }
        }
    }
}
