/*
 * Models treasury records: pay-permit line items that track paid totals and currency, guarantee
 * document types, bank-statement reconciliation, account/sub-ledger balance rows and credit
 * documents. A pay-permit item takes its date, document number and agreed currency rate from its
 * parent permit. When a payment against the item is saved or deleted, it queues a recomputation of
 * the permit's paid total and last payment date. Reconciliation loads a bank account's receipts
 * and payments for a date range, starts with all of them open, and moves balanced selections out
 * of the open list. Credit documents are checked before saving and again when confirmed.
 */
using Solvorio.AccessControl;
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Solvorio.Treasury
{
    /// <summary>
    /// Line of a pay permit. Currency is chosen through CurrentCurrency, which the Sbj, SubSb and
    /// CurrentCurrencySymbol setters may overwrite. Whichever of those is set last decides the
    /// currency.
    /// </summary>
    public class CPayPermitItem : CPersistable, ISbjItemBase, IBankTransaction, ICurrencyable, ISubjectDoc, ILoggable
    {
        public CPayPermit PayPermit { get; set; }
        public int ItemNo { get; set; }
        public string Comments { get; set; }

        /// <summary>
        /// Backing field shared by the interface property and the typed Sbj property. Assigning a
        /// non-CPaySbj through ISbjItemBase stores null.
        /// </summary>
        private CPaySbj sbj;
        ISbj ISbjItemBase.Sbj
        {
            get
            {
                return sbj;
            }
            set
            {
                sbj = value as CPaySbj;
            }
        }
        public CPaySbj Sbj
        {
            get
            {
                return sbj;
            }
            set
            {
                sbj = value;
                // With multi-currency on, the currency falls back to base whenever the subject's
                // account does not allow several currencies. A null subject, a null account or a
                // multi-currency account keeps the current currency.
                if (CKernelMgr.Instance().UseMultiCurrency)
                    CurrentCurrency = sbj == null || sbj.Account == null || sbj.Account.HasMultiCurrency ? CurrentCurrency : CKernelMgr.Instance().BaseCurrencyType;
            }
        }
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
                // Each SubSb assignment lets CurrencyUtility pick the currency from the new
                // sub-ledger, starting from the current one.
                CurrentCurrency = CurrencyUtility.GetCurrencyBySubSb(CurrentCurrency, subSb, true);
            }
        }
        public virtual int SubSbID { get { return SubSb?.ID ?? 0; } }

        public CCenter Center { get; set; }
        [DoesNotCallSetter, DoesNotCallFactory]
        public virtual int CenterID { get { return Center?.ID ?? 0; } }
        public CPlace Place { get; set; }
        [DoesNotCallSetter, DoesNotCallFactory]
        public virtual int PlaceID { get { return Place?.ID ?? 0; } }
        public CProject Project { get; set; }
        [DoesNotCallSetter, DoesNotCallFactory]
        public virtual int ProjectID { get { return Project?.ID ?? 0; } }
        public double Amount { get; set; }
        public double ForPayAmount { get; set; }
        [DoesNotCallSetter]
        public double AmountAsBaseCurrency { get { return Amount * CurrentCurrencyRate; } }
        public double PaidAmount { get; set; }
        public string LastPayDocDate { get; set;}
        [DoesNotCallSetter]
        public double PaidAmountAsBaseCurrency { get { return PaidAmount * CurrentCurrencyRate; } }
        /// <summary>
        /// In the item's own currency; for example, Amount 500 with PaidAmount 200 leaves 300.
        /// </summary>
        public double RemainedAmount { get { return Amount - PaidAmount; } }


        [DoesNotCallSetter, DoesNotCallFactory]
        public string SubSbCodeText
        {
            get { return SubSb?.Code.ToString() ?? ""; }
            // Parses the text as a number and looks up the sub-ledger by that code in the tree;
            // the Center, Project and Place setters below work the same way.
            set { SubSb = CTree<CSubSb>.GetByCode(value.Val64(false), false); }
        }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string SubSbName { get { return SubSb?.Name ?? "-"; } }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string SubSbCodeName { get { return SubSb?.CodeName ?? "-"; } }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string SubSbPayInfo { get { return SubSb?.PayInfo ?? "-"; } }

        [DoesNotCallSetter, DoesNotCallFactory]
        public string CenterCodeText
        {
            get { return Center?.Code.ToString() ?? ""; }
            set { Center = CTree<CCenter>.GetByCode(value.Val64(false), false); }
        }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string CenterName { get { return Center?.Name ?? "-"; } }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string ProjectCodeText
        {
            get { return Project?.Code.ToString() ?? ""; }
            set { Project = CTree<CProject>.GetByCode(value.Val64(false), false); }
        }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string ProjectName { get { return Project?.Name ?? "-"; } }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string PlaceCodeText
        {
            get { return Place?.Code.ToString() ?? ""; }
            set { Place = CTree<CPlace>.GetByCode(value.Val64(false), false); }
        }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string PlaceName { get { return Place?.Name ?? "-"; } }

        /// <summary>
        /// The setter loads the subject by ID and keeps it only when it is active; a missing or
        /// inactive subject clears Sbj.
        /// </summary>
        public int SbjID { get => Sbj?.ID ?? 0; set
            {
                var o = Get<CPaySbj>(value);
                Sbj = o?.IsActive == true ? o : null;
            }
        }
        [DoesNotCallSetter]
        public bool SbjHasSubject { get { return Sbj?.HasSubject ?? false; } }
        [DoesNotCallSetter]
        public string SbjName { get => Sbj?.Name.Trim() ?? ""; }
        [DoesNotCallSetter]
        public CAccount Account { get { return Sbj?.Account; } }

        [DoesNotCallSetter]
        public int DocNo { get { return PayPermit.DocNo; } }
        [DoesNotCallSetter]
        public string LogDocDate { get { return PayPermit.DocDate; } }
        [DoesNotCallSetter]
        public long LogDocNo { get { return PayPermit.DocNo; } }
        [DoesNotCallSetter]
        public string LogSystem { get { return "TREASURY"; } }
        [DoesNotCallSetter]
        public string DocType { get { return "PayPermitItem"; } }
        [DoesNotCallSetter]
        public string LogDocTitle { get { return "ايتم مجوز پرداخت".Translate(); } }
        /// <summary>
        /// Sums BaseCurrencyAmount over all payment subject items whose SubjDocID belongs to any
        /// item of this permit, and takes their latest payment document date. It writes both values
        /// onto the permit row. The "0.0 +" and "''+" prefixes with isnull make the results 0.0 and
        /// an empty string when no payment exists yet.
        /// </summary>
        public void UpdatePayPermitAmounts()
        {
            var o = Get<object[], CPaySbjItem>(new QueryParam
            {
                Select = "0.0 + isnull(sum({0}.BaseCurrencyAmount), 0.0), ''+isnull(max({0}.RcvPay.GenericDoc.DocDate),'')",
                Condition = string.Format("{{0}}.SubjDocID in (select ppi.ID from CPayPermitItem ppi where ppi.PayPermit = {0})", PayPermit.ID),
            });
            UpdateFields<CPayPermit>(PayPermit.ID, "SavePaidAmount=" + Convert.ToDouble(o[0]) + string.Format(", LastPayDocDate='{0}'", o[1]), true);
        }
        /// <summary>
        /// Defers the recomputation until the payment subject item has been saved, so the totals
        /// query sees the stored row. The action key carries the permit ID.
        /// </summary>
        public void Payed(ISession s)
        {
            (SbjItem as CPersistable).AddPersisableAcions("AfterSaved.CPayPermit#" + PayPermit.ID, (ss) =>
            {
                UpdatePayPermitAmounts();
            });
        }
        /// <summary>
        /// Same as Payed, but runs after the payment item is deleted. It always returns 0.
        /// </summary>
        public int UnPayed(ISession s)
        {
            (SbjItem as CPersistable).AddPersisableAcions("AfterDeleted.CPayPermit#" + PayPermit.ID, (ss) =>
            {
                UpdatePayPermitAmounts();
            });
            return 0;
        }
        public List<CGenLdItem> GenerateSubjectGenLds(ISession s)
        {
            return null;
        }

        public ISbjItem SbjItem { get; set; }
        public string Date { get { return PayPermit.DocDate; } set { PayPermit.DocDate = value; } }
        public double SbjAmount { get { return Amount; } set { Amount = value; } }
        /// <summary>
        /// Builds the permit number, then a reference part only when DocRefNo is non-empty, then
        /// the item's comments, or the permit's comments when the item has none.
        /// </summary>
        public string SbjComments { get { return "مجوز {0}".Translate(PayPermit.DocNo) + (PayPermit.DocRefNo.Empty() ? "" : "، عطف {0}".Translate(PayPermit.DocRefNo)) + " : " + (Comments.Empty() ? PayPermit.Comments : Comments); } }
        public bool GetXOnLoadAsSubject => false;
        /// <summary>
        /// True whenever the effective currency is not the base one; assignments are ignored.
        /// </summary>
        public bool HasMultiCurrency { get { return !CurrencyUtility.IsBaseCurrency(CurrentCurrency); } set { } }
        public double DebitCurrencyAmount { get; set; }
        public double CreditCurrencyAmount { get; set; }
        public string CurrencyType { get; set; }
        ECurrency currentCurrency;
        /// <summary>
        /// With multi-currency off, the stored value is ignored: IRR is used for a Persian culture,
        /// USD otherwise. With it on, an unset (zero) stored value falls back to the kernel's base
        /// currency.
        /// </summary>
        public ECurrency CurrentCurrency { get { return !(CKernelMgr.Instance().UseMultiCurrency) ? (AppConfig.Instance().CultureIsFa ? ECurrency.IRR : ECurrency.USD) : currentCurrency > 0 ? currentCurrency : CKernelMgr.Instance().BaseCurrencyType; } set { currentCurrency = value; } }
        [DoesNotCallSetter]
        public List<ECurrency> CurrencyTypeList { get { return CurrencyUtility.GetCurrenciesList(CurrencyType); } }
        /// <summary>
        /// Either returns true or throws; it never returns false. A base-currency item passes at
        /// once. Otherwise the account must allow multi-currency, and when the sub-ledger lists
        /// allowed currencies, the current one must be among them.
        /// </summary>
        public bool ValidateCurrency()
        {
            if (!HasMultiCurrency)
                return true;
            if (Account?.HasMultiCurrency != true  && CurrencyUtility.IsNonBaseCurrency(CurrentCurrency))
                throw new Exception("معين {0}، چند ارزي ندارد".Translate(Account?.CodeName??""));
            if (SubSb != null)
                if (!SubSb?.CurrencyType.Empty()==true && !SubSb.CurrencyTypeList.Contains(CurrentCurrency))
                    throw new Exception("ارز تعيين شده، براي تفصيلي {0}  مجاز نيست".Translate(this.SubSbCodeText));
            return true;
        }
        /// <summary>
        /// Stored on the parent permit, so all items of one permit share the same agreed rate.
        /// </summary>
        public string CurrencyAgreementRate { get { return PayPermit.CurrencyAgreementRate; } set { PayPermit.CurrencyAgreementRate = value; } }
        [DoesNotCallSetter, DoesNotCallFactory]
        public string CurrencyAmountSymbol
        {
            get
            {
                // Empty for the base currency; otherwise the amount is formatted with the
                // configured decimal digits and followed by the currency symbol.
                return CurrencyUtility.IsBaseCurrency(CurrentCurrency) ? "" : Amount.fnts(CKernelMgr.Instance().CurrencyDecimalDigits) + "  " + CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
            }
        }
        [DoesNotCallSetter]
        public double CurrentCurrencyRate { get { return CurrencyUtility.GetCurrencyRate(CurrencyAgreementRate, CurrentCurrency, PayPermit?.DocDate); } }
        public string currentCurrencySymbol;
        /// <summary>
        /// The getter always derives the symbol from CurrentCurrency, not from the stored field.
        /// The setter maps only a non-empty symbol to a currency and leaves the currency unchanged
        /// for an empty one.
        /// </summary>
        public string CurrentCurrencySymbol
        {
            get
            {
                return CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
            }
            set
            {
                currentCurrencySymbol = value;
                if (!currentCurrencySymbol.Empty())
                    CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol, false);
            }
        }

        [DoesNotCallSetter]
        public string CurrentCurrencyTitle
        { get { return CurrencyUtility.CurrencyTitle(CurrentCurrency); } }
    }
    public class CPromissoryNote : CRcvPayDocDueable
    {
        public override string Title { get { return "تضامين دريافتي : سفته".Translate(); } }
        /// <summary>
        /// Valid only when the base rules pass and the method is of promissory-note type.
        /// </summary>
        public override bool ValidateMethod()
        {
            return base.ValidateMethod() && Method.MethodType == ERcvPayMethodType.PromissoryNote;
        }
    }
    public class CBankNote : CRcvPayDocDueable
    {
        public override string Title { get { return "تضامين دريافتي : ضمانت بانكي".Translate(); } }
        /// <summary>
        /// Valid only when the base rules pass and the method is of bank-guarantee type.
        /// </summary>
        public override bool ValidateMethod()
        {
            return base.ValidateMethod() && Method.MethodType == ERcvPayMethodType.BankNote;
        }
    }
    /// <summary>
    /// Reconciliation state for one bank account and date range; instances come only from New,
    /// which loads the documents immediately.
    /// </summary>
    public class DiffrenceBankBill
    {
        private DiffrenceBankBill()
        {
        }
        public static DiffrenceBankBill New(CBankAccount bankAccount, string fromdate, string todate)
        {
            var result = new DiffrenceBankBill()
            {
                BankAccount = bankAccount,
                FromDate = fromdate,
                ToDate = todate,
            };
            result.GetDiffrence();
            return result;
        }
        /// <summary>
        /// Throws when no bank account is set. The session is closed after fetching, and the list
        /// is already materialized by ToList. Every fetched document starts out in
        /// OpenRcvPayDocItems.
        /// </summary>
        void GetDiffrence()
        {
            if (BankAccount == null)
                throw new CException("حساب بانكي ست نشده");

            var dbs = new DBSession(false, true);
            RcvPayDocItems = GetGenLdItem(dbs);

            dbs.Close();

            var openRcvPayDocItems = RcvPayDocItems.ToList();
            OpenRcvPayDocItems = RcvPayDocItems.Where(c => openRcvPayDocItems.Contains(c)).ToList();
            
        }
        IList<CRcvPayDoc> GetGenLdItem(DBSession dbs)
        {
            // Date bounds are inclusive and compared as quoted text, the SubSb is matched against
            // the bank account's ID, and results are ordered by document date.
            var items = CPersistable.GetList<CRcvPayDoc>(dbs, string.Format("{0}.GenericDoc.DocDate between '{2}' and '{3}' and {0}.SubSb={1} order by {0}.GenericDoc.DocDate", "{0}", BankAccount.ID, QuoteLiteral(FromDate), QuoteLiteral(ToDate)));
            return items == null ? null : items.ToList();
        }
        private static string QuoteLiteral(string value)
        {
            // Doubles single quotes so a date string cannot end the SQL literal; for example, O'x
            // becomes O''x. Null becomes an empty string.
            return (value ?? "").Replace("'", "''");
        }
        /// <summary>
        /// Both selections must be non-empty. The first bank item decides the direction for the
        /// whole set.
        /// </summary>
        public void SetRelation(List<CBankTransactionItem> SelectedBankBillItem, List<CRcvPayDoc> SelectedGenLdItem)
        {
            if (SelectedBankBillItem.Count == 0)
            {
                throw new CException("هيچ ايتم بانكي انتحاب نشده است");
            }

            if (SelectedGenLdItem.Count == 0)
            {
                throw new CException("هيچ ايتم حسابداري انتحاب نشده است");
            }

            // Credit lines must match receipt documents (parent CRcv) and debit lines must match
            // payment documents (parent CPay). Totals must be exactly equal as doubles; for
            // example, bank credits of 100 and 50 balance documents of 150.
            if (SelectedBankBillItem[0].IsCredit)
            {
                if (!SelectedBankBillItem.TrueForAll(c => c.Credit > 0))
                {
                    throw new CException("همه ايتم هاي بانكي از يك نوع انتحاب نشده است");
                }
                if (!SelectedGenLdItem.TrueForAll(c => c.GenericDoc?.ParentDoc is CRcv))
                {
                    throw new CException("همه ايتم هاي حسابداري از نوع بدهكار انتخاب نشده است");
                }
                if (SelectedBankBillItem.Sum(c => c.Credit) != SelectedGenLdItem.Sum(c => c.Amount))
                {
                    throw new CException("دو طرف با هم موازنه نيستند");
                }
            }
            else
            {
                if (!SelectedBankBillItem.TrueForAll(c => c.Debit > 0))
                {
                    throw new CException("همه ايتم هاي بانكي از يك نوع انتحاب نشده است");
                }
                if (!SelectedGenLdItem.TrueForAll(c => c.GenericDoc?.ParentDoc is CPay))
                {
                    throw new CException("همه ايتم هاي حسابداري از نوع بستانكار انتخاب نشده است");
                }

                if (SelectedBankBillItem.Sum(c => c.Debit) != SelectedGenLdItem.Sum(c => c.Amount))
                {
                    throw new CException("دو طرف با هم موازنه نيستند");
                }
            }

            foreach (var item in SelectedGenLdItem)
            {
                ClosedRcvPayDocItems.Add(item);
                // Closing a document means removing it from the open list. ClosedRcvPayDocItems is
                // recomputed from RcvPayDocItems minus the open ones.
                OpenRcvPayDocItems.Remove(item);
            }
        }

        public CBankAccount BankAccount { get; set; }
        public string FromDate { get; set; }
        public string ToDate { get; set; }
        public IList<CRcvPayDoc> RcvPayDocItems { get; set; }
        public List<CRcvPayDoc> OpenRcvPayDocItems { get; private set; }
        public List<CRcvPayDoc> ClosedRcvPayDocItems { get => RcvPayDocItems?.Where(c => !OpenRcvPayDocItems.Contains(c))?.ToList(); }
        /// <summary>
        /// Split by each document's own receipt or payment flag, independent of the open/closed
        /// state.
        /// </summary>
        public List<CRcvPayDoc> RcvPayDocItemCredit { get => RcvPayDocItems?.Where(c => c.IsRcv).ToList(); }
        public List<CRcvPayDoc> RcvPayDocItemDebit { get => RcvPayDocItems?.Where(c => c.IsPay).ToList(); }
    }

    /// <summary>
    /// Display row for an account and optional sub-ledger balance.
    /// </summary>
    public class CAccSubPlace
    {
        public CSubSb SubSb { get; set; }
        public CAccount Account { get; set; }
        public string AccountName { get { return Account == null ? "" : Account.Name; } }
        /// <summary>
        /// Passing a null sub-ledger asks for the balance of the whole account.
        /// </summary>
        public double AccountRemain { get { return Account?.GetRemain((CSubSb)null) ?? 0; } }
        public string AccountRemainText
        {
            get
            {
                var v = AccountRemain;
                // Positive balances are shown as formatted; negatives as the formatted absolute
                // value in parentheses, for example -1200 becomes "(" + 1200 formatted + ")". Zero
                // is shown as an empty string.
                if (v > 0)
                    return v.fnts(-1);
                else if (v < 0)
                    return "(" + Math.Abs(v).fnts(-1) + ")";
                else
                    return "";
            }
        }
        public string SubSbName { get { return SubSb == null ? "" : SubSb.Name; } }
        /// <summary>
        /// Zero when no sub-ledger or no account is set.
        /// </summary>
        public double SubSbRemain { get { return SubSb != null ? Account?.GetRemain(SubSb) ?? 0 : 0; } }
        public string SubSbRemainText
        {
            get
            {
                var v = SubSbRemain;
                if (v > 0)
                    return v.fnts(-1);
                else if (v < 0)
                    return "(" + Math.Abs(v).fnts(-1) + ")";
                else
                    return "";
            }
        }
    }
    public class CCreditDoc : CFinDoc
    {
        /// <summary>
        /// The static names hide the base class's statics, and the overrides below forward to them,
        /// so the instance and type-level values agree.
        /// </summary>
        public new static string LOG_SYSTEM { get { return "TREASURY"; } }
        public override string LogSystem { get { return LOG_SYSTEM; } }
        public new static string DOC_TYPE { get { return "CreditDoc"; } }
        public override string DocType { get { return DOC_TYPE; } }
        public new static string DOC_TYPE_TITLE { get { return "اعتبار".Translate(); } }
        public override string DocTypeTitle { get { return DOC_TYPE_TITLE; } }
        public CRcvPay RvPay { get; set; }
        public string ExpireDate { get; set; }
        public double Amount { get; set; }

        /// <summary>
        /// Base validation always runs in exception mode. A zero or negative amount throws, and
        /// success returns null.
        /// </summary>
        public override string Validate(DBSession dbs, bool asException = true)
        {
            base.Validate(dbs, true);
            if(Amount <= 0)
                throw new ValidationException("Amount", "مبلغ نامعتبر است!".Translate());
            return null;
        }
        public override void Save(DBSession xDbs)
        {
            // Save always validates first, so an invalid document throws before anything reaches
            // base.Save.
            Validate(xDbs);
            base.Save(xDbs);
        }
        public override void OnChangeStatus(ISession s, EDocStatus fromStatus, EDocStatus toStatus, bool generateGenldItems = false)
        {
            base.OnChangeStatus(s, fromStatus, toStatus, generateGenldItems);
            // Checked only on the Draft to Confirm step, after the base handling. The expiry date
            // string is compared with today's Shamsi date as text, and an earlier date throws. A
            // null ExpireDate skips the check because the lifted comparison is false.
            if (fromStatus == EDocStatus.Draft && toStatus == EDocStatus.Confirm)
                if (ExpireDate?.CompareTo(CalrenorDateTime.ShamsiToday()) < 0)
                    throw new Exception("براي {0} تاريخ انقضا {1} معتبر نيست زيرا ماقبل امروز است!".Translate(DocDescription, ExpireDate));

        }
        public override bool UserAllowConfirm()
        {
            return AccessMgr.Instance().IsPermitted("CONFIRM_CCREDITDOC");
        }
        public override string GetUserCondition(string alias = "{0}", IUser usr = null)
        {
            return UserCondition(alias, usr);
        }
        public static string UserCondition(string alias = "{0}", IUser usr = null)
        {
            // Restricts visible documents through the SubSb factory's user filter on the alias's
            // SubSb path.
            return CKernelMgr.SubSbFactory.GetUserCondition(alias + ".SubSb", usr);
        }
        /// <summary>
        /// Finds the document by number only within the current fiscal year's date range. OnGetX
        /// runs while the session is still open. The finally block closes the session even when the
        /// lookup throws.
        /// </summary>
        public static CCreditDoc GetByDocNo(int xDocNo)
        {
            DBSession dbs = new DBSession(false, true);
            try
            {
                var doc = CPersistable.Get<CCreditDoc>(dbs,
                    Condition.Merge(
                        Condition.MakeNumeric("{0}.GenericDoc.DocNo", xDocNo.ToString(), true),
                        Condition.Make("{0}.GenericDoc.DocDate", CKernelMgr.Instance().CurrentYear.StartDate, CKernelMgr.Instance().CurrentYear.EndDate),
                        true)
                    );
                doc?.OnGetX(dbs.Session);
                return doc;
            }
            finally
            {
                dbs.Close();
            }
        }
    }
}
