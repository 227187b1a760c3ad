/*
 * Holds a treasury receipt or payment voucher whose lines fall into three sets: receive-subject
 * items, pay-subject items, and method doc items kept on GenericDoc. The item sums, in base
 * currency, give the debit and credit and the voucher amount. Save fills DocAmount from the
 * voucher's own side, runs Validate, and repairs the header currency. When the voucher is balanced
 * it saves GenericDoc and any new linked subject documents, then rebuilds the ledger lines before
 * the base save. Validation, permission checks, search, copying, batched subject loading and
 * currency balancing all read the same three sets.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Report;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Treasury
{
	/// <summary>
	/// Subclasses are told apart with `this is CRcv` and `this is CPay`. On the CRcv side the own
	/// items (SbjItems) are RcvSbjItems and the offsetting (Tahator) items are PaySbjItems. The
	/// roles swap for any other subclass.
	/// </summary>
	public class CRcvPay : CFinDoc
	{
		/// <summary>
		/// Static so callers can read the log system without an instance; LogSystem returns the
		/// same value.
		/// </summary>
		public static string LOG_SYSTEM { get { return "TREASURY"; } }
		public override string LogSystem { get { return LOG_SYSTEM; } }

		/// <summary>
		/// Returns a query with one row per voucher by default, one row per subject item for
		/// "RcvSbj"/"PaySbj", or one row per method doc item for "Method". Any other list type
		/// keeps the header-only row. The {0} placeholder in every fragment refers to the queried
		/// voucher, as in {0}.ID.
		/// </summary>
		public static async Task<IList<RcvPayProxy>> SearchRcvPaysAsync<TRcvPay>(string cnd, string xRcvPayListType) where TRcvPay : CRcvPay
		{
			// MergeIfNotContains keeps the per-user restriction from being added twice when the
			// caller's condition already carries it. The doc-kind condition is then applied to
			// gd.DocKind.
			cnd = Condition.MergeIfNotContains(cnd, UserCondition("{0}"))
				.AddDocKindCondition("gd.DocKind");
			// Every alias must match a RcvPayProxy property, because AliasToBean maps result
			// columns by alias name. The item modes replace this value, so Comments then comes
			// from the item rather than the header.
			var xSelectClause = ", gd.Comments as Comments";
			string xFromClause = "";

			switch (xRcvPayListType)
			{
				case "RcvSbj":
				case "PaySbj":
					// For example "PaySbj" gives "join {0}.PaySbjItems rpsi". Because this is an
					// inner join, vouchers without such items drop out. The left joins keep items
					// that lack a sub-account, place, center or project.
					xFromClause = @"join {0}." + xRcvPayListType + @"Items rpsi 
                              join rpsi.Sbj sbj
                              left join rpsi.SubSb sbjSb
                              left join rpsi.Place sbjPlc
                              left join rpsi.Center sbjCenter
                              left join rpsi.Project sbjProject";
					xSelectClause = @", rpsi.Comments as Comments,
                            rpsi.ItemNo as ItemNo,
                            rpsi.Amount as Amount,
                            sbj.Name as SbjName,
                            sbjSb.Code as ISubSbCode, sbjSb.Name as ISubSbName,
                            sbjPlc.Code as PlaceCode, sbjPlc.Name as PlaceName,
                            sbjProject.Code as ProjectCode, sbjProject.Name as ProjectName,
                            sbjCenter.Code as CenterCode, sbjCenter.Name as CenterName";
					break;
				case "Method":
					// The inner joins to doc items and their Method keep only vouchers that have
					// method lines.
					xFromClause = @"join {0}.GenericDoc.DocItems rpd
                              join rpd.Method mMethod
                              left join rpd.Place mPlc
                              left join rpd.SubSb mSb";
					xSelectClause = @", rpd.Comments as Comments,
                            rpd.ItemNo as ItemNo,
                            mMethod.Dsc as MethodName,
                            rpd.Amount as Amount,
                            mPlc.Code as PlaceCode, mPlc.Name as PlaceName,
                            mSb.Code as ISubSbCode, mSb.Name as ISubSbName";
					break;
			}

			// SubSbCode and SubSbName prefer the voucher's own SubSb and fall back to GenericDoc's
			// SubSb. Rows are ordered newest date first, with ties broken by descending document
			// number.
			return await GetListAsync<RcvPayProxy, TRcvPay>(
				new QueryParam
				{
					Select =
						@"{0}.ID as ID, 
                            gd.DocNo as DocNo, 
                            gd.DocDate as DocDate, 
                            gd.DocStatus as DocStatus, 
                            gd.DocKind as DocKind, 
                            case when subsb is null then gsubsb.Code else subsb.Code end as SubSbCode, 
                            case when subsb is null then gsubsb.Name else subsb.Name end as SubSbName, 
                            gd.DocAmount as DocAmount, 
                            {0}.AttachmentCount as AttachmentCount,
                            creator.Name as CreatorName, 
                            editor.Name as EditorName, 
                            confirmer.Name as ConfirmerName
                            " + xSelectClause,
					Join =
						@"left join {0}.SubSb subsb 
                          left join {0}.GenericDoc gd 
                          left join gd.SubSb gsubsb 
                          left join gd.Creator creator 
                          left join gd.Editor editor 
                          left join gd.Confirmer confirmer
                          " + xFromClause,
					Condition = cnd + " order by gd.DocDate desc, gd.DocNo desc",
					ResultTransformer = NHibernate.Transform.Transformers.AliasToBean(
					typeof(RcvPayProxy))
				}, true);
		}

		/// <summary>
		/// BrfItems starts false, so GenerateGenLdItems skips BrfGenLdItems unless a caller turns
		/// it on.
		/// </summary>
		public CRcvPay()
		{
			BrfItems = false;
		}

		/// <summary>
		/// The label depends on the subclass. Validate uses it in the message shown when a non-day
		/// cheque lacks a header SubSb.
		/// </summary>
		public string SubSbTitle { get { return (this is CRcv) ? "پرداخت كننده".Translate() : "گيرنده".Translate(); } }

		/// <summary>
		/// Backing fields are created on first access by RcvSbjItems and PaySbjItems.
		/// </summary>
		private ISet<CPaySbjItem> paySbjItems;
		private ISet<CRcvSbjItem> rcvSbjItems;

		/// <summary>
		/// True when the base flag is set or when the kernel-wide setting for book and treasury
		/// documents is on.
		/// </summary>
		public override bool IgnoreDocKindForDocTypeCondition
		{
			get
			{
				return base.IgnoreDocKindForDocTypeCondition ||
				CKernelMgr.Instance().IgnoreDocKindForDocNoForBookAndTreasury;
			}
			set { base.IgnoreDocKindForDocTypeCondition = value; }
		}

		/// <summary>
		/// The getter reads only the kernel-wide multi-currency setting, so a value stored through
		/// the setter is not returned here.
		/// </summary>
		public override Boolean HasMultiCurrency
		{
			get
			{
				return CKernelMgr.Instance().UseMultiCurrency;
			}
			set
			{
				// This setter stores the value in the base property.
				base.HasMultiCurrency = value;
			}
		}

		/// <summary>
		/// A cached _canEdit value wins when present. Otherwise the user needs base.CanEdit plus
		/// either CREATE_ permission on a new voucher or EDIT_ permission (&amp;&amp; binds tighter
		/// than ||). An existing voucher also needs no DENY_NONTODAY_ denial, or a DocDate equal to
		/// today's Shamsi date. Example: an existing voucher dated yesterday, for a user with EDIT_
		/// who is denied DENY_NONTODAY_, gives false.
		/// </summary>
		public override bool CanEdit
		{
			get
			{
				return _canEdit ?? ((base.CanEdit && ((IsNew && AccessMgr.Instance().IsPermitted("CREATE_" + DocType)
					|| AccessMgr.Instance().IsPermitted("EDIT_" + DocType)) &&
					(IsNew || AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + DocType) == false || CalrenorDateTime.ShamsiToday().Equals(DocDate)))) == true);
			}
		}

		public override bool CanDelete
		{
			get
			{
				// Unlike CanEdit, the today-only rule applies even to new vouchers: DEL_
				// permission is required, and a DENY_NONTODAY_ denial restricts deletion to
				// today's vouchers.
				return _canDelete ?? (base.CanDelete && AccessMgr.Instance().IsPermitted("DEL_" + DocType) &&
					(AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + DocType) == false || CalrenorDateTime.ShamsiToday().Equals(DocDate)));
			}
		}

		/// <summary>
		/// Refuses, before it is saved, a voucher that this user may no longer change.
		/// </summary>
		public void CanSave()
		{
			// Throws straight away instead of collecting a validation message.
			if (!CanEdit)
				throw new CException("{0} قابل تغيير نيست".Translate(DocDescription));
		}

		/// <summary>
		/// The web screen's cheque received with the voucher (nChq) from the person typed on it (PersonInput); neither is
		/// stored with the voucher: the cheque is saved beside it in the complete financial model.
		/// </summary>
		public string PersonInput { get; set; }
		public CChq nChq { get; set; }

		/// <summary>
		/// Messages are collected with AddValidationException, not thrown here. Each doc item whose
		/// IsRcv flag disagrees with the voucher side is gathered by method name; names are made
		/// distinct and joined into one message. Example: a payment with two lines using the same
		/// receipt-only method names it once.
		/// </summary>
		public override void OnValidate(ISession s)
		{
			base.OnValidate(s);

			if (IsNew && AccessMgr.Instance().IsDenied("DENY_NONTODAY_" + DocType) == true && !CalrenorDateTime.ShamsiToday().Equals(DocDate))
				AddValidationException("ثبت {0} به علت اينكه به تاريخ روز نيست براي شما مجاز نمي باشد".Translate(DocDescriptionDate));

			var methods = string.Join("، ", DocItems.Where(x => (x.IsRcv == (this is CRcv)) == false)
			.Select(x => x.MethodName).Distinct());
			if (!methods.Empty())
				AddValidationException("استفاده از روشهای \"{0}\" مجاز نمي باشد".Translate(methods));
		}

		/// <summary>
		/// GetLockForSave serializes concurrent saves of this voucher. DocAmount is set before
		/// validation so the checks see the current total. ThrowValidatoinExceptionIfExists turns
		/// the collected messages into a failure before anything is written.
		/// </summary>
		public override void Save(ISession s)
		{
			lock (GetLockForSave(this))
			{
				try
				{

					DocAmount = SumSbjItems;

					Validate(s, true);

					ThrowValidatoinExceptionIfExists();

					// This runs only when no item of any kind uses the header currency. The header
					// then takes the first own-side subject item's currency. Because All is true
					// on empty sets, a voucher with no items gets the enum's default value.
					if (RcvSbjItems.All(i => i.CurrentCurrency != CurrentCurrency) &&
						PaySbjItems.All(i => i.CurrentCurrency != CurrentCurrency) && DocItems
							.All(i => i.CurrentCurrency != CurrentCurrency))
					{
						CurrentCurrency = (this is CRcv) ? (RcvSbjItems.Select(i => i.CurrentCurrency)
							.FirstOrDefault()) : (PaySbjItems.Select(i => i.CurrentCurrency).FirstOrDefault());
					}

					if (Balanced)
					{
						// GenericDoc is saved first, and new linked subject documents are saved
						// before ledger generation so those lines can refer to them.
						s.SaveOrUpdate(GenericDoc);

						//in rcvpay that use rcv or pay: 
						foreach (CRcvSbjItem item in this.RcvSbjItems)
						{
							var iSubjDoc = item.SubjDoc as CPersistable;
							if (iSubjDoc != null && iSubjDoc.IsNew)
								s.SaveOrUpdate(iSubjDoc);
						}
						foreach (CPaySbjItem item in this.PaySbjItems)
						{
							var iSubjDoc = item.SubjDoc as CPersistable;
							if (iSubjDoc != null && iSubjDoc.IsNew)
								s.SaveOrUpdate(iSubjDoc);
						}


						GenerateGenLdItems(s);
					}
					else
					{
						// An unbalanced voucher keeps no ledger lines.
						GenLdItems.Clear();
					}

					base.Save(s);
				}
				catch (Exception e)
				{
					// A new voucher's DocNoExistException is rethrown unchanged. Every other
					// failure is wrapped in a message built from DocDescription and the original
					// text, which loses the original exception type.
					if (this.IsNew && e is DocNoExistException)
						throw e;
					throw new Exception("خطا در ثبت {0} : {1} !".Translate(DocDescription, e.Message));
				}
			}
		}

		/// <summary>
		/// Existing ledger lines are kept once DocStatus is past Balanced. Otherwise they are
		/// cleared and rebuilt, and BrfGenLdItems on GenericDoc runs only when BrfItems is set. Any
		/// error is wrapped with the voucher's description.
		/// </summary>
		public override void GenerateGenLdItems(ISession s)
		{
			try
			{
				if (GenLdItems.Count > 0 && DocStatus > EDocStatus.Balanced)
					return;
				GenLdItems.Clear();
				GenerateGenLdItemsFor(s, this);

				if (BrfItems)
					this.GenericDoc.BrfGenLdItems(s);
			}
			catch (Exception e)
			{
				throw new Exception("خطا در توليد آرتيکهاي {0} : {1} !".Translate(DocDescription, e.Message));
			}
		}

		/// <summary>
		/// Pay-subject items add their lines first, then receive-subject items, then the base
		/// class. Lines go to doc, which may be a different financial document.
		/// </summary>
		public override void GenerateGenLdItemsFor(ISession s, CFinDoc doc)
		{
			foreach (var tl in PaySbjItems)
				tl.AddGenLdItems(s, doc);
			foreach (var tl in RcvSbjItems)
				tl.AddGenLdItems(s, doc);
			base.GenerateGenLdItemsFor(s, doc);
		}

		/// <summary>
		/// T chooses the side: types assignable to CPay copy a payment, others a receipt. The
		/// source is looked up by number within the fiscal year's date range plus extCnd. The copy
		/// takes the header, the subject items not linked to a SubjDoc, and only OriDoc method
		/// lines. It is then saved through Save with its validation, logged and committed. On any
		/// exception the commit is skipped, and the session is closed in finally.
		/// </summary>
		public static T MakeCopy<T>(CFYear xFYear, int xDocNo, string extCnd = "") where T : CRcvPay
		{
			var docTitle = (typeof(CPay).IsAssignableFrom(typeof(T)))
				? "رسيد پرداخت".Translate() : "رسيد دريافت".Translate();
			// A number of zero or less is rejected before any database work.
			if (xDocNo <= 0)
				throw new CException("شماره {0} نامعتبر است".Translate(docTitle));
			var condition = Condition.Merge(
					Condition.Make("{0}.GenericDoc.DocDate", xFYear.StartDate, xFYear.EndDate),
					Condition.MakeNumeric("{0}.GenericDoc.DocNo", xDocNo, true),
					extCnd);
			var dbs = new DBSession(false, true);
			try
			{
				var lRcvPay = GetX<T>(dbs, condition);
				if (lRcvPay == null)
					throw new CException("{0} با شماره داده شده يافت نشد".Translate(docTitle));

				var lNewRcvPay = (typeof(CPay).IsAssignableFrom(typeof(T)))
						? CTreasuryMgr.Instance().NewPay("", null, false) as CRcvPay
						: CTreasuryMgr.Instance().NewRcv("", false) as CRcvPay;

				lNewRcvPay.SubSb = lRcvPay.SubSb;
				lNewRcvPay.Comments = lRcvPay.Comments;
				lNewRcvPay.CurrentCurrency = lRcvPay.CurrentCurrency;
				lNewRcvPay.CurrencyAgreementRate = lRcvPay.CurrencyAgreementRate;

				// AddSbjItem renumbers the copied items from 1, so ItemNo values follow the copy's
				// order rather than the source's.
				foreach (CPaySbjItem pi in lRcvPay.PaySbjItems)
				{
					if (pi.SubjDoc == null)
						lNewRcvPay.AddSbjItem(
							new CPaySbjItem
							{
								RcvPay = lNewRcvPay,
								Amount = pi.Amount,
								Comments = pi.Comments,
								Sbj = pi.Sbj,
								SubSb = pi.SubSb,
								Place = pi.Place,
								Center = pi.Center,
								Project = pi.Project,
								CurrentCurrency = pi.CurrentCurrency
							});
				}
				foreach (CRcvSbjItem ri in lRcvPay.RcvSbjItems)
				{
					if (ri.SubjDoc == null)
						lNewRcvPay.AddSbjItem(
							new CRcvSbjItem
							{
								RcvPay = lNewRcvPay,
								Amount = ri.Amount,
								Comments = ri.Comments,
								Sbj = ri.Sbj,
								SubSb = ri.SubSb,
								Place = ri.Place,
								Center = ri.Center,
								Project = ri.Project,
								CurrentCurrency = ri.CurrentCurrency
							});
				}

				foreach (CRcvPayDoc di in lRcvPay.DocItems)
				{
					if (di.Method.MethodType == ERcvPayMethodType.OriDoc)
					{
						var xNewDocItem = CKernelMgr.Instance().RcvPayDocFactory(lNewRcvPay, di.Method);
						xNewDocItem.Amount = di.Amount;
						xNewDocItem.SubSb = di.SubSb;
						xNewDocItem.Place = di.Place;
						xNewDocItem.Comments = di.Comments;
						xNewDocItem.CurrentCurrency = di.CurrentCurrency;
						lNewRcvPay.AddDocItem(xNewDocItem);
					}
				}

				// Doc kind is set just before Save, so validation and ledger generation see the
				// source's kind.
				lNewRcvPay.SetDocKind(lRcvPay.DocKind);
				lNewRcvPay.Save(dbs);

				Log.AddLog("Treasury", docTitle, lNewRcvPay.DocDate, lNewRcvPay.DocNo, "کپي از".Translate() + " " + xDocNo.ToString(), "کپي".Translate(), lNewRcvPay.ID, dbs);

				dbs.Commit();
				return lNewRcvPay as T;
			}
			finally
			{
				if (dbs != null && dbs.Session.IsOpen)
					dbs.Close();
			}
		}

		/// <summary>
		/// Lazily created as an empty BindingSet; the setter replaces the whole set.
		/// </summary>
		public ISet<CRcvSbjItem> RcvSbjItems
		{
			get { return rcvSbjItems ?? (rcvSbjItems = new BindingSet<CRcvSbjItem>()); }
			set { rcvSbjItems = value; }
		}

		public ISet<CPaySbjItem> PaySbjItems
		{
			get { return paySbjItems ?? (paySbjItems = new BindingSet<CPaySbjItem>()); }
			set { paySbjItems = value; }
		}

		/// <summary>
		/// Reads through GenericDoc, so GenericDoc must exist before this is used.
		/// </summary>
		public ISet<CRcvPayDoc> DocItems
		{
			get { return GenericDoc.DocItems; }
		}

		/// <summary>
		/// These sums use AmountAsBaseCurrency. BalanceByCurrencyRate instead works on raw amounts
		/// and rates.
		/// </summary>
		public double SumRcvSbjItems
		{
			get { return RcvSbjItems.Sum(item => item.AmountAsBaseCurrency); }
		}

		public double SumPaySbjItems
		{
			get { return PaySbjItems.Sum(item => item.AmountAsBaseCurrency); }
		}

		public double SumDocs
		{
			get { return DocItems.Sum(item => item.AmountAsBaseCurrency); }
		}

		/// <summary>
		/// Builds a new list on each call, so changing the list does not change the underlying set.
		/// </summary>
		public IList<ISbjItem> SbjItems
		{
			get { return (this is CRcv) ? RcvSbjItems.Cast<ISbjItem>().ToList() : PaySbjItems.Cast<ISbjItem>().ToList(); }
		}

		public double SumSbjItems
		{
			get { return (this is CRcv) ? SumRcvSbjItems : SumPaySbjItems; }
		}

		//if all items use the same SubSb
		public CSubSb SbjSubSb
		{
			get
			{
				// Comparison is by ID. The result is null when there are no items, when the first
				// item has no SubSb, or when any item differs. Example: IDs 5,5 give the first
				// SubSb; IDs 5,7 give null.
				CSubSb lastSubSb = SbjItems.FirstOrDefault()?.SubSb;
				if (lastSubSb == null)
					return null;

				if (SbjItems.All(i => i.SubSb != null && i.SubSb.ID == lastSubSb.ID))
					return lastSubSb;
				return null;
			}
		}

		/// <summary>
		/// The opposite side to SbjItems.
		/// </summary>
		public IList<ISbjItem> TahatorItems
		{
			get { return (this is CRcv) ? PaySbjItems.Cast<ISbjItem>().ToList() : RcvSbjItems.Cast<ISbjItem>().ToList(); }
		}

		public double SumTahatorItems
		{
			get { return (this is CRcv) ? SumPaySbjItems : SumRcvSbjItems; }
		}

		/// <summary>
		/// Debit pairs pay-subject items with received doc amounts, and credit pairs
		/// receive-subject items with paid doc amounts. Example: a receipt with a 100 receive item
		/// and a 100 received doc gives debit 100 and credit 100.
		/// </summary>
		public override double DebitAmount
		{
			get { return SumPaySbjItems + SumRcvDocAmount; }
		}

		public override double CreditAmount
		{
			get { return SumRcvSbjItems + SumPayDocAmount; }
		}

		public virtual string SbjName
		{
			get { return null; }
		}
		public bool BrfItems { get; set; }
		/// <summary>
		/// Doc items may number at most one, or up to four under UseAsan. A receipt may hold at
		/// most one receive item and no pay items; a payment may hold no receive items and at most
		/// one pay item. Example: a receipt with two doc lines and UseAsan off is not simple.
		/// </summary>
		public bool IsSimple
		{
			get
			{
				return ((AppConfig.Instance().UseAsan && (DocItems.Count <= 4)) || DocItems.Count <= 1)//in asan half simple mode possible
					&& ((this is CRcv && ((RcvSbjItems.Count <= 1) && PaySbjItems.Count == 0)) ||
					(this is CPay && ((RcvSbjItems.Count == 0) && PaySbjItems.Count <= 1)));
			}
		}

		/// <summary>
		/// The source amount is DocAmount by default. With bySbjAmount it is the first receive
		/// item's amount, or the first pay item's when there are no receive items. Otherwise it is
		/// the first doc item's amount. A missing source counts as 0, and a value of 0 or less
		/// changes nothing. The amount is then copied to DocAmount and to the first doc item and
		/// first subject items, except onto the side named as the source.
		/// </summary>
		public void SyncAmountInSimpleMode(bool bySaveAmount = true, bool bySbjAmount = false, bool byDocAmount = false)
		{
			if (!IsSimple) return;

			double amount = ((bySaveAmount) ? DocAmount :
				(bySbjAmount) ? (RcvSbjItems.Any() ? RcvSbjItems.FirstOrDefault()?.Amount : PaySbjItems.FirstOrDefault()?.Amount) :
				DocItems.FirstOrDefault()?.Amount) ?? 0;

			if (amount <= 0) return;

			DocAmount = amount;

			if (!byDocAmount)
			{
				if (DocItems.Any())
					DocItems.First().Amount = amount;
			}
			if (!bySbjAmount)
			{
				if (RcvSbjItems.Any())
					RcvSbjItems.First().Amount = amount;
				if (PaySbjItems.Any())
					PaySbjItems.First().Amount = amount;
			}
		}

		/// <summary>
		/// Single-currency setups pass at once. The base check's exception is caught, so its text
		/// can be merged with the item checks. Each item with a zero rate adds one line per
		/// currency, deduplicated with Contains. Everything is thrown together as one
		/// DocCurrencyException.
		/// </summary>
		public override bool ValidateCurrency()
		{
			if (!HasMultiCurrency) return true;

			var msg = "";

			try
			{
				base.ValidateCurrency();
			}
			catch (Exception ex)
			{
				msg = ex.Message;
			}

			foreach (var item in SbjItems.Union(TahatorItems))
			{
				if (item.CurrentCurrencyRate == 0)
				{
					var curMsg = "نرخ ارز {0} را مشخص كنيد".Translate(CurrencyUtility.CurrencyTitle(item.CurrentCurrency));
					if (!msg.Contains(curMsg))
						msg += Environment.NewLine + curMsg;
				}
			}

			if (!msg.Empty())
			{
				throw new DocCurrencyException(msg);
			}

			return true;
		}

		/// <summary>
		/// Skipped when at most one doc kind is in use. Each item is checked against the voucher's
		/// DocKind in several ways: its SubSb, a linked financial document, and a linked pay
		/// permit's permit. A Dorm voucher may not link a CTTMSBase. One row can add several lines,
		/// and they are thrown together as a DocKindException.
		/// </summary>
		public override bool ValidateDocKind(DBSession dbs)
		{
			if (AccessMgr.Instance().UsedDocKind <= 1)
				return true;

			var msg = "";

			try
			{
				base.ValidateDocKind(dbs);
			}
			catch (Exception ex)
			{
				msg = ex.Message;
			}

			foreach (var item in SbjItems.Union(TahatorItems))
			{
				if (item.SubSb != null && !CKernelMgr.IsMatchDocKind(DocKind, item.SubSb.DocKind))
				{
					msg += Environment.NewLine + "شعبه تفصيلي {0} در سطر {1} مطابقت ندارد".Translate(item.SubSb.CodeName, item.ItemNo);
				}

				if (item.SubjDoc is IFinDoc doc && !CKernelMgr.IsMatchDocKind(DocKind, doc.DocKind))
					msg += Environment.NewLine + "شعبه {0} در سطر {1} مطابقت ندارد".Translate(doc.DocDescription, item.ItemNo);

				if (item.SubjDoc is CPayPermitItem pprmItem && CKernelMgr.IsMatchDocKind(DocKind, pprmItem.PayPermit.DocKind) == false)
					msg += Environment.NewLine + "شعبه {0} در سطر {1} مطابقت ندارد".Translate(pprmItem.PayPermit.DocDescription, item.ItemNo);

				if (DocKind == EDocKind.Dorm && item.SubjDoc is CTTMSBase)
					msg += Environment.NewLine + "در سطر {0} نميتواند {1} باشد".Translate(item.ItemNo, "TTMS");
			}

			if (!msg.Empty())
			{
				throw new DocKindException(msg);
			}
			return true;
		}

		/// <summary>
		/// Messages are collected, not thrown, and the result is always null. The method also edits
		/// items: a missing SubSb is taken from the header, and the default project and place are
		/// filled in when allowed. Save relies on these fills being in place before the ledger
		/// lines are built.
		/// </summary>
		public override string Validate(ISession s, bool asException = true)
		{

			base.Validate(s);

			if (SubSb == null)
			{
				// For a dueable line that is not a CChq, the `?.IsDayChq == false` test gives
				// false. So only cheques that are not day cheques require a header SubSb.
				CRcvPayDoc first = DocItems
						.FirstOrDefault(x => { return (x is CRcvPayDocDueable == true && (x as CChq)?.IsDayChq == false); });
				if (first != null)
				{
					AddValidationException("تعيين {0} براي {1} سطر {2} الزامي است".Translate(SubSbTitle, first.MethodName, first.ItemNo));
				}
			}

			foreach (CPaySbjItem item in PaySbjItems)
			{
				if (item.Sbj == null)
					AddValidationException("موضوع پرداخت سطر {0} تعيين نشده است!".Translate(item.ItemNo));

				// The header's SubSb is tried first; the message is added only when the header has
				// none either.
				if (item.SubSb == null && item?.Account?.HasSubSb == true)
				{
					item.SubSb = this.SubSb;

					if (item.SubSb == null)
						AddValidationException("تفصيلي موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));
				}

				if (item.Center == null && CKernelMgr.Instance().UseCenter && item?.Account?.HasCenter == true)
					AddValidationException("مركز هزينه موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));

				if (item.Project == null && CKernelMgr.Instance().UseProject && item?.Account?.HasProject == true)
				{
					// The default project is applied only when projects are required; otherwise a
					// missing project is reported.
					if (CKernelMgr.Instance().ProjectIsRequired)
						item.Project = CKernelMgr.Instance().DefaultProject;
					if (item.Project == null)
						AddValidationException("پروژه موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));
				}


				if (CKernelMgr.Instance().UsePlace)
				{
					if (item.Place == null)
						item.Place = CKernelMgr.Instance().DefaultPlace;

					if (item.Place == null)
						AddValidationException("محل موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));

					if (item?.Account?.HasSubSb == true)
					{
						// A null SubSb makes the check pass through `?? true`.
						if (((item.SubSb?.CheckPlace(item.PlaceID)) ?? true) == false)
						{
							AddValidationException("محل {0} جزو محلهاي تفصيلي {1} نمي باشد".Translate(item.Place.CodeName, item.SubSb.CodeName));
						}
					}
				}


				// An idle sub-account blocks only new rows, so existing rows keep loading and
				// saving.
				if (item.IsNew)
				{
					if (item.SubSb?.IsIdle == true)
					{
						AddValidationException("تفصيلي {0} در سطر {1} {2} غيرفعال است !".Translate(item.SubSb.CodeName, item.ItemNo,
							(this is CPay ? "موضوعات پرداخت" : "تهاتر").Translate()));
					}
				}

				ISubjectDoc xSbjDoc = item.SubjDoc;
				var pprmItem = xSbjDoc as CPayPermitItem;
				// A row linked to a pay-permit item must match it on subject, sub-account, place,
				// project and center.
				if (pprmItem != null)
				{
					if (pprmItem.SbjID != item.SbjID)
						AddValidationException("موضوع مجوز {0} مطابق موضوع رديف {1}  نمي باشد!".Translate(pprmItem.PayPermit.DocNo, item.ItemNo));
					if (pprmItem.SubSbID != item.SubSbID)
						AddValidationException("تفصيلي مجوز {0} مطابق تفصيلي رديف {1}  نمي باشد!".Translate(pprmItem.PayPermit.DocNo, item.ItemNo));
					if (pprmItem.PlaceID != item.PlaceID)
						AddValidationException("محل مجوز {0} مطابق محل رديف {1}  نمي باشد!".Translate(pprmItem.PayPermit.DocNo, item.ItemNo));
					if (pprmItem.ProjectID != item.ProjectID)
						AddValidationException("پروژه مجوز {0} مطابق پروژه رديف {1}  نمي باشد!".Translate(pprmItem.PayPermit.DocNo, item.ItemNo));
					if (pprmItem.CenterID != item.CenterID)
						AddValidationException("مركز هزينه مجوز {0} مطابق مركز هزينه رديف {1}  نمي باشد".Translate(pprmItem.PayPermit.DocNo, item.ItemNo));

					//check pprmItem.DocAmount : compare with the sum of other paySbj with the same subjDoc:
					double exitItemSumAmount
						= s.CreateQuery("select sum(pi.Amount) from CPaySbjItem pi where pi.SubjDocID=:xPayPermitItem and pi.RcvPay.ID <> :xRcvPay")
						.SetInt32("xPayPermitItem", pprmItem.ID).SetInt32("xRcvPay", item.RcvPayID).SetMaxResults(1).UniqueResult<double>()
						+ PaySbjItems.Where(x => x.SubjDocID == pprmItem.ID).Sum(x => x.Amount);

					if (pprmItem.Amount < exitItemSumAmount)
						AddValidationException("مانده {0} بابت موضوع رديف {1} كافي نمي باشد!".Translate(pprmItem.PayPermit.DocDescription, item.ItemNo));
				}

				if (item.SubjDoc == null &&
					item.Sbj?.HasSubject == true && item?.Sbj?.IsForceDetail == true)
				{
					AddValidationException("جزئيات موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));
				}

				// Only rows without a linked document are checked against the account's
				// sub-account rule.
				if (item.SubjDoc == null && !item.Account.ValidateSubSb(item.SubSb))
				{
					AddValidationException("تفصيلي {0} براي معين {1} در سطر {2} غير قابل قبول است !".Translate(item.SubSbCodeName, item.Account.CodeName, item.ItemNo));

				}
			}

			// Mirrors the pay loop without the pay-permit checks. The idle-row wording swaps by
			// side.
			foreach (CRcvSbjItem item in RcvSbjItems)
			{
				if (item.Sbj == null)
					AddValidationException("موضوع دريافت سطر {0} داراي موضوع مشخصي نيست".Translate(item.ItemNo));

				if (item.SubSb == null && item?.Account?.HasSubSb == true)
				{
					item.SubSb = this.SubSb;

					if (item.SubSb == null)
						AddValidationException("تفصيلي موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));
				}

				if (item.Center == null && CKernelMgr.Instance().UseCenter && item?.Account?.HasCenter == true)
					AddValidationException("مركز هزينه موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));

				if (item.Project == null && CKernelMgr.Instance().UseProject && item?.Account?.HasProject == true)
				{
					if (CKernelMgr.Instance().ProjectIsRequired)
						item.Project = CKernelMgr.Instance().DefaultProject;
					if (item.Project == null)
						AddValidationException("پروژه موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));
				}

				if (CKernelMgr.Instance().UsePlace)
				{
					if (item.Place == null)
						item.Place = CKernelMgr.Instance().DefaultPlace;

					if (item.Place == null)
						AddValidationException("محل موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));

					if (item?.Account?.HasSubSb == true)
					{
						if (((item.SubSb?.CheckPlace(item.PlaceID)) ?? true) == false)
						{
							AddValidationException("محل {0} جزو محلهاي تفصيلي {1} نمي باشد".Translate(item.Place.CodeName, item.SubSb.CodeName));
						}
					}
				}

				if (item.IsNew)
				{
					if (item.SubSb?.IsIdle == true)
					{
						AddValidationException("تفصيلي {0} در سطر {1} {2} غيرفعال است !".Translate(item.SubSb.CodeName, item.ItemNo,
							(this is CPay ? "تهاتر" : "موضوعات دريافت").Translate()));
					}
				}

				if (item.SubjDoc == null &&
					item.Sbj?.HasSubject == true && item?.Sbj?.IsForceDetail == true)
				{
					AddValidationException("جزئيات موضوع {0} در سطر {1} مشخص نشده است !".Translate(item.SbjName, item.ItemNo));
				}

				if (item.SubjDoc == null && !item.Account.ValidateSubSb(item.SubSb))
				{
					AddValidationException("تفصيلي {0} براي معين {1} در سطر {2} غير قابل قبول است !".Translate(item.SubSbCodeName, item.Account.CodeName, item.ItemNo));

				}
			}
			return null;
		}

		/// <summary>
		/// Each loaded doc item runs its own OnGetX. Linked subject items are then grouped by
		/// subject class name, and one IN query per class loads their documents. Each loaded
		/// document is attached to every item holding its ID, and OnGetX runs on it when
		/// GetXOnLoadAsSubject is set. Example: two pay items pointing at ID 12 of one class share
		/// one query and one object.
		/// </summary>
		public override void OnGetX(ISession s)
		{
			base.OnGetX(s);
			foreach (var di in DocItems)
			{
				di.OnGetX(s);
			}
			//ISbjItem with Related:
			var allSbjItems = RcvSbjItems.Cast<ISbjItem>().Union(PaySbjItems).Where(x => x.SbjHasSubject && x.SubjDocID > 0);
			foreach (var allSbjItemsGroup in allSbjItems.GroupBy(x => x.SbjSubjectClassName))
			{
				var list = GetList(s, null, null,
					new QueryParam
					{
						Select = "r",
						From = allSbjItemsGroup.Key + " r",
						Condition = Condition.MakeInNumeric("r", allSbjItemsGroup.Select(x => x.SubjDocID))
					}, false);
				foreach (ISubjectDoc item in list.OfType<ISubjectDoc>())
				{
					if (item?.GetXOnLoadAsSubject == true)
						(item as CPersistable)?.OnGetX(s);
					if (item != null)
						foreach (var sbji in allSbjItemsGroup)
							if (sbji.SubjDocID == item.ID)
								sbji.SubjDoc = item;
				}
			}
			// allSbjItems is a deferred query, so here it reflects the attachments above. Links
			// whose document was not found are cleared by setting SubjDocID to 0.
			foreach (var noSubjDocIdItem in allSbjItems.Where(x => x.SubjDoc == null))
			{
				noSubjDocIdItem.SubjDocID = 0;
			}
		}

		/// <summary>
		/// The new item points back at this voucher but is not added to RcvSbjItems; callers add it
		/// with AddSbjItem.
		/// </summary>
		public CRcvSbjItem NewRcvSbjItem(bool setUserDefaults)
		{
			if (setUserDefaults)
				return NewRcvSbjItem(CTreasuryMgr.Instance().DefaultRcvSbj,
					CKernelMgr.Instance().DefaultSubSb,
					CKernelMgr.Instance().DefaultPlace,
					CKernelMgr.Instance().DefaultCenter,
					CKernelMgr.Instance().DefaultProject,
					CKernelMgr.Instance().PreferCurrency(this));
			return NewRcvSbjItem(null, null, null, null, null);
		}
		public CRcvSbjItem NewRcvSbjItem(CRcvSbj Sbj = null, CSubSb subsb = null, CPlace place = null,
			CCenter center = null, CProject project = null, ECurrency currency = 0)
		{
			return new CRcvSbjItem { RcvPay = this, Sbj = Sbj, SubSb = subsb, Place = place, Center = center, Project = project, CurrentCurrency = currency };
		}
		/// <summary>
		/// Links the item and the document both ways and takes the subject from GetStaredRcvSbj.
		/// The amount is the absolute value, so -250 becomes 250. Under multi-currency the header
		/// currency also switches to the document's currency.
		/// </summary>
		public CRcvSbjItem NewRcvSbjItem(ISubjectDoc doc)
		{
			CRcvSbjItem lRcvSbjItem = NewRcvSbjItem(CTreasuryMgr.GetStaredRcvSbj(doc),
				doc.SubSb, doc.Place, null, null);

			lRcvSbjItem.SubjDoc = doc;
			lRcvSbjItem.Comments = doc.SbjComments;
			doc.SbjItem = lRcvSbjItem;

			if (CKernelMgr.Instance().UseMultiCurrency)
			{
				ICurrencyable currencyDoc = doc as ICurrencyable;
				if (currencyDoc != null)
				{
					lRcvSbjItem.CurrentCurrency = currencyDoc.CurrentCurrency;
					this.CurrentCurrency = currencyDoc.CurrentCurrency;
				}
			}

			lRcvSbjItem.Amount = Math.Abs(doc.SbjAmount);

			return lRcvSbjItem;
		}

		/// <summary>
		/// Pay-side twin of NewRcvSbjItem: the item is built but not added to PaySbjItems.
		/// </summary>
		public CPaySbjItem NewPaySbjItem(bool setUserDefaults)
		{
			if (setUserDefaults)
				return NewPaySbjItem(CTreasuryMgr.Instance().DefaultPaySbj,
					CKernelMgr.Instance().DefaultSubSb,
					CKernelMgr.Instance().DefaultPlace,
					CKernelMgr.Instance().DefaultCenter,
					CKernelMgr.Instance().DefaultProject,
					CKernelMgr.Instance().PreferCurrency(this));
			return NewPaySbjItem(null, null, null, null, null);
		}
		public CPaySbjItem NewPaySbjItem(CPaySbj Sbj = null, CSubSb subsb = null, CPlace place = null, CCenter center = null,
			CProject project = null, ECurrency currency = 0)
		{
			return new CPaySbjItem { RcvPay = this, Sbj = Sbj, SubSb = subsb, Place = place, Center = center, Project = project, CurrentCurrency = currency };
		}
		/// <summary>
		/// Same linking, currency and absolute-amount rules as the receive version, with the
		/// subject taken from GetStaredPaySbj.
		/// </summary>
		public CPaySbjItem NewPaySbjItem(ISubjectDoc doc)
		{
			var lPaySbjItem = NewPaySbjItem(CTreasuryMgr.GetStaredPaySbj(doc),
						doc.SubSb,
						doc.Place, null, null);

			lPaySbjItem.SubjDoc = doc;
			lPaySbjItem.Comments = doc.SbjComments;
			doc.SbjItem = lPaySbjItem;

			if (CKernelMgr.Instance().UseMultiCurrency)
			{
				ICurrencyable currencyDoc = doc as ICurrencyable;
				if (currencyDoc != null)
				{
					lPaySbjItem.CurrentCurrency = currencyDoc.CurrentCurrency;
					this.CurrentCurrency = currencyDoc.CurrentCurrency;
				}
			}
			lPaySbjItem.Amount = Math.Abs(doc.SbjAmount);

			return lPaySbjItem;
		}

		public override string GetUserCondition(string alias = "{0}", IUser usr = null)
		{
			return UserCondition(alias, usr);
		}

		/// <summary>
		/// Restricts the voucher's own SubSb to the user's allowed sub-accounts. It adds NotExists
		/// tests over receive items, pay items (linked through RcvPay) and doc items (linked
		/// through GenericDoc), each built from a factory's user condition on that item field.
		/// Place, project and center clauses are included only when those dimensions are enabled.
		/// </summary>
		public static string UserCondition(string alias = "{0}", IUser usr = null)
		{
			return Condition.Merge(

				CKernelMgr.SubSbFactory.GetUserCondition(alias + ".SubSb", usr),
				CKernelMgr.Instance().UsePlace ?
				Condition.NotExists<CRcvSbjItem>("{0}.RcvPay", CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place", usr, false, true), alias) : "",
				CKernelMgr.Instance().UseProject ?
				Condition.NotExists<CRcvSbjItem>("{0}.RcvPay", CKernelMgr.ProjectFactory.GetUserCondition("{0}.Project", usr, false, true), alias) : "",
				CKernelMgr.Instance().UseCenter ?
				Condition.NotExists<CRcvSbjItem>("{0}.RcvPay", CKernelMgr.CenterFactory.GetUserCondition("{0}.Center", usr, false, true), alias) : "",
				Condition.NotExists<CRcvSbjItem>("{0}.RcvPay", CTreasuryMgr.RcvSbjFactory.GetUserCondition("{0}.Sbj", usr, false, true), alias),
				Condition.NotExists<CRcvSbjItem>("{0}.RcvPay", CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, false, true), alias),
				CKernelMgr.Instance().UsePlace ?
				Condition.NotExists<CPaySbjItem>("{0}.RcvPay", CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place", usr, false, true), alias) : "",
				CKernelMgr.Instance().UseProject ?
				Condition.NotExists<CPaySbjItem>("{0}.RcvPay", CKernelMgr.ProjectFactory.GetUserCondition("{0}.Project", usr, false, true), alias) : "",
				CKernelMgr.Instance().UseCenter ?
				Condition.NotExists<CPaySbjItem>("{0}.RcvPay", CKernelMgr.CenterFactory.GetUserCondition("{0}.Center", usr, false, true), alias) : "",
				Condition.NotExists<CPaySbjItem>("{0}.RcvPay", CTreasuryMgr.PaySbjFactory.GetUserCondition("{0}.Sbj", usr, false, true), alias),
				Condition.NotExists<CPaySbjItem>("{0}.RcvPay", CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, false, true), alias),
				CKernelMgr.Instance().UsePlace ?
				Condition.NotExists<CRcvPayDoc>("{0}.GenericDoc", CKernelMgr.PlaceFactory.GetUserCondition("{0}.Place", usr, false, true), alias) : "",
				Condition.NotExists<CRcvPayDoc>("{0}.GenericDoc", CKernelMgr.SubSbFactory.GetUserCondition("{0}.SubSb", usr, false, true), alias)
			);
		}

		/// <summary>
		/// Null and other ISbjItem types are ignored. ItemNo becomes the set's count after Add, so
		/// appending to three items gives 4.
		/// </summary>
		public void AddSbjItem(ISbjItem sbj)
		{
			if (sbj == null)
				return;
			if (sbj is CRcvSbjItem rcvsbj)
			{
				RcvSbjItems.Add(rcvsbj);
				rcvsbj.ItemNo = RcvSbjItems.Count;
				return;
			}
			if (sbj is CPaySbjItem paysbj)
			{
				PaySbjItems.Add(paysbj);
				paysbj.ItemNo = PaySbjItems.Count;
			}
		}
		/// <summary>
		/// Numbering follows the same count-after-add rule as AddSbjItem.
		/// </summary>
		public void AddDocItem(CRcvPayDoc xDocItem)
		{
			if (DocItems == null) return;
			DocItems.Add(xDocItem);
			xDocItem.ItemNo = DocItems.Count;
		}

		/// <summary>
		/// Sets a rate for a foreign currency so the other lines' converted total matches it, then
		/// adds a balancing subject item for any remainder. It returns false for None or the base
		/// currency, or when the balance, the currency's net amount or the others' converted net is
		/// zero.
		/// </summary>
		public bool BalanceByCurrencyRate(ECurrency currency)
		{
			if (currency == ECurrency.None || currency == CKernelMgr.Instance().BaseCurrencyType)
				return false;

			var ba = BalanceAmount;
			if (CKernelMgr.IsEqual(ba, 0))
				return false;

			// Net in the chosen currency: doc PayAmount plus receive amounts minus pay amounts.
			var cr = DocItems.Where(x => x.CurrentCurrency == currency).Sum(x => x.PayAmount) +
				RcvSbjItems.Where(x => x.CurrentCurrency == currency).Sum(x => x.Amount) -
				PaySbjItems.Where(x => x.CurrentCurrency == currency).Sum(x => x.Amount);

			if (CKernelMgr.IsEqual(cr, 0))
				return false;

			var ca = DocItems.Where(x => x.CurrentCurrency != currency).Sum(x => x.PayAmount * x.CurrentCurrencyRate) +
				RcvSbjItems.Where(x => x.CurrentCurrency != currency).Sum(x => x.Amount * x.CurrentCurrencyRate) -
				PaySbjItems.Where(x => x.CurrentCurrency != currency).Sum(x => x.Amount * x.CurrentCurrencyRate);

			if (CKernelMgr.IsEqual(ca, 0))
				return false;

			// Example: a 1000 receive item at rate 1 and a doc line of 10 in the chosen currency
			// give cr = 10 and ca = 1000, so the rate is 100 before normalizing.
			double newCurrencyRate = CurrencyUtility.NormalizeRate(ca / cr);

			this.SetCurrencyRate(currency, newCurrencyRate);

			ba = BalanceAmount;
			// A positive remaining balance adds a pay item and a negative one a receive item. A
			// zero balance returns false even though the new rate was already applied.
			var balanceItem = (CKernelMgr.IsPosetive(ba)) ? NewPaySbjItem() :
				((CKernelMgr.IsNegetive(ba)) ? NewRcvSbjItem() : null as ISbjItem);
			if (balanceItem == null)
				return false;

			balanceItem.Comments = "بابت موازنه ارزي";
			balanceItem.Amount = Math.Abs(ba);
			AddSbjItem(balanceItem);

			return true;
		}
	}
}
