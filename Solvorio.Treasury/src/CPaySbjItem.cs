/*
 * Models one payment line that belongs to a RcvPay parent. It points at a CPaySbj, at optional
 * SubSb, Center, Project and Place tree entries, and at an optional linked subject document. The
 * NHibernate hooks OnSave, OnUpdate and OnDelete each open a Poco child session from the caller's
 * session and call LoadOrSaveSbjDoc. They then mark the linked document paid or unpaid, flush and
 * close the child session, and only then call the base hook. The currency comes from the subject
 * document, then from a stored value, then from the base currency. AddGenLdItems turns the line
 * into CGenLdItem entries on a CFinDoc.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using NHibernate.Classic;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Treasury
{
	public class CPaySbjItem : CPersistable, ISbjItem, IBankTransaction, ICurrencyable
	{
		public string SbjName => (Sbj as CTree)?.Name;
		public int ItemNo { get; set; }
		public double Amount { get; set; }
		public double BaseCurrencyAmount { get; set; }
		/// <summary>
		/// Stores and returns Amount times the current rate, so Amount 100 at rate 3 stores 300;
		/// the save and update hooks call it, which persists the rate in force at that moment.
		/// </summary>
		public double CalcBaseCurrencyAmount() => BaseCurrencyAmount =  AmountAsBaseCurrency;
		public double AmountAsBaseCurrency => Amount * CurrentCurrencyRate;
		public string DocNoDetail { get; set; }
		public CRcvPay RcvPay { get; set; }
		public int RcvPayID => RcvPay?.ID ?? 0;
		/// <summary>
		/// Unlike RcvPayID, these three require RcvPay to be set.
		/// </summary>
		public int RcvPayDocNo => RcvPay.DocNo;
		public string RcvPayDocDate => RcvPay.DocDate;
		public string DocStatusTitle => RcvPay.DocStatusTitle;
		public string SbjDsc => Sbj != null ? (Sbj as CTree).Name : "";
		public string DetailSymbol
		{
			get
			{
				// Returns empty when the subject needs no subject document, "..." when one is
				// needed but none is linked (SubjDocID 0), and "***" when one is linked.
				if (!SbjHasSubject)
					return "";
				else
					return SubjDocID == 0 ? "..." : "***";
			}
		}
		public CAccount Account => Sbj?.Account;
		public bool SbjHasSubject => Sbj?.HasSubject ?? false;

		public string SbjSubjectClassName => Sbj?.PaySubjectClass;
		public bool HasSubject => SubjDoc != null;
		private string comments;
		private ISubjectDoc subjDoc;
		private CSubSb subSb;
		private CPaySbj sbj;

		public virtual CSubSb SubSb { get => subSb; set => subSb = value; }
		/// <summary>
		/// An unknown or inactive code clears the dimension instead of keeping the previous one;
		/// Center, Project and Place follow the same rule.
		/// </summary>
		public string SubSbCodeText { get => SubSb?.Code.ToString() ?? ""; set => SubSb = CTree<CSubSb>.GetByCode(value.Val64())?.IsActive == true ? CTree<CSubSb>.GetByCode(value.Val64()) : null; }
		public virtual int SubSbID => SubSb?.ID ?? 0;
		public string SubSbName => SubSb?.Name ?? "-";
		public string SubSbCodeName => SubSb?.CodeName ?? "-";
		public CCenter Center { get; set; }
		public virtual int CenterID => Center?.ID ?? 0;
		public string CenterCodeText { get => Center?.Code.ToString() ?? ""; set => Center = CTree<CCenter>.GetByCode(value.Val64())?.IsActive == true ? CTree<CCenter>.GetByCode(value.Val64()) : null; }
		public string CenterName => Center?.Name ?? "-";
		public CProject Project { get; set; }
		public virtual int ProjectID => Project?.ID ?? 0;
		public string ProjectCodeText { get => Project?.Code.ToString() ?? ""; set => Project = CTree<CProject>.GetByCode(value.Val64())?.IsActive == true ? CTree<CProject>.GetByCode(value.Val64()) : null; }
		public string ProjectName => Project?.Name ?? "-";
		public CPlace Place { get; set; }
		public virtual int PlaceID => Place?.ID ?? 0;
		public string PlaceCodeText { get => Place?.Code.ToString() ?? ""; set => Place = CTree<CPlace>.GetByCode(value.Val64())?.IsActive == true ? CTree<CPlace>.GetByCode(value.Val64()) : null; }
		public string PlaceName => Place?.Name ?? "-";
		/// <summary>
		/// Null is replaced lazily with an empty string, so Dsc and callers never see null.
		/// </summary>
		public string Comments { get => comments ?? (comments = ""); set => comments = value; }

		public int SbjParentID => Sbj?.Parent?.ID ?? 0;
		public string SbjParentDsc => Sbj?.Parent?.Name ?? ResourceMgr.Instance().GetString(" بدون سرگروه");

		public string Dsc
		{
			get
			{
				// Precedence is explicit comments, then the linked document's SbjComments, then
				// the subject name padded with spaces, else empty; reading SubjDoc may load the
				// document.
				if (!Comments.Empty()) return Comments;
				if (SubjDoc == null)
				{
					if (Sbj != null) return " " + (Sbj as CTree).Name + " ";
					else return "";
				}
				else
					return SubjDoc.SbjComments;
			}
		}

		public string GenldItemDsc
		{
			get
			{
				string dsc = Dsc;
				string babat = "بابت".Translate();
				// The translated word is prepended unless the text, after trimming leading
				// whitespace, already starts with it.
				if (!(dsc.Empty()) && 
					!dsc.TrimStart().StartsWith(babat))
					dsc = babat + " " + dsc;
				// The rate suffix is added only when the parent is multi-currency and this line is
				// not in the base currency, formatted with the kernel's DecimalDigits.
				if (RcvPay.HasMultiCurrency && !CurrencyUtility.IsBaseCurrency(this.CurrentCurrency))
					dsc += "، نرخ برابری = ".Translate() + CurrencyUtility.RateForUI(this.CurrentCurrency, this.CurrentCurrencyRate).fnts(CKernelMgr.Instance().DecimalDigits);
				return dsc;
			}
		}
		
		public CPaySbj Sbj { get => (CPaySbj)sbj;
			set
			{
				sbj = value;
				// With multi-currency on, a subject whose account lacks multi-currency forces the
				// base currency; otherwise the getter's current result is written back, fixing it
				// as the stored value.
				if (CKernelMgr.Instance().UseMultiCurrency)
					CurrentCurrency = sbj == null || sbj.Account == null || sbj.Account.HasMultiCurrency?
					this.CurrentCurrency:CKernelMgr.Instance().BaseCurrencyType;
			}
		}

		public virtual int SbjAccountID => Sbj?.AccountID ?? 0;
		/// <summary>
		/// An unknown or inactive ID clears Sbj.
		/// </summary>
		public int SbjID { get => Sbj?.ID ?? 0; set => Sbj = Get<CPaySbj>(value)?.IsActive == true ? Get<CPaySbj>(value) : null; }

		public override LifecycleVeto OnSave(ISession s)
		{
			var session = s.GetSession(NHibernate.EntityMode.Poco);
			// The subject document is saved first so its ID exists before SubjDocID is copied, and
			// the base amount is computed before the base hook writes the row.
			LoadOrSaveSbjDoc(session, true);
			if (this.SubjDoc != null)
			{
				this.SubjDoc.SbjItem = this;
				this.SubjDoc.Payed(session);
				this.SubjDocID = this.SubjDoc.ID;
			}
			CalcBaseCurrencyAmount();
			session.Flush();
			session.Close();
			return base.OnSave(s);
		}

		public override LifecycleVeto OnUpdate(ISession s)
		{
			// Bank info is flagged here only when Amount changed, while deletion always flags it.
			if (this.IsDirty("Amount", true))
				CKernelMgr.Instance().BankInfoChanged(s, this.ID);
			var session = s.GetSession(NHibernate.EntityMode.Poco);
			LoadOrSaveSbjDoc(session, true);
			if (this.SubjDoc != null)
			{
				this.SubjDoc.SbjItem = this;
				this.SubjDoc.Payed(session);
				this.SubjDocID = this.SubjDoc.ID;
			}
			CalcBaseCurrencyAmount();
			session.Flush();
			session.Close();
			return base.OnUpdate(s);
		}

		public override LifecycleVeto OnDelete(ISession s)
		{
			CKernelMgr.Instance().BankInfoChanged(s, this.ID);

			var session = s.GetSession(NHibernate.EntityMode.Poco);
			// Passing false avoids saving a new subject document only to mark it unpaid.
			LoadOrSaveSbjDoc(session, false);
			if (this.SubjDoc != null)
				this.SubjDoc.UnPayed(session);
			session.Flush();
			session.Close();
			return base.OnDelete(s);
		}

		public int SubjDocID { get; set; }

		public ISubjectDoc SubjDoc {
			get
			{
				// A cached document gets its back-reference and SubjDocID refreshed on each read;
				// otherwise a null session makes LoadOrSaveSbjDoc open its own.
				if (subjDoc != null)
				{
					subjDoc.SbjItem = this;
					SubjDocID = subjDoc.ID;
					return subjDoc;
				}
				LoadOrSaveSbjDoc(null);
				return subjDoc;
			}
			set
			{
				subjDoc = value;
				if (subjDoc != null)
					subjDoc.SbjItem = this;
				// Assigning null also clears SubjDocID, Place and SubSb.
				SubjDocID = subjDoc?.ID ?? 0;
				Place = subjDoc?.Place;
				SubSb = subjDoc?.SubSb;
			}
		}

		public override void OnGetX(ISession s)
		{
			base.OnGetX(s);
			LoadOrSaveSbjDoc(s);
		}

		public void LoadOrSaveSbjDoc(ISession s, bool xSaveNew = false)
		{
			// Loads only when an ID is set, the subject names a class to query, and the cache is
			// empty or holds a different ID; a nonzero ID therefore requires Sbj to be set.
			if (SubjDocID != 0 && !string.IsNullOrEmpty(this.Sbj.PaySubjectClass))
			{
				if (subjDoc == null || SubjDocID != subjDoc.ID)
				{
					DBSession localSession = null;
					if (s == null)
					{
						localSession = new DBSession();
						s = localSession.Session;
					}
					// The entity name comes from the subject's PaySubjectClass and the row is
					// looked up by SubjDocID.
					ISubjectDoc subDoc = (ISubjectDoc)s.CreateQuery("from " + this.Sbj.PaySubjectClass + " where ID=" + this.SubjDocID).SetMaxResults(1).UniqueResult();
					if (subDoc != null && subDoc.GetXOnLoadAsSubject)
						(subDoc as CPersistable)?.OnGetX(s);

					if (subDoc != null)
						SubjDoc = subDoc;
					else
						SubjDocID = 0;
					// Only a session opened here is closed, and the method returns without the
					// save branch.
					localSession?.Close();
					return;
				}
			}
			// Saves the subject document only when it has never been persisted.
			if (xSaveNew)
				if (SubjDoc is CPersistable tmp)
					if (tmp.IsNew)
						tmp.Save(s);
		}

		public virtual string GetUserCondition(string alias = "{0}", IUser usr = null)
		{
			/// اگر اين فيلدها اجازه دسترسي دادند فقط بتوانند از بين معتبرها انتخاب کنند
			string gc = null;
			// Starts from null and merges the subject factory's rule with one rule per dimension,
			// each under alias plus that dimension's path.
			gc = Condition.Merge(gc, CTreasuryMgr.PaySbjFactory.GetUserCondition(alias, usr));
			gc = Condition.Merge(gc, CKernelMgr.SubSbFactory.GetUserCondition(alias + ".SubSb", usr));
			gc = Condition.Merge(gc, CKernelMgr.CenterFactory.GetUserCondition(alias + ".Center", usr));
			gc = Condition.Merge(gc, CKernelMgr.PlaceFactory.GetUserCondition(alias + ".Place", usr));
			gc = Condition.Merge(gc, CKernelMgr.ProjectFactory.GetUserCondition(alias + ".Project", usr));
			return gc;
		}

		public void AddGenLdItems(ISession s, CFinDoc doc)
		{
			List<CGenLdItem> genldItems = SubjDoc?.GenerateSubjectGenLds(s);
			// When the subject document generates items, each is copied with its own accounts and
			// amounts. Otherwise a single debit of Amount goes to the subject's account, with
			// Center falling back to Sbj.Center and SubSb to RcvPay.SubSb.
			if (genldItems != null && genldItems.Any())
				foreach (CGenLdItem item in genldItems)
					doc.AddGenLdItem(s, item.Account, item.Place, item.Center, item.Project, item.SubSb, item.Debit, item.Credit, item.Dsc, item.DocRefNo,
						(SubjDoc as IFinDoc)?.DocKind == EDocKind.fdkAsnadDaramad ? 0 : SubjDoc.ID, item.CurrentCurrency
						);
			else
				doc.AddGenLdItem(s, Sbj.Account, Place, Center ?? Sbj.Center, Project, SubSb ?? RcvPay.SubSb, Amount, 0, GenldItemDsc, null,
					(SubjDoc as IFinDoc)?.DocKind == EDocKind.fdkAsnadDaramad ? 0 : SubjDoc?.ID ?? 0, this.CurrentCurrency, false, this.subjDoc as IDoc);
		}

		public override string LogDescription => "سطر {0} {1} مبلغ {2} {3} {4}".Translate(ItemNo, SbjName, Amount.fnts(-1), SubSbName, PlaceName);
		public override string FullLogDescription => $"{RcvPay.FullLogDescription} » {LogDescription}";

		public bool HasMultiCurrency
		{
			get => !CurrencyUtility.IsBaseCurrency(this.CurrentCurrency);
			// Derived from the currency, so assignments are ignored.
			set { }
		}
		public double DebitCurrencyAmount { get => Amount; set => Amount = value; }
		/// <summary>
		/// A payment line is always a debit, so the credit side reads 0 and ignores writes.
		/// </summary>
		public double CreditCurrencyAmount { get => 0; set { } }
		public ECurrency CurrentCurrency {
			get
			{
				// With multi-currency on, the order is the subject document's currency, then a
				// stored value above 0, then the base currency. With it off, the stored value is
				// ignored and the culture decides between IRR and None.
				if (CKernelMgr.Instance().UseMultiCurrency)
					return (SubjDoc is ICurrencyable subjDocCurrency) ? subjDocCurrency.CurrentCurrency :
						(currentCurrency > 0) ? currentCurrency :
						CKernelMgr.Instance().BaseCurrencyType;
				else
					return (AppConfig.Instance().CultureIsFa) ? ECurrency.IRR : ECurrency.None;
			}
			set => currentCurrency = value;
		}

		public string CurrencyType { get; set; }
		public List<ECurrency> CurrencyTypeList => CurrencyUtility.GetCurrenciesList(CurrencyType);
		public bool ValidateCurrency()
		{
			// Base-currency lines always pass. Otherwise the line throws when the subject document
			// is not currencyable, when the account is null or lacks multi-currency, or when the
			// SubSb restricts currencies and excludes this one.
			if (!HasMultiCurrency)
				return true;
			if (SubjDoc != null)
				if (!(SubjDoc is ICurrencyable))
					if (CurrencyUtility.IsNonBaseCurrency(this.CurrentCurrency))
						throw new Exception("موضوع، چند ارزي ندارد".Translate());

			if (!(Account?.HasMultiCurrency ?? false))
				if (CurrencyUtility.IsNonBaseCurrency(this.CurrentCurrency))
					throw new Exception("معين {0}، چند ارزي ندارد".Translate(Account?.CodeName));

			if (SubSb != null)
				if (!SubSb?.CurrencyType.Empty() ?? true)
					if (!(this.SubSb.CurrencyTypeList?.Contains(this.CurrentCurrency)) ?? true)
						throw new Exception("ارز تعيين شده، براي تفصيلي {0}  مجاز نيست".Translate(this.SubSbCodeText));
			return true;
		}

		public string currencyAgreementRate = "";
		public string CurrencyAgreementRate { get => RcvPay?.CurrencyAgreementRate ?? ""; set => currencyAgreementRate = value; }
		public string CurrencyAmountSymbol => CurrencyUtility.IsBaseCurrency(this.CurrentCurrency) ? "" : Amount.fnts(CKernelMgr.Instance().CurrencyDecimalDigits) + "  " + CurrencyUtility.GetSymbolCurrency(this.CurrentCurrency);
		/// <summary>
		/// The rate comes from the parent's agreement rate, this line's currency and the parent's
		/// DocDate.
		/// </summary>
		public double CurrentCurrencyRate => CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, this.CurrentCurrency, RcvPay?.DocDate);
		public string CurrentCurrencySymbol
		{
			get => CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
			set
			{
				currentCurrencySymbol = value;
				// An empty symbol leaves the currency unchanged.
				if (!currentCurrencySymbol.Empty())
					CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
			}
		}
		public string currentCurrencySymbol;
		public string CurrentCurrencyTitle => CurrencyUtility.CurrencyTitle(CurrentCurrency);
		/// <summary>
		/// Writes the field directly, bypassing the currency reset in Sbj's setter; a value that is
		/// not a CPaySbj is stored as null.
		/// </summary>
		ISbj ISbjItemBase.Sbj { get => sbj; set => sbj = value as CPaySbj; }
		private ECurrency currentCurrency;
	}
}
