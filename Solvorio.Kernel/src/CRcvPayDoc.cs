/*
 * Models one receipt or payment line of a parent generic document: the method used, the party
 * (SubSb), the place, the amount and its currency. Most properties derive their value from
 * `Method`, `SubSb`, `Place` or `GenericDoc`, so a line has to be attached to its document before
 * its descriptions, rates or validation can work. On validation the line checks its method type
 * against its own subclass, fills in a default place and party, and searches memory and the
 * database for a repeated document number. The NHibernate lifecycle hooks recompute the
 * base-currency and document-currency amounts before each save or update, and report bank changes.
 * Static helpers supply status and method filters, a party listing and a projected search.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel.Currency;
using NHibernate;
using NHibernate.Classic;
using NHibernate.Transform;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Messenger;
using static Solvorio.Resource.CalrenorExtensionMethods;
using static Solvorio.Common.CalrenorOther;
using Solvorio.Tree;
using Stimulsoft.Report;
using Solvorio.Report;
using Solvorio.Resource;

namespace Solvorio.Kernel
{
    /// <summary>
    /// A persisted line whose concrete subclass (general, dueable, cheque and so on) must match the
    /// type of its `Method`; `ValidateMethod` enforces this pairing.
    /// </summary>
    public class CRcvPayDoc : CPersistable, IBankTransaction, ICurrencyable, ILoggable
    {
        #region CPersistable Overrides
        public virtual string Title { get => "فيش".Translate(); }
        #endregion
        #region Properties
        public int ItemNo { get; set; }
        public string DocNo { get; set; }
        public virtual CRcvPayMethod Method { get; set; }
        /// <summary>
        /// This and the other `...ID` accessors return 0 when the referenced object is missing, and
        /// 0 stands for "none" throughout the queries below.
        /// </summary>
        public int MethodAccountID { get => Method?.AccountID ?? 0; }
        private CSubSb subSb;
        public virtual CSubSb SubSb
        {
            get
            {
                return subSb;
            }
            set
            {
                subSb = value;
            }
        }
        public CAccount Account { get => Method?.Account; }
        public int AccountID { get => Account?.ID ?? 0; }
        public CPlace Place { get; set; }
        public string Comments { get; set; }
        public string CustomDsc { get; set; }
        public CGenericDoc GenericDoc { get; set; }
        public int MethodID { get => Method?.ID ?? 0;}
        public int RcvPayID { get => GenericDoc?.ID ?? 0; }
        public int RcvPayNo { get => GenericDoc?.DocNo ?? 0; }
        public long SubSbCode
        {
            get => SubSb?.Code ?? 0;
            set => SubSb = CTree<CSubSb>.GetByCode(value, false);
        }
        public int SubSbID
        {
            get => SubSb?.ID ?? 0;
            set => SubSb = Get<CSubSb>(value);
        }
        public string SubSbName
        {
            get => SubSb?.Name ?? "";
        }
        /// <summary>
        /// The getter yields an empty string when there is no party, so UI bindings never receive
        /// null.
        /// </summary>
        public string SubSbCodeText
        {
            get => SubSb?.Code.ToString() ?? "";
            set
            {
                // Parses the text with `Val64` and keeps the match only if it is active; an
                // inactive or unmatched code clears `SubSb` to null. The `SubSbCode` setter does
                // not check `IsActive`.
                CSubSb x = CTree<CSubSb>.GetByCode(value.Val64(), false);
                SubSb = x?.IsActive == true ? x : null;
            }
        }
        public string PlaceName => Place == null ? "-" : Place.Name;
        public string PlaceCodeText
        {
            get => Place?.Code.ToString() ?? "";
            set
            {
                // Follows the same rule as `SubSbCodeText`: only an active place is accepted, and
                // anything else leaves `Place` null.
                CPlace x = CTree<CPlace>.GetByCode(value.Val64(), false);
                Place = x?.IsActive == true ? x : null;
            }
        }
        public int PlaceID
        {
            get => Place?.ID ?? 0;
            set => Place = Get<CPlace>(value);
        }
        public CProject Project { get; set; }
        /// <summary>
        /// Falls back to today's Shamsi date when there is no parent document. This date also
        /// selects the currency rate and centres the duplicate-number search window.
        /// </summary>
        public string RcvPayDate => GenericDoc?.DocDate ?? CalrenorDateTime.ShamsiToday();
        public string RcvPayComments => GenericDoc?.Comments;
        public string DocTypeTitle => GenericDoc?.DocTypeTitle;
        public string RcvPaySubSbName => GenericDoc?.SubSbName ?? "";
        /// <summary>
        /// When the parent document has no party, returns a translated placeholder that depends on
        /// `IsRcv`; otherwise returns that party's name.
        /// </summary>
        public string RcvPaySubSbNameRpt => 
            GenericDoc?.ParentDoc?.SubSb == null ?
                IsRcv ? "پرداخت كننده ندارد".Translate() : "دريافت كننده ندارد".Translate() :
                GenericDoc?.ParentDoc?.SubSb?.Name;
        public int RcvPaySubSbID => GenericDoc?.ParentDoc?.SubSb?.ID ?? 0;
        public virtual string Dsc => "";
        public string CurrencyDsc
        {
            get
            {
                // Returns an empty string unless the parent document is multi-currency and this
                // line's currency is not the base currency. `GenericDoc` is read directly here, so
                // the line must be attached to a document.
                if (!GenericDoc.HasMultiCurrency || CurrencyUtility.IsBaseCurrency(CurrentCurrency)) return "";
                return "، نرخ برابری = ".Translate()
                     + CurrencyUtility.RateForUI(CurrentCurrency, CurrentCurrencyRate).fnts(CKernelMgr.Instance().DecimalDigits);
            }
        }
        public virtual string MethodDsc => "";
        public string MethodName => Method?.Dsc ?? "";
        public override string LogDescription => "{0} مبلغ: {1} {2} {3}".Translate(MethodName, Amount.fnts(), SubSbName, PlaceName);
        public override string FullLogDescription => GenericDoc.FullLogDescription + " » " + LogDescription;
        public double BaseCurrencyAmount { get; set; }
        public double DocCurrencyAmount { get; set; }
        /// <summary>
        /// Base amount = `Amount` × rate. The document-currency amount is either `Amount` (same
        /// currency), the base amount (document in base currency), or the base amount divided by
        /// the document's rate. Example: 100 at rate 50000 gives 5,000,000 base; a document at rate
        /// 55000 then gets about 90.91.
        /// </summary>
        public void CalcCurrencyAmounts()
        {
            BaseCurrencyAmount = AmountAsBaseCurrency;

            DocCurrencyAmount = 
                CurrentCurrency == GenericDoc.CurrentCurrency ? Amount : 
                GenericDoc.IsBaseCurrency ? BaseCurrencyAmount : BaseCurrencyAmount / GenericDoc.CurrentCurrencyRate;
        }
        public virtual double Amount { get; set; }
        public bool IsRcv => Method?.IsRcv ?? false;
        public bool IsPay => Method?.IsPay ?? false;
        public bool IsNote => Method?.IsNote ?? false;
        /// <summary>
        /// Signed view: positive for a receipt and negative otherwise. The setter stores the
        /// absolute value, so the sign always comes from the method. Example: setting -250 stores
        /// 250, and reading it back on a pay method gives -250.
        /// </summary>
        public double RcvAmount
        {
            get => IsRcv ? Amount : - Amount;
            set => Amount = Math.Abs(value);

        }
        public double PayAmount
        {
            get => IsPay ? Amount : -Amount;
            set => Amount = Math.Abs(value);
        }
        /// <summary>
        /// The rate comes from `CurrentCurrencyRate`, so it depends on the document's agreement
        /// rate and date, not on a value stored on the line.
        /// </summary>
        public double AmountAsBaseCurrency => Amount * CurrentCurrencyRate;
        #endregion
        /// <summary>
        /// Opens its own session through `RunWithDBISession` and delegates to the session overload.
        /// </summary>
        public virtual string ValidateDocNo() => RunWithDBISession(s => ValidateDocNo(s), true);
        /// <summary>
        /// Returns null when there is nothing to check, an error text on a conflict, and "" when no
        /// duplicate is found. `OnValidate` treats null and "" the same way through `Empty`.
        /// </summary>
        public virtual string ValidateDocNo(ISession s)
        {
            if (Empty(DocNo)) return null;
            CPayChq pc = this as CPayChq;
            int val1;

            // For a paid cheque with cheque-number control on, only the cheque deck is checked and
            // the duplicate search below is skipped. A non-numeric number skips the range test.
            // With no deck both bounds are 0.
            if (pc != null && CKernelMgr.Instance().ControlChqNo)
            {
                if (pc?.ChqDeck?.ChqIsUsed(pc) == true)
                    return "شماره چك {0} در سطر {1} قبلا استفاده شده است !".Translate(DocNo, ItemNo);
                if (int.TryParse(pc?.DocNo.Trim(), out val1) && !val1.Between(pc?.ChqDeck?.FirstNo ?? 0,
                                                                              pc?.ChqDeck?.LastNo ?? 0))
                    return "شماره چك {0} در سطر {1} قبلا در محدوده شماره دسته چك از {2} تا {3} نمي باشد ! "
                        .Translate(DocNo, ItemNo, pc?.ChqDeck?.FirstNo, pc?.ChqDeck?.LastNo);
                return null;
            }
            // Zero-amount lines and saved lines whose `DocNo` has not changed skip the duplicate
            // search, so only new numbers or edited numbers are checked.
            if (Amount == 0 || (!IsNew && !IsDirty("DocNo", false))) return null;
            try
            {
                // First looks for an unsaved sibling in the same document with the same number
                // (spaces ignored), party, concrete type, currency and amount. These siblings are
                // not visible to the database query.
                CRcvPayDoc rpd = 
                     GenericDoc?.DocItems?.FirstOrDefault(x => x != this &&
                                           !Empty(x.DocNo) &&
                                           x.DocNo.Replace(" ", "").Equals(DocNo.Replace(" ", "")) &&
                                           x.SubSbID == SubSbID &&
                                           x.GetType() == this.GetType() &&
                                           x.CurrentCurrency == CurrentCurrency &&
                                           x.Amount == Amount);
                if (rpd != null)
                    return "{0} شماره {1} در {2} تكراري است".Translate(Title, DocNo, rpd.GenericDoc.DocDescriptionDate);

                // Limits the database search to methods of the same side, as a bit mask.
                string sideCnd = Condition.MakeBitMask("{0}.Method.Side", Method.Side);

                // Matches on number (spaces ignored), party and amount. It excludes this row and
                // this document, whose siblings were checked above. The date window runs from one
                // month before to one month after the document date. For a spent cheque it also
                // excludes the received cheque it came from; other types pass an empty element.
                object[] cond = {
                    Condition.Make("replace({0}.DocNo, ' ', '')", DocNo.Replace(" ", "")),
                    Condition.MakeNumeric("{0}.SubSb.ID", SubSbID),
                    Condition.MakeNumeric("{0}.Amount", Amount),
                    Condition.MakeNumericNotEqual("{0}", ID),
                    Condition.MakeNumericNotEqual("{0}.GenericDoc", RcvPayID),
                    this is CSpentChq ? Condition.MakeNumericNotEqual("{0}.RcvChq", (this as CSpentChq).RcvChq?.ID ?? 0) : "", // بايد كنترل شود كه خود چك دريافتي نباشه
                    Condition.Make("{0}.GenericDoc.DocDate", 
                                   RcvPayDate.AddMonth(-1),
                                   RcvPayDate.AddMonth( 1))
                };

                string c = Condition.Merge((object)sideCnd, cond);

                // Querying by `GetType()` restricts matches to the same concrete subclass.
                rpd = Get(s, GetType(), 
                    c, false) as CRcvPayDoc;
                if (rpd != null)
                    return "{0} شماره {1} در {2} وجود دارد".Translate(Title, DocNo, rpd.GenericDoc.DocDescriptionDate);
                return "";
            }
            catch{}
            return "";
        }
        public virtual void ValidateSubSb()
        {
            // `&&` binds tighter than `||`. The party is therefore replaced by the parent
            // document's party either when it is missing and the account requires one, or for
            // every non-General method, even if a party was already set.
            if (SubSb == null && (Account?.HasSubSb??false) || 
                 Method?.MethodType != ERcvPayMethodType.General)
            {
                SubSb = GenericDoc.ParentDoc.SubSb;
                if (SubSb == null) AddValidationException("تفصيلي تعيين نشده".Translate());
            }
            // Place is checked against the party even when it is null; a failure then reports
            // an empty place code name.
            if (SubSb != null && !SubSb.CheckPlace(PlaceID))
                AddValidationException("محل {0} براي تفصيلي {1} مجاز نمي باشد".Translate(Place?.CodeName ?? "", SubSb.CodeName));
        }
        /// <summary>
        /// Returns true when there is no method, because `OnValidate` reports a missing method on
        /// its own. Cheque types need `CPayChq` on the pay side and `CChq` on the receive side.
        /// Note types need a dueable line that is neither `CChq` nor `CSpentChq`. Types not listed
        /// pass.
        /// </summary>
        public virtual bool ValidateMethod()
        {
            if (Method == null)
                return true;
            bool ok = true;
            switch (Method.MethodType)
            {
                case ERcvPayMethodType.General: ok = this is CRcvPayDocGeneral; break;
                case ERcvPayMethodType.SpentChq: ok = this is CSpentChq; break;
                case ERcvPayMethodType.Chq:
                case ERcvPayMethodType.ChqNote:
                    if ((IsPay && !(this is CPayChq)) || (IsRcv && !(this is CChq))) ok = false; break;
                case ERcvPayMethodType.PromissoryNote:
                case ERcvPayMethodType.BankNote:
                    if (!(this is CRcvPayDocDueable) || this is CChq || this is CSpentChq) ok = false; break;
            }
            return ok;
        }
        /// <summary>
        /// The order matters: the method is checked first, then the default place is applied, then
        /// `ValidateSubSb` may replace the party, and only after that is the document number
        /// compared by party.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            if (Method == null)
                AddValidationException("روش تعيين نشده است".Translate());
            else if(!ValidateMethod())
                AddValidationException("نوع روش با ركورد اطلاعاتي مغايرت دارد".Translate());
            if (CKernelMgr.Instance().UsePlace)
            {
                // The default place is applied only to new lines; an existing line without a place
                // fails validation.
                if (IsNew && Place == null) Place = CKernelMgr.Instance().DefaultPlace;
                if (Place == null)
                    AddValidationException("محل تعيين نشده است".Translate(MethodName, ItemNo));
            }
            ValidateSubSb();
            string docNoError = ValidateDocNo(s);
            // Depending on `RcvPayDocNoCtrl`, a number conflict either blocks the save or only
            // shows an alert and lets it proceed.
            if (!Empty(docNoError))
            {
                var res = CKernelMgr.Instance().RcvPayDocNoCtrl;
                if(res == ERcvPayDocNoCtrl.Error)
                    AddValidationException(docNoError);
                else
                    CMessengerMgr.Instance().ShowAlert(docNoError, AlertCloseOptions.ClickOrDelay);
            }
        }
        public override LifecycleVeto OnDelete(ISession s)
        {
            // Every deletion notifies the bank-info change with this line's ID.
            CKernelMgr.Instance().BankInfoChanged(s, ID);
            return base.OnDelete(s);
        }
        public override LifecycleVeto OnUpdate(ISession s)
        {
            // Only a change in `Amount` notifies the bank-info change. The currency amounts are
            // always recomputed before the base update, so the stored values follow the current
            // rate.
            if (IsDirty("Amount", true)) CKernelMgr.Instance().BankInfoChanged(s, ID);
            CalcCurrencyAmounts();
            return base.OnUpdate(s);
        }
        public override LifecycleVeto OnSave(ISession s)
        {
            CalcCurrencyAmounts();
            return base.OnSave(s);
        }
        /// <summary>
        /// Posts a single ledger item to the method's account. `Amount` goes to the debit when this
        /// is a receipt and to the credit when it is a payment. The project is passed only when
        /// projects are required, and the party falls back to the parent document's party. The
        /// description is `Comments`, or `Dsc` when that is empty, plus `CurrencyDsc`. The line ID
        /// is passed only for cheque methods when projects are required.
        /// </summary>
        public virtual CGenLdItem[] AddGenLdItems(ISession s, CFinDoc doc)
        {
            var lditem =
                doc.AddGenLdItem(s, Method.Account, Place, null, 
                                     CKernelMgr.Instance().ProjectIsRequired ? Project : null,
                                     SubSb ?? GenericDoc.ParentDoc?.SubSb,
                                     IsRcv ? Amount : 0, IsPay ? Amount : 0,
                                     (Empty(Comments) ? Dsc : Comments) + CurrencyDsc, DocNo,
                                     CKernelMgr.Instance().ProjectIsRequired && Method.MethodType == ERcvPayMethodType.Chq ? ID : 0,
                                     CurrentCurrency);
            // A null result from `AddGenLdItem` becomes an empty array, so callers can always
            // iterate the result.
            return lditem == null ? new CGenLdItem[0] : new CGenLdItem[] { lditem };
        }
        #region bank docs manupulations
        /// <summary>
        /// Lists a party's lines within the given date bounds of the parent document, newest
        /// document date first.
        /// </summary>
        public static IList<CRcvPayDoc> GetListBySubSb(DBSession dbs, int SubSbID,
            string FromDate = null, string ToDate = null)
            =>  GetList<CRcvPayDoc>(dbs,
                Condition.Merge(
                    Condition.MakeNumeric("{0}.SubSb.ID", SubSbID),
                    Condition.Make("{0}.GenericDoc.DocDate", FromDate, ToDate))
                 + " Order by {0}.GenericDoc.DocDate desc");
        #endregion
        #region Currency Functions
        /// <summary>
        /// True whenever the line's currency is not the base currency; assignments are ignored.
        /// </summary>
        public bool HasMultiCurrency { get => !CurrencyUtility.IsBaseCurrency(CurrentCurrency); set { } }
        public List<ECurrency> CurrencyTypeList => CurrencyUtility.GetCurrenciesList(CurrencyType);
        public string CurrencyType { get; set; }
        public ECurrency CurrentCurrency
        {
            // With multi-currency on, returns the stored currency, or the base currency when
            // nothing above `None` is stored. With it off, the stored value is ignored and the
            // result is `None` or IRR depending on the culture.
            get => CKernelMgr.Instance().UseMultiCurrency ?
                                (currentCurrency > ECurrency.None ? currentCurrency : CKernelMgr.Instance().BaseCurrencyType):
                                        (!AppConfig.Instance().CultureIsFa ? ECurrency.None : ECurrency.IRR);
            set => currentCurrency = value;
        }
        public string currencyAgreementRate = "";
        public string CurrencyAgreementRate
        {
            // The rate text is read from the parent document, so every line of a document shares
            // one agreement rate.
            get => GenericDoc?.CurrencyAgreementRate ?? "";
            set => currencyAgreementRate = value;
        }
        private ECurrency currentCurrency;
        public CurrencyPickerType currentCurrencyType = null;
        public CurrencyPickerType CurrentCurrencyType
        {
            // Builds a new picker object on every read; a null assignment leaves the currency
            // unchanged.
            get => new CurrencyPickerType { CurrentCurrency = CurrentCurrency };
            set
            {
                currentCurrencyType = value;
                if (currentCurrencyType != null)
                    CurrentCurrency = currentCurrencyType.CurrentCurrency;
            }
        }
        public double DebitCurrencyAmount
        {
            // Debit and credit each expose `Amount` only on the matching side; a write on the
            // other side is ignored.
            get => IsRcv ? Amount : 0;
            set { if (IsRcv) Amount = value; }
        }
        public double CreditCurrencyAmount
        {
            get => IsPay ? Amount : 0;
            set { if (IsPay) Amount = value; }
        }
        /// <summary>
        /// Empty for the base currency; otherwise the amount with `CurrencyDecimalDigits` followed
        /// by the currency symbol.
        /// </summary>
        public string CurrencyAmountSymbol => CurrencyUtility.IsBaseCurrency(CurrentCurrency) ? "" :
            Amount.fnts(CKernelMgr.Instance().CurrencyDecimalDigits) +
            "  " + CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
        public double CurrentCurrencyRate => CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, CurrentCurrency, RcvPayDate);
        public string CurrentCurrencyTitle => CurrencyUtility.CurrencyTitle(CurrentCurrency);
        public string CurrentCurrencySymbol
        {
            get => CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
            set
            {
                currentCurrencySymbol = value;
                if (!Empty(currentCurrencySymbol))
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
            }
        }
        public string currentCurrencySymbol;
        public bool ValidateCurrency() => true;
        #endregion
        #region Implemention of ILoggable interface
        public string LogSystem => "TREASURY";
        public string LogDocTitle => Title;
        public string LogDocDate => GenericDoc?.DocDate;
        public long LogDocNo
        {
            get
            {
                // Uses the numeric part of `DocNo` when it parses as a long. Otherwise it falls
                // back to the parent document number, or 0 when there is no parent document.
                if(!long.TryParse(DocNo.NumericStr(), out long val))
                    return GenericDoc?.DocNo ?? 0;
                return val;
            }
        }
        #endregion
        /// <summary>
        /// `MemberwiseClone` is shallow, so the clone shares `Method`, `GenericDoc`, `SubSb` and
        /// every other referenced object.
        /// </summary>
        public virtual CRcvPayDoc Clone() => (CRcvPayDoc)MemberwiseClone();

        /// <summary>
        /// Accepts only the three note method types: `ChqNote`, `BankNote` and `PromissoryNote`.
        /// </summary>
        public static Func<ERcvPayMethodType, bool> SelectRcvPayMethodForNotes = x => 
                                    x == ERcvPayMethodType.ChqNote ||
                                    x == ERcvPayMethodType.BankNote ||
                                    x == ERcvPayMethodType.PromissoryNote;

        public static string Status2Text(ERcvPayDocDueableStatus status, bool isRcv)
        {
            // On the pay side, `InCash` and `Collect` get their own translated wording; every
            // other case uses the enum description.
            if (!isRcv && (status == ERcvPayDocDueableStatus.InCash || status == ERcvPayDocDueableStatus.Collect)) 
                return status == ERcvPayDocDueableStatus.InCash ? "پرداخت شد".Translate() : "برداشت شد".Translate();

            return status.GetEnumDescription();
        }

        #region Rcv Pay Status of Sepecific method type
        /// <summary>
        /// Traced per status: General uses none. Every other type uses `InCash` and `Return`.
        /// `Collect` applies only to cheques. `Cancel` applies everywhere except received cheques.
        /// Received cheques accept every status except `Cancel`. So paid cheques get `InCash`,
        /// `Return`, `Collect` and `Cancel`, while note types get `InCash`, `Return` and `Cancel`.
        /// </summary>
        private static bool RcvPayStatusIsUsedFor(ERcvPayDocDueableStatus x, ERcvPayMethodType typ, ERcvPayMethodSide side)
        {
            if (typ == ERcvPayMethodType.General) return false; // General is not independent
            if (x == ERcvPayDocDueableStatus.InCash ||
                x == ERcvPayDocDueableStatus.Return ||
                x == ERcvPayDocDueableStatus.Collect && typ == ERcvPayMethodType.Chq ||
                x == ERcvPayDocDueableStatus.Cancel && !(typ == ERcvPayMethodType.Chq && side == ERcvPayMethodSide.Rcv)) return true;

            return x != ERcvPayDocDueableStatus.Cancel && 
                  (typ == ERcvPayMethodType.Chq && side == ERcvPayMethodSide.Rcv);
        }

        public static Func<ERcvPayDocDueableStatus, bool> SelectRcvPayStatusForRcvChq = x =>
                                    RcvPayStatusIsUsedFor(x, ERcvPayMethodType.Chq, ERcvPayMethodSide.Rcv);

        public static Func<ERcvPayDocDueableStatus, bool> SelectRcvPayStatusForPayChq = x =>
            RcvPayStatusIsUsedFor(x, ERcvPayMethodType.Chq, ERcvPayMethodSide.Pay);

        /// <summary>
        /// A status passes if any note method type, on either side, uses it.
        /// </summary>
        public static Func<ERcvPayDocDueableStatus, bool> SelectRcvPayStatusForNotes = x =>
            SelectRcvPayMethodForNotes.EnumSelectItems().Any(mt =>
                RcvPayStatusIsUsedFor(x, mt, ERcvPayMethodSide.Rcv) ||
                RcvPayStatusIsUsedFor(x, mt, ERcvPayMethodSide.Pay) );

        #endregion
        /// <summary>
        /// Left joins keep lines that have no party, method or parent document. `AliasToBean` fills
        /// `RcvPayDocProxy` properties by matching the select aliases. The caller's condition has
        /// the newest-first ordering appended.
        /// </summary>
        public static async Task<IList<RcvPayDocProxy>> SearchRcvPayDocsAsync<TRcvPayDoc>(string cnd) where TRcvPayDoc : CRcvPayDoc
        {
            return await GetListAsync<RcvPayDocProxy, TRcvPayDoc>(new QueryParam
            {
                Select = @"{0}.ID as ID, {0}.DocNo as DocNo, gd.DocDate as RcvPayDate, {0}.Comments as Comments, {0}.Amount as Amount,
                               subsb.Name as SubSbName, method.Side as Side, method.Dsc as MethodName",
                Join = "left join {0}.SubSb subsb left join {0}.Method method left join {0}.GenericDoc gd",
                Condition = cnd + " Order By gd.DocDate Desc",
                ResultTransformer = Transformers.AliasToBean(typeof(RcvPayDocProxy)),
            });
        }
        
    }
    #region CRcvPayDocGeneral class
    public class CRcvPayDocGeneral : CRcvPayDoc
    {
        /// <summary>
        /// Appends a translated document-number phrase only when `DocNo` is not empty.
        /// </summary>
        public override string MethodDsc
            => Method.Dsc + (Empty(DocNo) ? "" : " شماره مدرك {0}".Translate(DocNo));
        /// <summary>
        /// `CustomDsc` wins when set. Otherwise the text combines the parent party phrase, the
        /// method description and this line's party phrase, each worded by `IsRcv`, and trims the
        /// ends.
        /// </summary>
        public override string Dsc
        {
            get
            {
                if (!Empty(CustomDsc))
                    return CustomDsc;
                String SubName = GenericDoc.SubSb?.Name ?? "";
                if(!Empty(SubName))
                    SubName = IsRcv ? "دريافت از {0}".Translate(SubName) : "پرداخت به {0}".Translate(SubName);

                String DocSubSbName = SubSbName;
                if(!Empty(DocSubSbName))
                    DocSubSbName = IsRcv ? "به {0}".Translate(DocSubSbName) : "از {0}".Translate(DocSubSbName);

                return "{0} {1} {2}".Translate(SubName, MethodDsc, DocSubSbName).Trim();
            }
        }

        public override CRcvPayDoc Clone() => (CRcvPayDocGeneral)MemberwiseClone();
    }
    #endregion
    #region CRcvPayDocDueable class
    public class CRcvPayDocDueable : CRcvPayDoc
    {
        /// <summary>
        /// New dueable lines start with status `InCash`.
        /// </summary>
        public CRcvPayDocDueable() : base() => Status = ERcvPayDocDueableStatus.InCash;
        public string DueDate { get; set; }
        public ERcvPayDocDueableStatus Status { get; set; }
        public string StatusText => CRcvPayDoc.Status2Text(Status, IsRcv);
        /// <summary>
        /// Only the getter is overridden. A value set through the base setter is returned only when
        /// the parent document has no party, and `GenericDoc` must be set.
        /// </summary>
        public override CSubSb SubSb { get => GenericDoc.SubSb ?? base.SubSb; }
        public string Reciever { get; set; }
        public bool WasDelivered { get; set; }
        public virtual string Bank { get; set; }
        public virtual string Branch { get; set; }
        public virtual string BranchCode { get; set; }
        /// <summary>
        /// Always inserts the translated branch word, even when `Bank` or `Branch` is empty.
        /// </summary>
        public string BankBranch => Bank + " " + "شعبه".Translate() + " " + Branch;
        public virtual string BankDsc => "شماره {0} بانك {1}".Translate(DocNo, BankBranch);
        public string DocDate { get; set; }
        public CBondUsage Usage { get; set; }
        /// <summary>
        /// The setter replaces `Usage` with the object loaded for the given ID.
        /// </summary>
        public int UsageID { get => Usage?.ID ?? 0; set => Usage = Get<CBondUsage>(value); }
        public string UsageTitle => Usage?.Title;
        public virtual CSubSb SubSb2 { get; set; }
        public long SubSb2Code => SubSb2?.Code ?? 0;
        public string SubSb2Name => SubSb2?.Name ?? "";
        public string SubSb2CodeText => SubSb2?.CodeName ?? "";
    }
    #endregion
}
