/*
 * Line item of a CRcvPay document that ties an amount to a subject (Sbj), to optional SubSb,
 * Center, Project and Place tree nodes, and optionally to a subject document. That subject
 * document is identified by SubjDocID and loaded by an HQL query on the subject's PaySubjectClass.
 * The NHibernate save, update and delete hooks open a child POCO session to load or save the
 * subject document and mark it paid or unpaid, then flush and close that session before calling
 * the base hook. AddGenLdItems turns the item into general-ledger rows on a CFinDoc. The currency
 * members take the currency from the subject document, the stored value or the base currency, and
 * take the rate from the parent document's agreement rate and date.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using Solvorio.Common;

namespace Solvorio.Treasury
{

    using Tree;
    using Resource;
    using Kernel;
    using AccessControl;
    
    public class CRcvSbjItem : CPersistable, ISbjItem, IBankTransaction, ICurrencyable
    {
        public int ItemNo { get; set; }
        public virtual Double Amount { get; set; }
        
        /// <summary>
        /// Stored copy of AmountAsBaseCurrency. It is only refreshed by CalcBaseCurrencyAmount,
        /// which OnSave and OnUpdate call, so it can lag behind changes to Amount or the rate until
        /// the next save.
        /// </summary>
        public Double BaseCurrencyAmount { get; set; }
        /// <summary>
        /// Recalculates the amount as base currency.
        /// </summary>
        /// <returns>The new AmountAsBaseCurrency.</returns>
        public Double CalcBaseCurrencyAmount()
        {
            // The assignment both stores and returns the value; for example, Amount 100 at rate 3
            // stores and returns 300.
            return this.BaseCurrencyAmount = this.AmountAsBaseCurrency;
        }
        /// <summary>
        /// Returns the Amount of this item as base currency.
        /// </summary>
        public Double AmountAsBaseCurrency
        { get { return this.Amount * this.CurrentCurrencyRate; } }

        public string DocNoDetail { get; set; }

        /// <summary>
        /// Gives "" when the subject has no subject class, "..." when it expects a subject document
        /// but none is linked (SubjDocID 0), and "***" when one is linked.
        /// </summary>
        public string DetailSymbol {
            get{
                if(!this.SbjHasSubject)
                    return "";
                else if(this.SubjDocID == 0)
                    return "...";
                else
                    return "***";
            }
        }




        /// <summary>
        /// These three read through RcvPay with no null check, so they need the parent document
        /// set.
        /// </summary>
        public int RcvPayDocNo
        { get { return this.RcvPay.DocNo; } }
        public string RcvPayDocDate
        { get { return this.RcvPay.DocDate; } }
        public string DocStatusTitle
        { get { return this.RcvPay.DocStatusTitle; } }
        public string SbjDsc
        {
            get
            {
                return this.Sbj?.Name ?? "";
            }
        }

        public CAccount Account
        {
            get
            {
                return this.Sbj?.Account;
            }
        }

        /// <summary>
        /// False when no subject is set.
        /// </summary>
        public bool SbjHasSubject
        {
            get
            {
                return this.Sbj?.HasSubject ?? false;
            }
        }
        public string SbjSubjectClassName
        {
            get
            {
                return this.Sbj?.PaySubjectClass;
            }
        }

        /// <summary>
        /// Unlike SbjHasSubject, this checks the linked document itself, and reading SubjDoc may
        /// trigger a load from the database.
        /// </summary>
        public bool HasSubject { get { return this.SubjDoc != null; } }

#region SubSb
        public virtual CSubSb SubSb { get; set; }
        public virtual int SubSbID
        {
            get { return this.SubSb?.ID ?? 0; }
        }
        public string SubSbCodeText
        {
            get { return this.SubSb?.Code + "" ?? ""; }
            // The text is parsed with Val64 and looked up by code. Only an active node is kept, so
            // an unknown or inactive code sets SubSb to null.
            set
            {
                CSubSb tmp = CTree<CSubSb>.GetByCode(value.Val64());
                this.SubSb = tmp?.IsActive == true ? tmp : null;
            }
        }

        /// <summary>
        /// The name is read through CTree, and "-" is shown when no SubSb is set.
        /// </summary>
        public string SubSbName
        {
            get { return ((CTree)this.SubSb)?.Name ?? "-"; }
        }
        
        public string SubSbCodeName
        { get { return this.SubSb?.CodeName ?? "-"; } }
#endregion

#region Center
        public CCenter Center { get; set; }
        public virtual int CenterID
        {
            get { return this.Center?.ID ?? 0; }
        }
        public string CenterCodeText
        {
            get { return this.Center?.Code + "" ?? ""; }
            // Same rule as SubSbCodeText: an unknown or inactive code clears Center.
            set
            {
                CCenter tmp = CTree<CCenter>.GetByCode(value.Val64());
                this.Center = tmp?.IsActive == true ? tmp : null;
            }
        }

        public string CenterName
        {
            get { return ((CTree)this.Center)?.Name ?? "-"; }
        }
        #endregion

#region Project
        public CProject Project { get; set; }
        public virtual int ProjectID
        {
            get { return this.Project?.ID ?? 0; }
        }
        public string ProjectCodeText
        {
            get { return this.Project?.Code + "" ?? ""; }
            // An unknown or inactive code clears Project.
            set
            {
                CProject tmp = CTree<CProject>.GetByCode(value.Val64());
                this.Project = tmp?.IsActive == true ? tmp : null;
            }
        }

        public string ProjectName
        {
            get { return this.Project?.Name ?? "-"; }
        }
        #endregion


#region Place
        public CPlace Place { get; set; }
        public virtual int PlaceID
        {
            get { return this.Place?.ID ?? 0; }
        }
        public string PlaceCodeText
        {
            get { return this.Place?.Code + "" ?? ""; }
            // An unknown or inactive code clears Place.
            set
            {
                CPlace tmp = CTree<CPlace>.GetByCode(value.Val64());
                this.Place = tmp?.IsActive == true ? tmp : null;
            }
        }

        public string PlaceName
        {
            get { return ((CTree)this.Place)?.Name ?? "-"; }
        }
        #endregion



        string comments;
        public string Comments
        {
            // A null backing field is replaced by "" on first read, so this getter never returns
            // null.
            get { return this.comments ?? (this.comments = ""); }
            set { this.comments = value; }
        }

        public CRcvPay RcvPay { get; set; }
        public int RcvPayID
        {
            get { return this.RcvPay?.ID ?? 0; }
        }

        /// <summary>
        /// Order of choice: non-empty Comments first; otherwise the subject name padded with spaces
        /// when no subject document is linked (or "" with no subject); otherwise the subject
        /// document's SbjComments.
        /// </summary>
        public string Dsc
        {
            get
            {
                if(!CalrenorOther.Empty(this.Comments))
                    return this.Comments;
                else if(this.SubjDoc == null)
                    return this.Sbj != null ? " " + this.Sbj.Name + " " : "";
                else
                    return this.SubjDoc.SbjComments;
            }
        }
        public string GenldItemDsc
        {
            get
            {
                string dsc = this.Dsc;
                string babat = "بابت".Translate();
                // The translated prefix word is added unless the description, after trimming
                // leading spaces, already starts with it; an empty description gets no prefix.
                if(!CalrenorOther.Empty(this.Dsc) && !this.Dsc.TrimStart().StartsWith(babat))
                    dsc = babat + " " + this.Dsc;
                // The rate is only appended when the parent document is multi-currency and this
                // item's currency is not the base one. It is formatted with the kernel's
                // DecimalDigits, and RcvPay must be set.
                if(this.RcvPay.HasMultiCurrency && !CurrencyUtility.IsBaseCurrency(this.CurrentCurrency))
                    dsc += "، نرخ برابری = ".Translate() + 
                        CurrencyUtility.RateForUI(this.CurrentCurrency, this.CurrentCurrencyRate).fnts(CKernelMgr.Instance().DecimalDigits);
                return dsc;
            }
        }
        /// <summary>
        /// Explicit interface implementation that writes the field directly, so it skips the
        /// currency reset in Sbj. An ISbj that is not a CRcvSbj is stored as null.
        /// </summary>
        ISbj ISbjItemBase.Sbj
        {
            get{return this.sbj;}
            set{this.sbj = value as CRcvSbj;}
        }
        public CRcvSbj Sbj { get{return this.sbj;}
            set{
                // With multi-currency on, the current currency is kept only when the subject, its
                // account, or the account's multi-currency flag allows it. A subject whose account
                // is single-currency forces BaseCurrencyType.
                this.sbj = value;
                // Reset the Currency
                if(CKernelMgr.Instance().UseMultiCurrency)
                    this.CurrentCurrency =
                            (this.sbj == null || this.sbj.Account == null || this.sbj.Account.HasMultiCurrency) ? this.CurrentCurrency : CKernelMgr.Instance().BaseCurrencyType;
            } }
        public virtual int SbjAccountID
        {
            get { return this.Sbj?.AccountID ?? 0; }
        }
        public int SbjID
        {
            get { return this.Sbj?.ID ?? 0; }
            set
            {
                // Only an active subject is kept; otherwise Sbj becomes null and the currency
                // stays as it was.
                CRcvSbj tmp = CPersistable.Get<CRcvSbj>(value);
                this.Sbj = tmp?.IsActive == true ? tmp : null;
            }
        }
        public long SbjCode
        {
            get { return this.Sbj?.Code ?? 0; }
            // Unlike SbjID, this setter applies no IsActive filter.
            set { this.Sbj = CRcvSbj.GetByCode(value); }
        }
        public string SbjName { get { return ((CTree)this.Sbj)?.Name ?? ""; } }
        public int SbjParentID
        {
            get { return this.Sbj?.Parent?.ID ?? 0; }
        }
        public string SbjParentDsc
        {
            // The translated fallback text is used when the subject or its parent is missing.
            get { return this.Sbj?.Parent?.Name ?? " بدون سرگروه".Translate(); }
        }

        private CRcvSbj sbj;

        /// <summary>
        /// Runs in a child POCO session: it saves a new subject document, links it back, marks it
        /// paid, and copies its ID, which is known only after saving. It then refreshes the
        /// base-currency amount, and flushes and closes the child session before the base hook
        /// runs.
        /// </summary>
        public override NHibernate.Classic.LifecycleVeto OnSave(ISession s)
        {
            var sx = s.GetSession(EntityMode.Poco);
            this.LoadOrSaveSbjDoc(sx, true);
            if(this.SubjDoc != null)
            {
                this.SubjDoc.SbjItem = this;
                this.SubjDoc.Payed(sx);
                this.SubjDocID = this.SubjDoc.ID;
            }
            this.CalcBaseCurrencyAmount();
            sx.Flush();
            sx.Close();
            return base.OnSave(s);
        }

        public override NHibernate.Classic.LifecycleVeto OnUpdate(ISession s)
        {
            // Bank information is reported changed only when Amount is dirty; the rest mirrors
            // OnSave.
            if(this.IsDirty("Amount", true))
                CKernelMgr.Instance().BankInfoChanged(s, this.ID);

            var sx = s.GetSession(EntityMode.Poco);
            this.LoadOrSaveSbjDoc(sx, true);
            if(this.SubjDoc != null)
            {
                this.SubjDoc.SbjItem = this;
                this.SubjDoc.Payed(sx);
                this.SubjDocID = this.SubjDoc.ID;
            }
            this.CalcBaseCurrencyAmount();
            sx.Flush();
            sx.Close();
            return base.OnUpdate(s);
        }

        public override NHibernate.Classic.LifecycleVeto OnDelete(ISession s)
        {
            // Bank information is always reported changed on delete. The subject document is
            // loaded without saving new ones and then marked unpaid, reversing OnSave.
            CKernelMgr.Instance().BankInfoChanged(s, this.ID);
            var sx = s.GetSession(EntityMode.Poco);
            this.LoadOrSaveSbjDoc(sx, false);
            this.SubjDoc?.UnPayed(sx);
            sx.Flush();
            sx.Close();
            return base.OnDelete(s);
        }

        /// <summary>
        /// Persisted key of the linked subject document; 0 means none.
        /// </summary>
        public int SubjDocID { get; set; }
        /// <summary>
        /// The getter re-attaches the back reference and syncs SubjDocID for a cached document, or
        /// else tries a load in its own session. The setter also copies Place and SubSb from the
        /// document, so setting null clears both.
        /// </summary>
        public ISubjectDoc SubjDoc
        {
            get
            {
                if(this.subjDoc != null)
                {
                    this.subjDoc.SbjItem = this;
                    this.SubjDocID = this.subjDoc.ID;
                    return this.subjDoc;
                }
                else
                {
                    this.LoadOrSaveSbjDoc(null);
                    return this.subjDoc;
                }
            }
            set
            {   
                this.subjDoc = value;
                if(this.subjDoc != null)
                    this.subjDoc.SbjItem = this;
                this.SubjDocID = this.subjDoc?.ID ?? 0;
                this.Place = this.subjDoc?.Place;
                this.SubSb = this.subjDoc?.SubSb;
            }
        }
        ISubjectDoc subjDoc;

        /// <summary>
        /// <para>1. Creates the subject document object when SubjDocID is
        /// set by the HBM framework.</para>
        /// 
        /// <para>2. Gets the subject document GetX is done.</para>
        /// 
        /// <para>3. Does nothing if SubjDocID == 0, returning null.</para>
        /// 
        /// <para>Calling: OnGetX</para>
        /// </summary>
        /// <param name="s">ISession handle.</param>
        public override void OnGetX(ISession s)
        {
            base.OnGetX(s);
            this.LoadOrSaveSbjDoc(s);
        }
        
        /// <summary>
        /// Loads only when SubjDocID is non-zero, Sbj (which must then be set) names a
        /// PaySubjectClass, and the cached document is missing or has another ID. A document that
        /// is not found resets SubjDocID to 0. When no load is needed and xSaveNew is true, a
        /// cached document that is still new is saved in s.
        /// </summary>
        public void LoadOrSaveSbjDoc(ISession s, bool xSaveNew = false)
        {
            if(this.SubjDocID != 0 && !CalrenorOther.Empty(this.Sbj.PaySubjectClass) &&
                        (this.subjDoc == null || this.SubjDocID != this.subjDoc.ID))
            {
                DBSession dbs = null;
                // Without a caller session, a DBSession of its own is opened and then closed after
                // the query.
                if(s == null)
                {
                    dbs = new DBSession(true);
                    s = dbs.Session;
                }
                // The subject's PaySubjectClass is used as the HQL entity name, so the class it
                // names decides which table is searched.
                var qs = @"Select r from " +
                    this.Sbj.PaySubjectClass + @" r where r.ID = " + this.SubjDocID.ToString();
                ISubjectDoc tmp = s.CreateQuery(qs)
                    .SetMaxResults(1).UniqueResult<ISubjectDoc>();
                // Runs the document's own GetX only when it asks for that on load as a subject.
                if(tmp != null && tmp.GetXOnLoadAsSubject)
                    (tmp as CPersistable)?.OnGetX(s);
                if(tmp != null)
                    this.SubjDoc = tmp;
                else
                    this.SubjDocID = 0;
                dbs?.Close();
            }
            else if(xSaveNew)
            {
                var tmp = this.SubjDoc as CPersistable;
                if(tmp != null && tmp.IsNew)
                    tmp.Save(s);
            }
        }



        public virtual string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            // Starts from null and merges the user conditions for the subject at the alias with
            // those for SubSb, Center and Place at sub-paths; for example, alias "{0}" gives
            // "{0}.SubSb".
            return Condition.Merge(
                        Condition.Merge(
                            Condition.Merge(
                                Condition.Merge(null,
                                    CTreasuryMgr.RcvSbjFactory.GetUserCondition(alias, usr)),
                                CKernelMgr.SubSbFactory.GetUserCondition(alias + ".SubSb", usr)),
                            CKernelMgr.CenterFactory.GetUserCondition(alias + ".Center", usr)),
                        CKernelMgr.PlaceFactory.GetUserCondition(alias + ".Place", usr));
        }
        
        
        public void AddGenLdItems(ISession s, CFinDoc doc)
        {
            // When the subject document generates its own rows, each becomes a ledger row with its
            // own accounts, amounts and currency.
            var sbjs = this.SubjDoc?.GenerateSubjectGenLds(s);
            if( sbjs != null && sbjs.Any() )
            {
                foreach(var sbj in sbjs)
                    doc.AddGenLdItem(s, sbj.Account, sbj.Place, sbj.Center, sbj.Project, sbj.SubSb,
                        sbj.Debit, sbj.Credit, sbj.Dsc, sbj.DocRefNo, this.SubjDoc is IFinDoc && ((IFinDoc)this.SubjDoc).DocKind == EDocKind.DK_OUTER ? 0 : this.SubjDoc.ID, sbj.CurrentCurrency);
            }
            else
                doc.AddGenLdItem(s, this.Sbj.Account, this.Place, this.Center ?? this.Sbj.Center, this.Project, this.SubSb ?? this.RcvPay.SubSb,
                            0, this.Amount, this.GenldItemDsc, null, this.SubjDoc is IFinDoc && ((IFinDoc)this.SubjDoc).DocKind == EDocKind.DK_OUTER ? 0 : this.SubjDoc?.ID ?? 0, this.CurrentCurrency, xDocForCurrencyExchange: this.subjDoc as IDoc);
        }

        public override string LogDescription
        { get { return "سطر {0} {1} مبلغ {2} {3} {4}".Translate(this.ItemNo, this.SbjName, this.Amount.fnts(-1), this.SubSbName, this.PlaceName); } }
        public override string FullLogDescription
        { get { return this.RcvPay.FullLogDescription + " » " + this.LogDescription; } }

        #region ICurrencyable members
        public Boolean HasMultiCurrency
        {
            // True whenever the effective currency is not the base one; the setter ignores its
            // value.
            get { return !CurrencyUtility.IsBaseCurrency(this.CurrentCurrency); }
            set { }
        }
        
        /// <summary>
        /// The item is always on the credit side: the debit is 0 and the credit maps to Amount.
        /// </summary>
        public Double DebitCurrencyAmount { get { return 0; } set { } }
        public Double CreditCurrencyAmount { get { return this.Amount; } set { this.Amount = value; } }

        public String CurrencyType { get; set; }
        
        public ECurrency CurrentCurrency
        {
            get
            {
                // With multi-currency off, the currency is Rial under a Farsi culture and None
                // otherwise.
                if(!CKernelMgr.Instance().UseMultiCurrency)
                    return AppConfig.Instance(false).CultureIsFa ? ECurrency.IRR : ECurrency.None;
                // With multi-currency on, a currency-aware subject document decides. Otherwise the
                // stored value is used if above 0, else BaseCurrencyType; for example, a stored
                // None falls back to the base currency.
                var tmp = this.SubjDoc as ICurrencyable;
                return tmp == null ? this.currentCurrency > 0 ? this.currentCurrency : CKernelMgr.Instance().BaseCurrencyType : tmp.CurrentCurrency;
            }
            set { this.currentCurrency = value; }
        }
        ECurrency currentCurrency;

        public List<ECurrency> CurrencyTypeList
        { get { return CurrencyUtility.GetCurrenciesList(this.CurrencyType); } }

        public String currencyAgreementRate = "";
        public String CurrencyAgreementRate { get { return this.RcvPay?.CurrencyAgreementRate ?? ""; } set { this.currencyAgreementRate = value; } }

        /// <summary>
        /// Base-currency items pass at once. Otherwise it throws when the subject document is not
        /// currency-aware, when the account lacks multi-currency, or when a SubSb with a currency
        /// list excludes this currency. It never returns false.
        /// </summary>
        public Boolean ValidateCurrency()
        {
            if(!this.HasMultiCurrency) return true;
            
            if(this.SubjDoc != null)
                if(!(this.SubjDoc is ICurrencyable) && this.CurrentCurrency > ECurrency.None && !CurrencyUtility.IsBaseCurrency(this.CurrentCurrency))
                    throw new Exception("موضوع، چند ارزي ندارد".Translate());
            
            if(!(this.Account?.HasMultiCurrency ?? false))
                if(this.CurrentCurrency > ECurrency.None && !CurrencyUtility.IsBaseCurrency(this.CurrentCurrency))
                    throw new Exception("معين {0}، چند ارزي ندارد".Translate(this.Account?.CodeName));
            
            if(this.SubSb != null && !CalrenorOther.Empty(this.SubSb?.CurrencyType))
                if(!(this.SubSb?.CurrencyTypeList?.Contains(this.CurrentCurrency) ?? false))
                    throw new Exception("ارز تعيين شده، براي تفصيلي {0}  مجاز نيست".Translate(this.SubSbCodeText));
            
            return true;
        }

        public String CurrencyAmountSymbol
        { get { return CurrencyUtility.IsBaseCurrency(this.CurrentCurrency) ? "" :  this.Amount.fnts(CKernelMgr.Instance().CurrencyDecimalDigits) + "  " + CurrencyUtility.GetSymbolCurrency(this.CurrentCurrency); } }

		public Double CurrentCurrencyRate
		        { get { return CurrencyUtility.GetCurrencyRate(this.CurrencyAgreementRate, this.CurrentCurrency, this.RcvPay?.DocDate, (NHibernate.ISession)null); } }
        public String CurrentCurrencyTitle
		        { get { return CurrencyUtility.CurrencyTitle(this.CurrentCurrency); } }
        public string currentCurrencySymbol;
        /// <summary>
        /// The getter derives the symbol from CurrentCurrency. The setter changes the currency only
        /// for a non-empty symbol.
        /// </summary>
        public string CurrentCurrencySymbol {
            get { return CurrencyUtility.GetSymbolCurrency(CurrentCurrency); }
            set {
                currentCurrencySymbol = value;
                if(!CalrenorOther.Empty(currentCurrencySymbol)) {
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
                }
            }
        }
        #endregion ICurrencyable members

    }
}
