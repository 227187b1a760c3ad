/*
 * Represents one row of an accounting journal. The row links a parent journal to an account and to
 * optional sub-ledger, place, center and project tree nodes, and it holds a debit or credit amount
 * plus currency and tax-record data. The code-text and ID setters find the linked entities by
 * lookup, and the account and sub-ledger setters can also change the current currency. Validate
 * gathers problems into a flag set, and GetErrorMessage turns those flags back into translated
 * lines. Before NHibernate saves or updates the row, the base-currency debit and credit are
 * recomputed from the amounts and the current rate.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Solvorio.Book
{
    /// <summary>
    /// Binding-set type for collections of journal items; it adds nothing to its base.
    /// </summary>
    public class JournalItemsType : BindingSetType<CJournalItem>
    {
        public JournalItemsType()
            : base()
        { }
    }


    /// <summary>
    /// A document proxy that also carries an amount and a journal type; JournalTypeTitle returns
    /// the enum's description text.
    /// </summary>
    public class JournalProxy : GenericDocProxy
    {
        public double Amount { get; set; }
        public EJournalType JournalType { get; set; }
        public string JournalTypeTitle { get { return JournalType.GetEnumDescription<EJournalType>(); } }
    }

    [GetOrNew]
    public class CJournalItem : CPersistable, IGenLdItem, ICurrencyable
    {
        /// <summary>
        /// Each of these display properties returns an empty string when its link is null.
        /// Otherwise it returns "code - name", taking the code from the matching code-text
        /// property.
        /// </summary>
        public virtual String AccountName => Account is null ? "" : Account.Name;
        public virtual String AccountCodeName => Account is null ? "" : $"{AccountCodeText} - {Account.Name}";
        public virtual String SubSbCodeName => SubSb is null ? "" : $"{SubSbCodeText} - {SubSb.Name}";
        public virtual String PlaceCodeName => Place is null ? "" : $"{PlaceCodeText} - {Place.Name}";
        public virtual String CenterCodeName => Center is null ? "" : $"{CenterCodeText} - {Center.Name}";
        public virtual String ProjectCodeName => Project is null ? "" : $"{ProjectCodeText} - {Project.Name}";
        public virtual String SubSbName => SubSb is null ? "" : $"{SubSb.Name}";
        public virtual String PlaceName => Place is null ? "" : $"{Place.Name}";
        public virtual String CenterName => Center is null ? "" : $"{Center.Name}";
        public virtual String ProjectName => Project is null ? "" : $"{Project.Name}";
        /// <summary>
        /// DocStatusTitle, JournalTypeTitle, Comments, DocNo and ItemDate read Journal without a
        /// null check, so they need a journal to be set. DocDate and DocID fall back to "" and 0
        /// instead.
        /// </summary>
        public virtual string DocStatusTitle { get { return Journal.DocStatusTitle; } }
        public virtual string JournalTypeTitle { get => Journal.JournalTypeTitle; }
        public virtual string DocDate { get => Journal?.DocDate ?? ""; }
        /// <summary>
        /// The code-text setters parse the text with Val64 and look the entity up by that code. An
        /// unknown or inactive match clears the link rather than keeping the old one. For example,
        /// setting "1101" when account 1101 is inactive leaves Account null.
        /// </summary>
        public virtual string AccountCodeText
        {
            get { return (Account?.Code.ToString() ?? ""); }
            set { var acnt = CAccount.GetXbyCode(CalrenorOther.Val64(value)); Account = acnt?.IsActive == true ? acnt : null; }
        }
        public virtual string SubSbCodeText
        {
            get { return (SubSb?.Code.ToString() ?? ""); }
            set { var ss = CTree<CSubSb>.GetByCode(CalrenorOther.Val64(value)); SubSb = ss?.IsActive == true ? ss : null; }
        }
        public virtual string PlaceCodeText
        {
            get { return (Place?.Code.ToString() ?? ""); }
            set { var pl = CTree<CPlace>.GetByCode(CalrenorOther.Val64(value)); Place = pl?.IsActive == true ? pl : null; }
        }
        public virtual string CenterCodeText
        {
            get { return (Center?.Code.ToString() ?? ""); }
            set { var ct = CTree<CCenter>.GetByCode(CalrenorOther.Val64(value)); Center = ct?.IsActive == true ? ct : null; }
        }
        public virtual string ProjectCodeText
        {
            get { return (Project?.Code.ToString() ?? ""); }
            set { var pr = CTree<CProject>.GetByCode(CalrenorOther.Val64(value)); Project = pr?.IsActive == true ? pr : null; }
        }
        public string ErrorText { get; set; }
        /// <summary>
        /// Builds one line for the description, then one line for each link that is set, always in
        /// the order account, sub-ledger, place, center, project. Links that are null are skipped.
        /// </summary>
        public virtual string DetailDsc
        {
            get
            {
                var s = "شرح : ".Translate() + Dsc;
                if (Account != null)
                {
                    s += Environment.NewLine + "معين".Translate() + " : " + AccountCodeName;
                }
                if (SubSb != null)
                {
                    s += Environment.NewLine + "تفصيلي".Translate() + " : " + SubSbCodeName;
                }
                if (Place != null)
                {
                    s += Environment.NewLine + "محل".Translate() + " : " + PlaceCodeName;
                }
                if (Center != null)
                {
                    s += Environment.NewLine + "مركزهزينه".Translate() + " : " + CenterCodeName;
                }
                if (Project != null)
                {
                    s += Environment.NewLine + "پروژه".Translate() + " : " + ProjectCodeName;
                }
                return s;
            }
        }
        public override string LogDescription
        {
            get
            {
                // Fills the pattern with the row number, the detail text, a side label chosen by
                // IsCredit, the formatted amount of that side and the currency title. The result
                // is trimmed.
                return "سطر {0} {1} {2}: {3} {4}".Translate(RowNo, DetailDsc, IsCredit ? "بستانكار".Translate() : "بدهكار".Translate(), (IsCredit ? Credit : Debit).fnts(), CurrentCurrencyTitle).Trim();
            }
        }
        public override string FullLogDescription { get { return Journal.FullLogDescription + " » " + LogDescription; } }
        /// <summary>
        /// Unlike the code-text setters, these numeric-code setters do not check IsActive. They
        /// assign whatever the lookup returns, including null.
        /// </summary>
        public virtual long AccountCode { get => Account?.Code ?? default; set => Account = CAccount.GetXbyCode(value); }
        public virtual long SubSbCode { get => SubSb?.Code ?? default; set => SubSb = CTree<CSubSb>.GetByCode(value); }
        public virtual long PlaceCode { get => Place?.Code ?? default; set => Place = CTree<CPlace>.GetByCode(value); }
        public virtual long CenterCode { get => Center?.Code ?? default; set => Center = CTree<CCenter>.GetByCode(value); }
        public virtual long ProjectCode { get => Project?.Code ?? default; set => Project = CTree<CProject>.GetByCode(value); }
        public virtual string Comments { get => Journal.Comments; }
        public virtual Int32 DocNo { get => Journal.DocNo; }
        public Int32 DocID { get => Journal?.ID ?? 0; }
        /// <summary>
        /// ParentID mirrors DocID, so it is 0 while no journal is attached.
        /// </summary>
        public Int32 ParentID => DocID;
        /// <summary>
        /// The setter ignores its value; the item date always comes from the journal.
        /// </summary>
        public virtual string ItemDate { get => Journal.DocDate; set { } }
        public double Amount { get; set; }
        /// <summary>
        /// Returns the EJournalItemError flags as an int, where 0 means no error. Most checks need
        /// an account. The sub-ledger, center and project requirement checks are skipped when the
        /// journal sets IgnoreCheckGenAccount. The amount and currency checks run in every case.
        /// The one place-versus-sub-ledger conflict throws an exception instead of setting a flag.
        /// </summary>
        public virtual int Validate()
        {
            var err = EJournalItemError.None;
            // The global feature switches are read once here and then used by the checks below.
            var usePlace = CKernelMgr.Instance().UsePlace;
            var useCenter = CKernelMgr.Instance().UseCenter;
            var useProject = CKernelMgr.Instance().UseProject;
            if (Account == null)
            {
                err |= EJournalItemError.InvalidAccount;
            }
            else
            {
                // An account with no parent is flagged the same way as a missing account.
                if (Account.Parent == null)
                {
                    err |= EJournalItemError.InvalidAccount;
                }
                if (!Journal.IgnoreCheckGenAccount)
                {
                    if (Account.HasSubSb && SubSb == null)
                    {
                        err |= EJournalItemError.InvalidSubSb;
                    }

                    if (Account.HasSubSb && SubSb != null)
                    {
                        if (!SubSb.IsLeaf)
                        {
                            err |= EJournalItemError.SubSbNotLeaf;
                        }
                        // Doc-kind matching only applies when more than one doc kind is in use.
                        if (AccessMgr.Instance().UsedDocKind > 1)
                        {
                            if (!CKernelMgr.IsMatchDocKind(Journal.DocKind, SubSb.DocKind))
                            {
                                err |= EJournalItemError.InAcceptableDocKind;
                            }
                            if (Journal.DocKind == EDocKind.kind2 && TTMS != null)
                            {
                                err |= EJournalItemError.InAcceptableDocKind2AndTTMS;
                            }

                        }
                    }
                    // When the account limits its sub-ledgers, the chosen one must be one of them
                    // or a descendant of one. An account with an empty SubSbs list accepts any
                    // sub-ledger.
                    if (Account.HasSubSb && SubSb != null && Account.SubSbs.Any() && !Account.SubSbs.Any(x => x.ID == SubSb.ID || SubSb.IsChildOf(x)))
                    {
                        err |= EJournalItemError.InAcceptableSubSb;
                    }

                    // PlaceID is 0 when no place is set, and a null SubSb passes this check. The
                    // exception message reads Place.CodeName, so it expects a place to be set when
                    // CheckPlace fails.
                    if (!(SubSb?.CheckPlace(PlaceID) ?? true))
                    {
                        throw new Exception("محل {0} براي تفصيلي {1} مجاز نمي باشد".Translate(Place.CodeName, SubSb.CodeName));
                    }
                    if (useCenter && Account.HasCenter && Center == null)
                    {
                        err |= EJournalItemError.InvalidCenter;
                    }
                    if (useProject && Account.HasProject && Project == null)
                    {
                        err |= EJournalItemError.InvalidProject;
                    }
                }
                if (!Account.IsLeaf)
                {
                    err |= EJournalItemError.AccountNotLeaf;
                }
                // The place checks depend only on the global switch and not on any account
                // setting.
                if (usePlace && Place == null)
                {
                    err |= EJournalItemError.InvalidPlace;
                }
                if (usePlace && Place != null && !Place.IsLeaf)
                {
                    err |= EJournalItemError.PlaceNotLeaf;
                }
                if (useCenter && Account.HasCenter && Center != null && !Center.IsLeaf)
                {
                    err |= EJournalItemError.CenterNotLeaf;
                }
                if (useProject && Account.HasProject && Project != null && !Project.IsLeaf)
                {
                    err |= EJournalItemError.ProjectNotLeaf;
                }

            }
            // A row with both amounts at zero is flagged. The Debit and Credit setters keep at
            // most one side non-zero.
            if (Debit == 0 && Credit == 0)
            {
                err |= EJournalItemError.NoDebitOrCredit;
            }
            if (Debit < 0)
            {
                err |= EJournalItemError.InvalidDebit;
            }
            if (Credit < 0)
            {
                err |= EJournalItemError.InvalidCredit;
            }
            // The currency checks run only when the current currency is not the base currency.
            if (HasMultiCurrency)
            {
                if (!(Account?.HasMultiCurrency ?? false))
                {
                    err |= EJournalItemError.AccountNotCurrencyable;
                }
                if (SubSb is not null && !SubSb.CurrencyType.Empty() && !SubSb.CurrencyTypeList.Contains(CurrentCurrency))
                {
                    err |= EJournalItemError.InvalidCurrency;
                }
            }


            return (int)err;
        }
        /// <summary>
        /// OnSave and OnUpdate refresh the stored base-currency amounts before the base lifecycle
        /// call. The saved values therefore use the rate in effect at save time.
        /// </summary>
        public override NHibernate.Classic.LifecycleVeto OnSave(ISession s)
        {
            CalcBaseCurrencyCredit();
            CalcBaseCurrencyDebit();
            return base.OnSave(s);
        }

        public override NHibernate.Classic.LifecycleVeto OnUpdate(ISession s)
        {
            CalcBaseCurrencyCredit();
            CalcBaseCurrencyDebit();
            return base.OnUpdate(s);
        }


        /// <summary>
        /// Each flag that is set adds a newline and its message, always in this fixed order, and
        /// the final Trim removes the leading newline. The not-leaf messages are taken from the
        /// linked entity, so the item must still hold the link that caused the flag.
        /// </summary>
        public static String GetErrorMessage(CJournalItem item, EJournalItemError xErrorCode)
        {
            var message = "";
            if ((xErrorCode & EJournalItemError.InvalidAccount) != EJournalItemError.None)
            {
                message += Environment.NewLine + "حساب معين نامشخص است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InvalidSubSb) != EJournalItemError.None)
            {
                message += Environment.NewLine + "تفصيلي".Translate() + " نامشخص است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InvalidPlace) != EJournalItemError.None)
            {
                message += Environment.NewLine + "محل".Translate() + " نامشخص است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InvalidCenter) != EJournalItemError.None)
            {
                message += Environment.NewLine + "مركزهزينه".Translate() + " " + "نامشخص است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InvalidProject) != EJournalItemError.None)
            {
                message += Environment.NewLine + ResourceMgr.Instance().GetString("پروژه".Translate() + " نامشخص است".Translate());
            }
            if ((xErrorCode & EJournalItemError.NoDebitOrCredit) != EJournalItemError.None)
            {
                message += Environment.NewLine + "مبلغ بدهكار يا بستانكار نامشخص است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InvalidDebit) != EJournalItemError.None)
            {
                message += Environment.NewLine + "مبلغ بدهكار نامعتبر است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InvalidCredit) != EJournalItemError.None)
            {
                message += Environment.NewLine + "مبلغ بستانكار نامعتبر است".Translate();
            }

            if ((xErrorCode & EJournalItemError.InAcceptableSubSb) != EJournalItemError.None)
            {
                message += Environment.NewLine + "تفصيلي".Translate() + " غير قابل قبول است".Translate();
            }
            if ((xErrorCode & EJournalItemError.InAcceptableDocKind) != EJournalItemError.None)
            {
                message += Environment.NewLine + "شعبه تفصيلي با شعبه سند مطابقت ندارد".Translate();
            }
            if ((xErrorCode & EJournalItemError.InAcceptableDocKind2AndTTMS) != EJournalItemError.None)
            {
                message += Environment.NewLine + "در شعبه 2 نمي توان TTMS ثبت كرد".Translate();
            }
            if ((xErrorCode & EJournalItemError.AccountNotLeaf) != EJournalItemError.None)
            {
                message += Environment.NewLine + item.Account.IsNotLeafErrorText();
            }
            if ((xErrorCode & EJournalItemError.SubSbNotLeaf) != EJournalItemError.None)
            {
                message += Environment.NewLine + item.SubSb.IsNotLeafErrorText();
            }
            if ((xErrorCode & EJournalItemError.PlaceNotLeaf) != EJournalItemError.None)
            {
                message += Environment.NewLine + item.Place.IsNotLeafErrorText();
            }
            if ((xErrorCode & EJournalItemError.CenterNotLeaf) != EJournalItemError.None)
            {
                message += Environment.NewLine + item.Center.IsNotLeafErrorText();
            }
            if ((xErrorCode & EJournalItemError.ProjectNotLeaf) != EJournalItemError.None)
            {
                message += Environment.NewLine + item.Project.IsNotLeafErrorText();
            }
            // The currency messages are only produced while multi-currency is on, even if those
            // flags are set.
            if (CKernelMgr.Instance().UseMultiCurrency)
            {
                if ((xErrorCode & EJournalItemError.InvalidCurrency) != EJournalItemError.None)
                {
                    message += Environment.NewLine + "تفصيلي".Translate() + " با ارز انتخاب شده مجاز نمي باشد".Translate();
                }
                if ((xErrorCode & EJournalItemError.AccountNotCurrencyable) != EJournalItemError.None)
                {
                    message += Environment.NewLine + "معين".Translate() + " چندارزي ندارد".Translate();
                }
            }

            return message.Trim();


        }
        public virtual CJournal Journal { get; set; }
        public virtual int RowNo { get; set; }
        public virtual String Dsc { get; set; }
        string docRefNo;
        /// <summary>
        /// Returns an empty string while no reference number has been assigned.
        /// </summary>
        public String DocRefNo
        {
            get { return docRefNo ?? ""; }
            set { docRefNo = value; }
        }
        double debit;
        double credit;
        CTTMSBase ttms;
        CAccount account;
        CSubSb subSb;

        /// <summary>
        /// When multi-currency is on, a null account or an account with multi-currency keeps the
        /// current currency. Any other account resets it to the base currency. For example,
        /// choosing a single-currency account while a foreign currency is set switches the row back
        /// to the base currency.
        /// </summary>
        public virtual CAccount Account
        {
            get { return account; }
            set
            {
                account = value;
                if (CKernelMgr.Instance().UseMultiCurrency)
                    CurrentCurrency = account == null || account.HasMultiCurrency ? CurrentCurrency : CKernelMgr.Instance().BaseCurrencyType;
            }
        }
        public virtual Int32 AccountID
        {
            get { return Account?.ID ?? 0; }
            // This setter opens its own DBSession, loads the account, calls OnGetX on that session
            // and then closes it. The other ID setters use GetX instead.
            set { var dbs = new DBSession(); Account = Get<CAccount>(dbs, value); Account?.OnGetX(dbs.Session); dbs.Close(); }
        }
        public virtual CSubSb SubSb
        {
            get { return subSb; }
            set
            {
                subSb = value;
                // Every assignment passes the current currency through GetCurrencyBySubSb, so
                // choosing a sub-ledger can change the currency. Order matters: setting Account
                // after SubSb may then reset the currency to the base currency.
                CurrentCurrency = CurrencyUtility.GetCurrencyBySubSb(CurrentCurrency, subSb, true);
            }
        }
        public virtual Int32 SubSbID { get { return SubSb?.ID ?? 0; } set { SubSb = GetX<CSubSb>(value); } }

        public virtual CPlace Place { get; set; }
        public virtual Int32 PlaceID { get { return Place?.ID ?? 0; } set { Place = GetX<CPlace>(value); } }

        public virtual CCenter Center { get; set; }
        public virtual Int32 CenterID { get { return Center?.ID ?? 0; } set { Center = GetX<CCenter>(value); } }

        public virtual CProject Project { get; set; }
        public virtual Int32 ProjectID { get { return Project?.ID ?? 0; } set { Project = GetX<CProject>(value); } }

        /// <summary>
        /// True only when credit is larger than debit, so equal amounts count as the debit side.
        /// The setter ignores its value.
        /// </summary>
        public virtual bool IsCredit { get => Credit > Debit; set { } }
        public virtual String StairedCode { get; set; }
        public virtual String StairedDsc { get; set; }
        /// <summary>
        /// A zero value is ignored and leaves both amounts as they are, unlike Debit = 0, which
        /// clears the debit. A negative value moves to the other side: SetDebit(-50) sets Credit to
        /// 50, and that setter clears the debit.
        /// </summary>
        public void SetDebit(double val)
        {
            if (val == 0)
            {
                return;
            }
            if (val > 0)
            {
                Debit = val;
            }
            else
            {
                Credit = val * -1;
            }
        }
        /// <summary>
        /// Mirror of SetDebit: zero is ignored, and a negative value becomes a positive debit.
        /// </summary>
        public void SetCredit(double val)
        {
            if (val == 0)
            {
                return;
            }
            if (val > 0)
            {
                Credit = val;
            }
            else
            {
                Debit = val * -1;
            }
        }


        public double BaseCurrencyDebit { get; set; }

        /// <summary>
        /// Stores the converted debit in BaseCurrencyDebit and also returns it. It runs on every
        /// save and update.
        /// </summary>
        public double CalcBaseCurrencyDebit()
        {
            BaseCurrencyDebit = DebitAsBaseCurrency;
            return BaseCurrencyDebit;
        }

        /// <summary>
        /// The setter keeps only one side non-zero. A positive value sets the debit and clears the
        /// credit. A negative value moves its absolute value to the credit and clears the debit;
        /// for example, Debit = -30 gives credit 30 and debit 0. Zero clears the debit and leaves
        /// the credit untouched.
        /// </summary>
        public virtual Double Debit
        {
            get { return debit; }
            set
            {
                if (value > 0)
                {
                    debit = value;
                    credit = 0;
                }
                else if (value < 0)
                {
                    credit = Math.Abs(value);
                    debit = 0;
                }
                else
                {
                    debit = 0;
                }

            }
        }

        public double BaseCurrencyCredit { get; set; }
        public double CalcBaseCurrencyCredit()
        {
            BaseCurrencyCredit = CreditAsBaseCurrency;
            return BaseCurrencyCredit;
        }
        /// <summary>
        /// Mirror of the Debit setter: a positive value clears the debit, a negative value becomes
        /// a debit, and zero clears only the credit.
        /// </summary>
        public virtual Double Credit
        {
            get { return credit; }
            set
            {
                if (value > 0)
                {
                    credit = value;
                    debit = 0;
                }
                else if (value < 0)
                {
                    debit = Math.Abs(value);
                    credit = 0;
                }
                else
                {
                    credit = 0;
                }
            }
        }
        /// <summary>
        /// Exchanges the backing fields directly and bypasses the setters, so the sides are swapped
        /// exactly as they are.
        /// </summary>
        public void Swap()
        {
            CalrenorOther.swap(ref debit, ref credit);
        }
        public bool Taged { get; set; }


        [Loggable()]
        public CTTMSBase TTMS { get { return NoTTMS ? default : ttms; } set { ttms = value; } }
        public ETTMSJournalItemsUseType TTMSUseType { get; set; }
        public bool NoTTMS { get; set; }

        /// <summary>
        /// Requires the tax book setting, a journal doc kind other than kind2 and an account with a
        /// positive TTMS chapter type. A null journal counts as not kind2, and a null account gives
        /// false.
        /// </summary>
        public bool CanTTMS
        {
            get
            {
                return AppConfig.Instance().UseTaxBook && Journal?.DocKind != EDocKind.kind2 && Account?.TTMSChapterType > 0;
            }
        }

        #region "Currency"
        /// <summary>
        /// Derived from the current currency; the setter ignores its value.
        /// </summary>
        public bool HasMultiCurrency { get { return CurrencyUtility.IsNonBaseCurrency(CurrentCurrency); } set { } }
        /// <summary>
        /// The currency amounts are aliases of Debit and Credit, so they follow the same one-side
        /// rules.
        /// </summary>
        public double DebitCurrencyAmount { get { return Debit; }  set { Debit = value; } }
        public double CreditCurrencyAmount { get { return Credit; }  set { Credit = value; } }

        /// <summary>
        /// The base amount is the amount times the current rate; for example, a debit of 100 at
        /// rate 2 gives 200.
        /// </summary>
        public double DebitAsBaseCurrency { get { return Debit * CurrentCurrencyRate; } }
        public double CreditAsBaseCurrency { get { return Credit * CurrentCurrencyRate; } }
        public String currencyAgreementRate = "";

        public String CurrencyAgreementRate
        {
            // The journal's rate is used whenever a journal is attached and its value is not null.
            // The local field is used only otherwise.
            get { return Journal?.CurrencyAgreementRate ?? currencyAgreementRate; }
            set { currencyAgreementRate = value; }
        }

        public String CurrencyType { get; set; }
        public List<ECurrency> CurrencyTypeList
        {
            get { return CurrencyUtility.GetCurrenciesList(CurrencyType); }
        }


        ECurrency currentCurrency;
        /// <summary>
        /// With multi-currency off, the stored value is ignored and the result is IRR or None
        /// depending on the culture. With it on, a stored value of zero or less falls back to the
        /// base currency.
        /// </summary>
        public ECurrency CurrentCurrency
        {
            get
            {
                if (!CKernelMgr.Instance().UseMultiCurrency)
                    return AppConfig.Instance().CultureIsFa ? ECurrency.IRR : ECurrency.None;
                return currentCurrency <= 0 ? CKernelMgr.Instance().BaseCurrencyType : currentCurrency;
            }
            set { currentCurrency = value; }
        }
        public bool ValidateCurrency()
        {
            return true;
        }

        public double CurrentCurrencyRate
        {
            get { return CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, CurrentCurrency, DocDate); }
        }
        /// <summary>
        /// Empty for the base currency. Otherwise it shows the amount of the active side, formatted
        /// with the configured currency decimal digits, followed by the currency symbol.
        /// </summary>
        public String CurrencyAmountSymbol
        {
            get
            {
                return CurrencyUtility.IsBaseCurrency(CurrentCurrency) ? "" : (
                    (IsCredit ? Credit : Debit).fnts(CKernelMgr.Instance().CurrencyDecimalDigits) + "  " + CurrencyUtility.GetSymbolCurrency(CurrentCurrency));
            }
        }

        public String currentCurrencySymbol;
        /// <summary>
        /// The getter is derived from CurrentCurrency, not from the stored field. The setter stores
        /// the text and, if it is not empty, resolves and sets the currency from it; an empty
        /// symbol leaves the currency unchanged.
        /// </summary>
        public String CurrentCurrencySymbol
        {
            get { return CurrencyUtility.GetSymbolCurrency(CurrentCurrency); }
            set
            {
                currentCurrencySymbol = value;
                if (!currentCurrencySymbol.Empty())
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
            }
        }
        public String CurrentCurrencyTitle
        {
            get { return CurrencyUtility.CurrencyTitle(CurrentCurrency); }
        }
        #endregion


        /// <summary>
        /// Explicit interface implementation that forwards Tag to the base class Tag.
        /// </summary>
        object IGenLdItem.Tag { get { return base.Tag; } set { base.Tag = value; } }
    }


}
