/*
 * Stores a detail account as a tree node, along with its party contact, identity, payment and
 * currency data and its links to CAccount frames. New creates one, opening a DB session when none
 * is given, and starts it with an empty Accounts set. OnValidate checks document-kind changes and
 * the card and IBAN lists kept in ExtraValsObject. Save(IList) then rewrites the account links
 * from both sides in a second session. Currency state lives in CurrencyType as a numeric string,
 * which CurrentCurrency, CurrentCurrencyType and CurrentCurrencySymbol all read or write through,
 * and OnDelete removes link rows before the base delete.
 */
using System;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using Solvorio.AccessControl;
using NHibernate;
using NHibernate.Linq;
using System.Linq;
using System.Collections;
using Solvorio.Kernel.Currency;
using System.Linq.Expressions;
using System.Data.Common;

namespace Solvorio.Kernel
{

    public class CSubSb : CAccount<CSubSb>, IAttachmentMaster, ICurrencyable {

        /// <summary>
        /// Backing fields for the currency properties; currentCurrency is overwritten from
        /// CurrencyType on every read of CurrentCurrency whenever CurrencyType is set.
        /// </summary>
        public CurrencyPickerType currentCurrencyType;
        public ECurrency currentCurrency;
        public string currentCurrencySymbol;

        public static CSubSb New(CSubSb parent, Boolean isLeaf) {
            // Delegates to the session overload, with RunWithDBSession supplying the DBSession.
            return CalrenorOther.RunWithDBSession<CSubSb>(s => New(parent, isLeaf, s), true);
        }
        public static CSubSb New(CSubSb parent, Boolean isLeaf, DBSession dbs) {
            CSubSb sub = new CSubSb { IsLeaf = isLeaf };
            sub.Init(parent, dbs);
            // Set after Init so a new node starts with a non-null, empty link set that AddAccount
            // and Save can fill.
            sub.Accounts = new BindingSet<CAccount>();
            return sub;
        }

        public EDocKind DocKind { get; set; }

        public String FName { get; set; }
        public String LName { get; set; }
        public override String Title { get { return "تفصيلي".Translate(); } }
        public String Address { get; set; }
        public String State { get; set; }
        public String City { get; set; }
        public String Tel { get; set; }
        public String Fax { get; set; }
        public String Mobile { get; set; }
        public String Email { get; set; }
        public String PostalCode { get; set; }
        public String SSN { get; set; }
        public String SSNTitle {
            // Foreign status takes precedence; otherwise a real person gets one title, and a legal
            // or unset person type gets the other, since a null IsReal counts as false.
            get { return Forigen ? "كد اتباع خارجي".Translate() : ((IsReal ?? false) ? "کد ملي".Translate() : "شناسه ملي".Translate()); }
        }
        public String ZeroSSN {
            // An unset person type falls back to the legal placeholder because IsReal ?? false.
            get { return (IsReal ?? false) ? CalrenorOther.EMPTY_REAL_SSN : CalrenorOther.EMPTY_LEGAL_SSN; }
        }
        public bool SSNIsEmpty { get { return SSN.Empty(true); } }
        public bool SSNIsReserved { get { return CalrenorOther.RESERVED_SSN.Equals((SSN ?? "")); } }
        public String EcoCode { get; set; }
        public bool Forigen { get; set; }
        public ESubsbTaxType IncludeTaxType { get; set; }
        public virtual bool IsBankAccount { get { return false; } }
        public String IncludeTaxTypeTitle {
            get { return IncludeTaxType.GetEnumDescription(); }
        }
        public ESubSbPersonType PersonType { get; set; }
        public Boolean? IsLegal {
            // Null when PersonType is None, so callers can tell an unknown type apart from false.
            get { return PersonType != ESubSbPersonType.None ? (PersonType == ESubSbPersonType.Legal) : default(Boolean?); }
        }
        public Boolean? IsReal {
            get { return PersonType != ESubSbPersonType.None ? (PersonType == ESubSbPersonType.Real) : default(Boolean?); }
        }
        public String TelAddress {
            get { return Tel + " " + Address; }
        }
        public String IBNO { get; set; }
        public String BDCNO { get; set; }

        public String PayInfo {
            get {
                // Empty outside Farsi culture. Otherwise IBNO wins over BDCNO, and the card shows
                // only when IBNO is empty. The SSN part is appended only when it validates for the
                // person type; for example, an empty IBNO, a set BDCNO and an invalid SSN give
                // just the card label and number.
                return !AppConfig.Instance().CultureIsFa ? "" :
                    (!IBNO.Empty() ? "شبا".Translate() + " " + IBNO : !BDCNO.Empty() ? "كارت".Translate() + " " + BDCNO : "")
                    + (SSN.ValidateSSN(IsLegal, Forigen) ? " " + SSNTitle + " " + SSN : "");
            }
        }
        public String NameWithPayInfo {
            get { return (Name + " " + PayInfo).Trim(); }
        }
        public override string DisplayName {
            // Appends PayInfo only in Farsi culture when the SubSbShowPayInfo parameter is
            // positive; Trim drops the trailing space when PayInfo is empty.
            get { return AppConfig.Instance().CultureIsFa && Param.GetIntParam("SubSbShowPayInfo", true) > 0 ? (base.DisplayName + " " + PayInfo).Trim() : base.DisplayName; }

        }
        [Exportable(false)]
        public ISet<CAccount> Accounts { get; set; }
        /// <summary>
        /// The accounts (frames) the detail account may be used with.
        /// </summary>
        public IEnumerable<CAccount> GetAccountFrames() => Accounts ?? Enumerable.Empty<CAccount>();

        public Object[] PlaceIDs {
            get {
                try {
                    // Places is stored as a comma-separated string in ExtraValsObject; entries
                    // that fail to parse become 0 because TryParse leaves 0, so "3, x,5" yields 3,
                    // 0, 5. Any exception during the read returns null.
                    return ExtraValsObject?["Places"]?.ToString()?.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)?.Select((string i) => {
                        int.TryParse(i.Trim(), out int i2);
                        return (object)i2;
                    })?.ToArray();
                } catch {
                    return null;
                }
            }
            // Null clears the entry; otherwise the values are joined with commas, the format the
            // getter splits on.
            set => ExtraValsObject["Places"] = value == null ? null : string.Join(",", value);
        }

        public bool CheckPlace(int placeID) {
            // Place 0, or place tracking switched off, means no restriction.
            if(placeID == 0 || !CKernelMgr.Instance().UsePlace) {
                return true;
            }
            var s = PlaceIDs;
            // No stored places, whether null or empty, also allows every place; otherwise the id
            // must appear in the list, with each boxed int unboxed for the comparison.
            return s == null || !s.Any() || s.Any(x => (int)x == placeID);
        }
        #region ModifiableAttachments
        public String[] LoadedProperties { get => base.LoadedProperties; set => base.LoadedProperties = value; }
        public Object[] LoadedStates { get => base.LoadedStates; set => base.LoadedStates = value; }
        public NHibernate.Type.IType[] LoadedTypes { get => base.LoadedTypes; set => base.LoadedTypes = value; }

        #endregion

        public int AttachmentCount { get; set; }
        public string DocDescription { get { return this.DisplayName; } }

        public bool ModifiableAttachments {
            // Attachments can change only on saved records that are not system objects.
            get { return !IsSystemObj && !IsNew; }
        }

        #region currency
        public bool HasMultiCurrency {
            // Mirrors the global multi-currency switch; the setter ignores assignments.
            get => CKernelMgr.Instance().UseMultiCurrency;
            set { }
        }

        /// <summary>
        /// Holds the numeric ECurrency value as a string and is the single store that
        /// CurrentCurrency reads and writes; CurrencyTypeList is derived from it through
        /// CurrencyUtility.
        /// </summary>
        public string CurrencyType {
            get;
            set;
        }

        public List<ECurrency> CurrencyTypeList => CurrencyUtility.GetCurrenciesList(CurrencyType);

        public CurrencyPickerType CurrentCurrencyType {
            // Builds a new picker from CurrentCurrency on each read, so the getter does not return
            // the stored currentCurrencyType object.
            get => new CurrencyPickerType { CurrentCurrency = CurrentCurrency };
            set {
                currentCurrencyType = value;
                if (currentCurrencyType != null) {
                    CurrentCurrency = currentCurrencyType.CurrentCurrency;
                }
            }
        }

        public ECurrency CurrentCurrency {
            get {
                // A set CurrencyType overrides the cached field, so "2" yields (ECurrency)2;
                // int.Parse throws on a non-numeric string.
                if (CurrencyType != null) {
                    currentCurrency = (ECurrency)int.Parse(CurrencyType);
                }
                return currentCurrency;
            }
            set {
                currentCurrency = value;
                // Writes through to CurrencyType so the value survives later reads of the getter.
                CurrencyType = ((int)currentCurrency).ToString();
            }
        }
        public string CurrencyAgreementRate {
            get;
            set;
        }
        public string CurrentCurrencySymbol {
            get {
                return CurrentCurrency.GetSymbolCurrency();
            }
            set {
                currentCurrencySymbol = value;
                // An empty symbol is stored but leaves CurrentCurrency unchanged; the getter
                // always derives the symbol from CurrentCurrency.
                if (!currentCurrencySymbol.Empty()) {
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
                }
            }
        }

        public double DebitCurrencyAmount {
            get;
            set;
        }
        public double CreditCurrencyAmount {
            get;
            set;
        }

        public bool ValidateCurrency() {
            return true;
        }

        public double CurrentCurrencyRate { get; }
        #endregion
        protected override bool existName(DBSession dbs) {
            // For a leaf node with a real SSN (not empty, not reserved) and a positive
            // SubSbAllowDublicatedName, a duplicate is another record with the same trimmed Name
            // and the same trimmed SSN, excluding this record's own ID once saved. The doubled
            // braces leave a {0} alias placeholder. Every other case uses the base name check.
            return (IsLeaf) && !SSNIsEmpty && !SSNIsReserved && Param.GetIntParam("SubSbAllowDublicatedName", true) > 0 ? Exist<CSubSb>(dbs,
                   Condition.Merge((IsNew ? "" : string.Format("{{0}}.ID <> {0}", ID)),
                   Condition.Make("ltrim(rtrim({0}.Name))", Name.Trim()),
                   Condition.Make("ltrim(rtrim({0}.SSN))", SSN.Trim())))
                : base.existName(dbs);
        }

        public override void OnValidate(ISession s) {
            base.OnValidate(s);
            // Document-kind checks run only when more than one document kind is in use.
            if (AccessMgr.Instance().UsedDocKind > 1)
                CanChangeDocKind(this, s);

            // Card and IBAN lists come from ExtraValsObject under BDCNs and IBNOs; an empty object
            // gives an empty string.
            var rawBankDebitCardNos = (ExtraValsObject?.ToString()).Empty() ? "" : ExtraValsObject["BDCNs"]?.ToString();
            var rawInternationalBankNos = (ExtraValsObject?.ToString()).Empty() ? "" : ExtraValsObject["IBNOs"]?.ToString();
            // Invalid entries from both lists are collected first so that one exception reports
            // every problem.
            List<string> invalidBankNos = GetInvalidItems(rawBankDebitCardNos, CalrenorOther.ValidBankDebitCardNo);
            List<string> invalidInternationalBankNos = GetInvalidItems(rawInternationalBankNos, CalrenorOther.ValidInternationalBankNo);
            var errorMessages = new List<string>();

            if (invalidBankNos != null && invalidBankNos.Any()) {
                errorMessages.Add("شماره\u200C کارت هاي زیر نامعتبر هستند:" + Environment.NewLine + string.Join("، ", invalidBankNos));
            }

            if (invalidInternationalBankNos != null && invalidInternationalBankNos.Any()) {
                errorMessages.Add("شماره\u200Cهای شباهاي زیر نامعتبر هستند:" + Environment.NewLine + string.Join("، ", invalidInternationalBankNos));
            }

            if(errorMessages != null && errorMessages.Any()) {
                // All messages are joined and translated together, so validation fails with a
                // single combined error.
                throw new Exception(string.Join(Environment.NewLine, errorMessages).Translate());
            }
        }

        private List<string> GetInvalidItems(string rawValue, Func<string, bool> validator) {
            if (rawValue.Empty()) {
                return new List<string>();
            }
            // Entries are split on ';', trimmed and stripped of blanks, and each distinct failing
            // entry is returned once; for example, "a; b;;a" with a invalid yields just a.
            return rawValue?.Split(new[] { ';' })?.Select(i => i.Trim())?.Where(i => !string.IsNullOrEmpty(i) && !validator(i))?.Distinct()?.ToList();
        }

        /// <summary>
        /// Replaces Accounts with refAccounts and saves through the base. It then reloads the
        /// record in a second session, detaches it from every previously linked account and
        /// attaches it to each listed one, saving from the account side before committing. Passing
        /// null keeps the links and only does the base save.
        /// </summary>
        public void Save(IList refAccounts) {
            if (refAccounts != null) {
                Accounts.Clear();
                foreach (CAccount account in refAccounts) {
                    Accounts.Add(account);
                }
            }

            base.Save();
            if (refAccounts == null) return;
            DBSession s = new DBSession(false, true);
            // Reloaded through the new session s, which the account loads below also use.
            CSubSb subsb = CTree<CSubSb>.Get(s, ID); // To remove AccountSubb Records
            foreach (CAccount account in subsb.Accounts) {
                CAccount acc = CAccount.Get<CAccount>(s, account.ID);
                acc.SubSbs.Remove(subsb);
                s.Save(acc);
            }
            subsb.Accounts.Clear();
            foreach (CAccount account in refAccounts) {
                CAccount acc = CAccount.Get<CAccount>(s, account.ID);
                acc.SubSbs.Add(subsb);
                s.Save(acc);
            }
            s.Save(subsb);
            s.Commit();
        }


        /// <summary>
        /// Loads by ID in its own session and touches each account's SubSbs count before closing,
        /// so those collections are read while the session is open; finally closes the session even
        /// if the load throws.
        /// </summary>
        public static CSubSb GetXX(int xID) {
            DBSession dbs = new DBSession(true, true);
            try {
                CSubSb subSb = CSubSb.GetX<CSubSb>(dbs, xID);
                var accs = subSb?.Accounts;
                if (accs != null) {
                    var temp = accs.Sum(x => x.SubSbs.Count);
                }
                return subSb;
            } finally {
                dbs.Close();
            }
        }

        /// <summary>
        /// Returns true when the change is allowed and throws otherwise; compares the edited object
        /// with its stored copy loaded by ID.
        /// </summary>
        public static bool CanChangeCurrencyType(CSubSb xSubSb) {

            if (xSubSb.IsNew || !CKernelMgr.Instance().UseMultiCurrency)
                return true;

            CSubSb subsb = CSubSb.GetX<CSubSb>(xSubSb.ID);

            // Allowed when either currency string is empty, when a bank account keeps its current
            // currency, or when a non-bank account's new list still holds every stored currency,
            // for example stored 1,2 against new 1,2,3.
            if (subsb.CurrencyType.Empty() || xSubSb.CurrencyType.Empty() || (xSubSb.IsBankAccount && subsb.CurrentCurrency.Equals(xSubSb.CurrentCurrency)
                || !xSubSb.IsBankAccount && subsb.CurrencyTypeList.All(s => xSubSb.CurrencyTypeList.Contains(s)))) {
                //اگر نوع ارز تغيير نکرده باشد و يا ارز فعلي تغيير نکرده باشد و يا تغييري که نوع ارز داده است اشتباه نباشد
                return true;
            }

            // Takes the first stored currency that is missing from the new list. Bank accounts use
            // the stored current currency instead.
            var removedCurr = xSubSb.IsBankAccount || subsb.CurrencyType.Empty() || xSubSb.CurrencyType.Empty() ? ECurrency.None :
                subsb.CurrencyTypeList.Except(xSubSb.CurrencyTypeList).FirstOrDefault();

            // Bank accounts check the stored current currency; other accounts check the removed
            // one, taking Math.Abs of its numeric value.
            int currencyType = xSubSb.IsBankAccount ? (int)subsb.CurrentCurrency : Math.Abs((int)removedCurr);

            DBSession s = new DBSession(false, true);

            // check if subsb has genldItem documents
            string c = Condition.Merge("i." + "SubSb" + ".ID=" + xSubSb.ID.ToString(),
                "Isnull(" + "i." + "CurrentCurrency" + ",0)=" + currencyType.ToString(), true);
            // Looks for any ledger item on this detail account in that currency, counting a null
            // currency as 0.
            object o = s.GetFirstResult("Select " + "i." + "ID" + " From CGenLdItem " + "i" + " Where " + c);
            s.Close();

            if (o == null)//There is no GenLdItem to subsb xSubBS
                return true;

            // The message names the removed currency, or for a bank account the stored current
            // currency.
            string currTitle = !xSubSb.IsBankAccount ? CurrencyUtility.CurrencyTitle((ECurrency)currencyType) : CurrencyUtility.CurrencyTitle(subsb.CurrentCurrency);
            throw new Exception("تفصيلي {0} با ارز {1} گردش دارد و نمي توان ارز آنرا حذف كرد".Translate(xSubSb.Name, currTitle));
        }

        public static void CanChangeDocKind(CSubSb xSubSb, ISession s) {
            // Skips new records, an unchanged DocKind, single-kind setups, and non-bank records
            // set to None.
            if (xSubSb.IsNew || !xSubSb.IsDirty("DocKind") || AccessMgr.Instance().UsedDocKind <= 1 || ((xSubSb.DocKind == EDocKind.None) && !xSubSb.IsBankAccount))
                return;

            // Looks for ledger items of this detail account whose document has the other kind: SPE
            // is checked against COM, and any other kind against SPE.
            string c = Condition.Merge(Condition.MakeNumeric("{0}.SubSb", xSubSb.ID, true),
                                    Condition.MakeDocKind("{0}.GenericDoc.DocKind", (int)(xSubSb.DocKind == EDocKind.SPE ? EDocKind.COM : EDocKind.SPE)), true);
            if (!CPersistable.Exist<CGenLdItem>(s, c))
                return;

            // Records a validation error on the object instead of throwing.
            xSubSb.AddValidationException("تفصيلي {0} با ساير شعبه ها گردش داشته و نمي توان  ان را  به شعبه {1} تغيير داد".Translate(xSubSb.Name, xSubSb.DocKind.GetEnumDescription()));
        }

		public void AddAccount(CAccount xAccount) {
			// Adds to both sides of the link so the two collections agree.
			Accounts.Add(xAccount);
			xAccount.SubSbs.Add(this);
		}

        public void AddAccount(int xID) {

            using (DBSession s = new DBSession(false, true)) {
                // Loads the account in a short-lived session; the using block disposes it after
                // the explicit Close.
                CAccount acc = CTree<CAccount>.Get(s, xID);
                Accounts.Add(acc);
                acc.SubSbs.Add(this);
                s.Close();
            }
        }

        /// <summary>
        /// Tree creation hooks: param is the parent node, and each override fixes whether the new
        /// node is a leaf.
        /// </summary>
        protected override CSubSb OnNewLeaf(object param) { return New((CSubSb)param, true); }
		protected override CSubSb OnNewNode(object param) { return New((CSubSb)param, false); }

        public override NHibernate.Classic.LifecycleVeto OnDelete(NHibernate.ISession s) {
            // Deletes the link rows with raw SQL enlisted in the session's transaction before the
            // base delete, so the cleanup commits or rolls back together with the delete.
            DbCommand deleteCommand = s.Connection.CreateCommand();
            deleteCommand.CommandText = "Delete From AccountSubsb Where SubSbID=" + ID.ToString();
            s.Transaction.Enlist(deleteCommand);
            deleteCommand.ExecuteNonQuery();
            return base.OnDelete(s);
        }
    }
}
