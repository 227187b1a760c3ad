/*
 * Models a bank account as a leaf sub-ledger item (CSubSb) that carries the bank, branch, account
 * number and type, an optional backing account and a set of cheque decks. Saving a new account can
 * first seed a cheque deck and then registers the account as a sub-ledger item of the kernel's
 * bank account. For this reason base.Save must run before that registration. GetBanksInfo builds
 * one view model per current bank account and joins in the latest transaction date and the latest
 * receipt/payment date found by two grouped queries. Validation ties the backing account to
 * account types, and the remaining balance can combine the account with its backing account.
 */
namespace Solvorio.Kernel
{
    using Solvorio.AccessControl;
    using Solvorio.Common;
    using Solvorio.Resource;
    using NHibernate;
    using NHibernate.Classic;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Solvorio.Tree;

    /// <summary>
    /// The get-or-new lookup is keyed on Code with the BankType, Branch, AccountType and AccountNo
    /// field list, ignoring conflicts and using exact matching.
    /// </summary>
    [GetOrNewAttribute("Code", "BankType,Branch,AccountType,AccountNo", EGetOrNewConflictOptions.Ignore, EGetOrNewMatchOptions.Exact)]
    public class CBankAccount : CSubSb
    {
        /// <summary>
        /// Backing field for ChqDecks; it stays null until the getter creates an empty BindingSet
        /// on first access.
        /// </summary>
        private ISet<CChqDeck> chqDecks;

        public CBankAccount()
            => IsLeaf = true;

        /// <summary>
        /// Reads the class-level GetOrNewAttribute through TypeDescriptor and returns a clone of
        /// it; if the type has no such attribute, the ?. yields null.
        /// </summary>
        public override GetOrNewAttribute GetOrNewAttribute(IDictionary<string, object> sourceData)
            => ((GetOrNewAttribute)TypeDescriptor.GetAttributes(GetType())[typeof(GetOrNewAttribute)])?.Clone();

        public bool IsDefault { get; set; }

        public CBank BankType { get; set; }

        /// <summary>
        /// Optional backing account. OnValidate allows it only on Current accounts and requires it
        /// to be Saving or ShortTerm. GetBankAccountRemain adds its balance.
        /// </summary>
        public CBankAccount Support { get; set; }

        /// <summary>
        /// ID bridge for Support where 0 means none in both directions. Setting 5 loads the account
        /// through Get with the condition "{0}=5", and setting 0 clears Support.
        /// </summary>
        public int SupportID
        {
            get => Support?.ID ?? 0;
            set => Support = value == 0 ? null : Get<CBankAccount>("{0}=" + value);
        }

        public bool HasSupport
            => Support != null;

        public string SupportDsc
            => Support == null ? "" : Support.Dsc;

        /// <summary>
        /// Same 0-means-null bridge for BankType, but the bank is loaded directly by its ID.
        /// </summary>
        public int BankTypeID
        {
            get => BankType?.ID ?? 0;
            set => BankType = value == 0 ? null : Get<CBank>(value);
        }

        public string Bank => BankType == null ? "" : BankType.Name;

        public string Branch { get; set; }

        public string BranchCode { get; set; }

        public string AccountNo { get; set; }

        public override bool IsBankAccount => true;

        [Loggable(false, false)]
        public override string Name { get; set; }

        /// <summary>
        /// When the bank name equals the translated label, only the name is shown. Otherwise, bank
        /// "X", branch "Central", type text "Current" and number "123" give "X - Central Current
        /// 123". Bank is never null here because it falls back to "".
        /// </summary>
        [Loggable(false, false)]
        public string Dsc => (Bank?.Equals(Resource.CalrenorExtensionMethods.Translate("صندوق")) ?? false) ? Bank : (Bank + " - " + Branch + " " + AccountTypeText + " " + AccountNo);

        /// <summary>
        /// Same rule as Dsc but without the branch, so the example above gives "X Current 123".
        /// </summary>
        [Loggable(false, false)]
        public string BankAccountNo => (Bank?.Equals(Resource.CalrenorExtensionMethods.Translate("صندوق")) ?? false) ? Bank : (Bank + " " + AccountTypeText + " " + AccountNo);

        public EBankAccountType AccountType { get; set; }

        /// <summary>
        /// Display text for AccountType, taken from the description of the enum value.
        /// </summary>
        public string AccountTypeText => CalrenorOther.GetEnumDescription<EBankAccountType>(AccountType);

        public string BankAccountOwner { get; set; }

        /// <summary>
        /// Creates an empty BindingSet on first read so callers such as Save can add decks without
        /// a null check; the setter replaces the whole set.
        /// </summary>
        public ISet<CChqDeck> ChqDecks
        {
            get => chqDecks ?? (chqDecks = new BindingSet<CChqDeck>());
            set => chqDecks = value;
        }

        /// <summary>
        /// StartDate and EndDate bound the date ranges of both queries. The session opened here is
        /// closed in the finally block even when a query throws.
        /// </summary>
        public static IList<ViewModel> GetBanksInfo(string StartDate, string EndDate)
        {
            // get current bank accounts
            DBSession xDbs = new DBSession(false, true);
            try
            {
                // Accounts are ordered by branch name, and their IDs, turned into strings, feed
                // the IN conditions of both queries below.
                var bankAccounts = CKernelMgr.Instance().GetBankAccounts(null)?.Cast<CBankAccount>().OrderBy(o => o.Branch); // بانکها بر حسب اسم شعبه مرتب می شوند
                var bankIds = bankAccounts?.Select(s => string.Format("{0}", s.ID));

                var result = bankAccounts.Select(s =>
                {
                    // s.BankType.Name relies on BankType being set, which OnValidate requires
                    // before an account is saved.
                    ViewModel model = new ViewModel
                        {
                            { "ID", s.ID },
                            { "Code", s.Code },
                            { "Name", s.Name },
                            { "Bank", s.BankType.Name }, // name of bank
                            { "Branch", s.Branch }, // name of branch
                            { "AccountNo", s.AccountNo }, { "IBNO", s.IBNO },
                            { "AccountType", s.AccountType }
                        };
                    return model;
                }).ToList();

                // Get last document date for each bank
                IList<object[]> getLastTransaction = CPersistable.GetList<object[]>(xDbs, new QueryParam
                {
                    Select = @"bti.BankAccount.ID as ID, Max(bti.ItemDate) as LastTransactionDate ",
                    From = @"CBankTransactionItem bti ",
                    Condition = Condition.Merge(Condition.Make("bti.ItemDate", StartDate, EndDate), Condition.MakeIn("BankAccount.ID", bankIds)) + " group by bti.BankAccount.ID"
                });

                // For each account, finds the latest document date among receipt/payment documents
                // whose method account is the kernel's bank account, within the date range.
                // Grouping by SubSb.ID gives one [ID, max date] row per account, the same shape as
                // the transaction query above.
                IList<object[]> getLastCashReceiptOrPayment = CPersistable.GetList<object[]>(xDbs, new QueryParam
                {
                    Select = "d.SubSb.ID as BankID, Max(d.GenericDoc.DocDate) as LastBookDate",
                    From = "CRcvPayDoc d",
                    Condition = Condition.Merge(Condition.MakeIn("d.SubSb.ID", bankIds), Condition.MakeNumeric("d.Method.Account.ID", CKernelMgr.Instance().BankAccountID), Condition.Make("d.GenericDoc.DocDate", StartDate, EndDate)) + " Group by d.SubSb.ID "
                });

                // Both date lookups match the row ID against element 0 compared as strings and
                // take element 1. For example, row ID 7 takes the max date from the result row
                // starting with 7; an account with no matching row gets null.
                foreach (ViewModel item in result)
                {
                    item.Add("AccountTypeText", CalrenorOther.GetEnumDescription(typeof(EBankAccountType), item.GetValue("AccountType")));
                    item.Add("LastBookDate", getLastCashReceiptOrPayment?.Cast<object[]>().FirstOrDefault(c => (c.GetValue(0)?.ToString() ?? "") == (item.GetValue("ID")?.ToString() ?? ""))?[1]);
                    item.Add("LastTransactionDate", getLastTransaction?.Cast<object[]>().FirstOrDefault(c => (c.GetValue(0)?.ToString() ?? "") == (item.GetValue("ID")?.ToString() ?? ""))?[1]);
                }
                return result;
            }
            finally
            {
                xDbs.Close();
            }
        }

        #region Inherited

        /// <summary>
        /// IsNew is captured before base.Save so that the step after saving still knows the account
        /// was new.
        /// </summary>
        public override void Save(DBSession xDbs)
        {
            var aIsNew = IsNew;
            // Create a chq deck template for current accounts
            if (aIsNew && AccountType == EBankAccountType.Current && AppConfig.Instance(false).UseChabok)
            {
                // NewChqDeck sets Idle and ten leaves; the lines below override these for this
                // first deck.
                var aChqDeck = NewChqDeck();
                // With the Chabok setting on, the first save of a current account adds a deck
                // starting at cheque 0 with fifty leaves.
                aChqDeck.DeckNo = 1; // In this case we reserve all cheques in a deck from 0 to 49
                aChqDeck.FirstNo = 0; // Always define cheques start from 0
                aChqDeck.Status = EChqDeckStatus.Active;
                aChqDeck.IssueCount = EChqDeckIssue.Fifty;
                ChqDecks.Add(aChqDeck);
            }

            // Under this access setting, the owner is overwritten with the current person's
            // economic code on every save.
            if (AccessMgr.UseMarketAsVasetUserIsTaxPayer) // Fill bank acount owner same as logged user
                BankAccountOwner = CBasePerson.GetCurrent().EconomicalCode;

            base.Save(xDbs);

            // The account is registered only after base.Save has persisted it. Registration is
            // skipped if the kernel's bank account is not found, and that account is saved only
            // when AddSubSb returns true.
            if (aIsNew) // Add this bankaccount as new subsb in kernel mgr bank account
            {
                var aCashAcc = Get<CAccount>(xDbs, CKernelMgr.Instance().BankAccountID);
                if (aCashAcc?.AddSubSb(xDbs, this) == true)
                    aCashAcc.Save(xDbs);
            }
        }

        /// <summary>
        /// A single bulk HQL update touches every CBankAccount row: this ID becomes 1 only if it
        /// was 0, and every other row becomes 0. Calling it on the current default therefore clears
        /// it and leaves no default. Only the integer ID is interpolated.
        /// </summary>
        public void SetDefault()
        {
            DBSession xDbs = new DBSession(false, true);
            xDbs.Session.CreateQuery($@"update CBankAccount set IsDefault=case when ID={ID} and IsDefault=0 then 1 else 0 end").ExecuteUpdate(); // The first one select default
            xDbs.Commit();
        }

        /// <summary>
        /// The new deck is linked to this account but is not added to ChqDecks here; Save adds it
        /// itself.
        /// </summary>
        public CChqDeck NewChqDeck()
            => new CChqDeck { BankAccount = this, Status = EChqDeckStatus.Idle, IssueCount = EChqDeckIssue.Ten };

        #endregion Inherited

        /// <summary>
        /// Factory that places the account in the kernel's bank sub-ledger group and gives it an
        /// empty Accounts set.
        /// </summary>
        public static CBankAccount New()
        {
            var lBank = new CBankAccount();
            lBank.Init(CKernelMgr.Instance().BankSubSbGroup, true);
            lBank.Accounts = new BindingSet<CAccount>();
            return lBank;
        }

        #region NHibernate overrided

        /// <summary>
        /// ChqDecks is read first, which creates an empty set if none was loaded, so ConvertFrom on
        /// the field below never receives null. The decks are then sorted by RegisterDate
        /// ascending.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            ChqDecks?.GetEnumerator().Reset();
            var lDecks = BindingSet<CChqDeck>.ConvertFrom(chqDecks);
            lDecks.ApplySort("RegisterDate", ListSortDirection.Ascending);
            lDecks.AllowSorting = true;
        }

        /// <summary>
        /// Each rule is checked on its own, so one call can record several messages. A Saving
        /// account with a Saving backing account hits only the first backing rule, while a Current
        /// account backed by a Current account hits only the second.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            if (AccountNo.Empty())
                AddValidationException(Resource.CalrenorExtensionMethods.Translate("شماره حساب وارد نشده"));
            if (BankType == null || Branch.Empty())
                AddValidationException(Resource.CalrenorExtensionMethods.Translate("مشخصات بانك وارد نشده"));
            if (Support != null && AccountType != EBankAccountType.Current)
                AddValidationException(Resource.CalrenorExtensionMethods.Translate("حساب پشتيبان فقط براي حساب جاري قابل تعريف است!"));
            if (Support != null && Support.AccountType != EBankAccountType.Saving && Support.AccountType != EBankAccountType.ShortTerm)
                AddValidationException(Resource.CalrenorExtensionMethods.Translate("حساب پشتيبان بايد از نوع كوتاه مدت يا قرض الحسنه باشد!"));
        }

        #endregion NHibernate overrided

        /// <summary>
        /// Example: remain 1000 with a backing account holding 250 gives 1250, while passing false
        /// or having no backing account gives 1000.
        /// </summary>
        public double GetBankAccountRemain(bool withSupport = true)
        {
            double vRemain = CKernelMgr.Instance().BankAccount.GetRemain(this);
            double vSupport = !withSupport || Support == null ? 0 : CKernelMgr.Instance().BankAccount.GetRemain(Support);
            return vRemain + vSupport;
        }

        public override string LogSystem => "Kernel";
    }

    /// <summary>
    /// Closes BindingSetType over CChqDeck without adding members.
    /// </summary>
    public class CChqDeckType : BindingSetType<CChqDeck>
    {
    }
}
