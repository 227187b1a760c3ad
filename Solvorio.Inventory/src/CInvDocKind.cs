/*
 * CInvDocKind stores and validates a kind of inventory receipt or issue document: its type, name,
 * supply and pricing flags, ledger accounts, accepted reference document types and allowed stocks.
 * Static queries build HQL-style conditions with a {0} alias and return either entities or [ID,
 * label] rows for pickers. Save runs Validate1 to Validate3 and then raises the dimension flags
 * from the chosen accounts before persisting. Validate1 refuses to change the supply or pricing
 * flags of a stored kind once a pricing run falls on or after the earliest document of that kind.
 */
using Solvorio.Kernel;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Tree;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NHibernate;
using static Solvorio.Common.CalrenorDateTime;

namespace Solvorio.Inventory
{
	[GetOrNew("Name,InvDocType", "EffectInPricing,EffectInSupply,GenerateGenLd,HasRefDoc,HasSubSb,DebitAccount,CreditAccount",
		EGetOrNewConflictOptions.MsgAndThrow,
		EGetOrNewMatchOptions.Research|EGetOrNewMatchOptions.MsgAndThrow)]
	public class CInvDocKind : CPersistable, ILoggable
  {
    /// <summary>
    /// Both sets are created here so callers can add to them right away; the default type is
    /// GoodIn.
    /// </summary>
    public static CInvDocKind New(EInvDocType xInvDocType = EInvDocType.GoodIn)
    {
      var x = new CInvDocKind();
      x.InvDocType = xInvDocType;
      x.RefBizTypes = new BindingSet<string>();
      x.Stocks = new BindingSet<CStock>();
      return x;
    }

   
        [Exportable(false)]
		public ISet<string> RefBizTypes { get; set; }

		public bool PricingByRef { get; set; }

    public bool EffectInPricing { get; set; }
    /// <summary>
    /// Gives a check mark for display when the flag is set and an empty string otherwise. The two
    /// properties below follow the same pattern.
    /// </summary>
    public string EffectInPricingChar
    {
      get
      {
        if (!EffectInPricing)
          return "";

        return "✓";
      }
    }
    public bool EffectInSupply { get; set; }
    public string EffectInSupplyChar
    {
      get
      {
        if (!EffectInSupply)
          return "";

        return "✓";
      }
    }
    public bool GenerateGenLd { get; set; }
    public string GenerateGenLdChar
    {
      get
      {
        if (!GenerateGenLd)
          return "";

        return "✓";
      }
    }

    public bool HasRefDoc { get; set; }

		public bool HasSubSb { get; set; }

		public bool HasCenter { get; set; }

		public bool HasPlace { get; set; }

		bool _hasProject;
		/// <summary>
		/// When the kernel requires a project, this always reads true and ignores writes; otherwise
		/// it reads and writes the stored field.
		/// </summary>
		public bool HasProject
		{
			get
			{
				if (CKernelMgr.Instance().ProjectIsRequired)
					return true;

				return _hasProject;
			}
			set
			{
				if (!CKernelMgr.Instance().ProjectIsRequired)
					_hasProject = value;
			}
		}

		public bool HasReceiver { get; set; }

		public CAccount DebitAccount { get; set; }
    public CAccount CreditAccount { get; set; }
        public EInvDocType InvDocType { get; set; }

		public string Name { get; set; }

    public bool CopyDataFromRef { get; set; }
    /// <summary>
    /// Documents of the kind take goods past their expiry date.
    /// </summary>
    public bool HasExpiredGood { get; set; }

    public string InvDocTypeTitle { get { return CInvDoc.GetFarsiInvDocType1((int)InvDocType); } }

		/// <summary>
		/// Gives 0 when no account is set, and the same holds for the credit side.
		/// </summary>
		public int DebitAccountID { get { return DebitAccount?.ID ?? 0; } }
		public int CreditAccountID { get { return CreditAccount?.ID ?? 0; } }

		/// <summary>
		/// The setter looks the account up by code and replaces the reference, so the code getter
		/// reflects whatever that lookup returned.
		/// </summary>
		public long DebitAccountCode { get { return DebitAccount?.Code ?? 0; } set { DebitAccount = CTree<CAccount>.GetByCode(value); } }
		public long CreditAccountCode { get { return CreditAccount?.Code ?? 0; } set { CreditAccount = CTree<CAccount>.GetByCode(value); } }

    public ISet<CStock> Stocks { get; set; }

    public override void OnGetX(ISession dbs)
    {
      base.OnGetX(dbs);
      Stocks.GetEnumerator().Reset();
    }

    public static IList<CInvDocKind> GetList(EInvDocType? xInvDocType, string exCnd = "")
    {
      return CalrenorOther.RunSync(() => GetListAsync(xInvDocType, exCnd));
    }

    public static Task<IList<CInvDocKind>> GetListAsync(EInvDocType? xInvDocType, string exCnd = "")
    {
      // A null type is passed on as 0.
      var cnd = Condition.MakeNumeric("{0}.InvDocType", (int)(xInvDocType ?? 0), true);
      cnd = Condition.Merge(cnd, exCnd, true);
      // The ordering is appended after the merge, so exCnd must be a bare condition with no order
      // clause of its own.
      cnd += " order by {0}.InvDocType, {0}.Name";
      return GetListAsync<CInvDocKind>(cnd);
    }

    public static IList Get2ItemsList(EInvDocType? xInvDocType, string exCnd = "")
    {
      var i = GetList(xInvDocType, exCnd);
      // Each row is [ID, label]. When no type filter is given, the label is prefixed with the type
      // title so kinds of different types can be told apart.
      return i.Select(x => new object[] { x.ID, (xInvDocType == null ? x.InvDocTypeTitle + " - " + x.Name : x.Name) }).ToList();
    }

    public static IList Get2ItemsActiveList(EInvDocType? xInvDocType, string exCnd = "")
    {
      // Keeps active kinds that either have no stock restriction or list the current stock among
      // their stocks.
      string cnd = Condition.Merge(exCnd, Condition.Merge(Condition.GetActiveCondition("{0}"),
        Condition.MergeOr("{0}.Stocks is Empty", $"{CInventoryMgr.Instance().CurrentStockID} in elements({{0}}.Stocks)"), true), true);
      return Get2ItemsList(xInvDocType, cnd);
    }

    public static IList GetDirectGoodOutKinds()
    {
      // These are issue kinds that are priced by reference and accept GoodIn documents as
      // references.
      var i = Get2ItemsActiveList(EInvDocType.GoodOut, "{0}.PricingByRef=1 and 'GoodIn' in elements({0}.RefBizTypes)");
      return i.Cast<object[]>().ToList();
    }

    /// <summary>
    /// Maps each stored reference type code to its description from DocInfoCollection; the first
    /// match wins and codes with no match are dropped. An optional blank item comes first.
    /// </summary>
    public List<TextValue> Get2ItemsRefBizTypes(bool xWithNullItem)
    {
      var dbs = new DBSession(false, true);

      var i = dbs.GetList($"select elements(i.RefBizTypes) from CInvDocKind i where i.ID = {ID}");
      dbs.Close();

      List<TextValue> result = new List<TextValue>();
      if (xWithNullItem)
        result.Add(new TextValue("", ""));

      foreach (string o in i)
        foreach (var j in CGoodMgr.Instance().DocInfoCollection)
        {
          if (j.DocType == o)
          {
            result.Add(new TextValue(j.Dsc, j.DocType));
            break;
          }
        }

      return result;
    }

    /// <summary>
    /// Rewrites the item accounts of every document of this kind whose status is 1. For GoodIn,
    /// Account takes the debit account and Account2 the credit account; any other type swaps them.
    /// The return value is the number of documents, not of items.
    /// </summary>
    public int SetInvDocsAccounts()
    {
      var dbs = new DBSession(false, true);
      var allInvDocs = dbs.GetList($"from CInvDoc d where d.GenericDoc.DocStatus=1 and d.InvDocKind.ID = {ID}");
      foreach (CInvDoc d in allInvDocs)
        foreach (CInvDocItem i in d.Items)
        {
          i.Account = (InvDocType == EInvDocType.GoodIn ? DebitAccount : CreditAccount);
          i.Account2 = (InvDocType == EInvDocType.GoodIn ? CreditAccount : DebitAccount);
      }

      // The item changes are written only by this commit.
      dbs.Commit();

      return allInvDocs.Count;
    }

    /// <summary>
    /// This overload takes a non-nullable type and the caller's session, and returns only ID and
    /// Name.
    /// </summary>
    public static IList<ViewModel> GetList(EInvDocType xInvDocType, DBSession dbs)
    {
      var cnd = "{0}.InvDocType=" + Convert.ToString((int)xInvDocType);

      var pm = new QueryParam()
      { Select = "{0}.ID As ID, {0}.Name As Name", From = "CInvDocKind {0}", Condition = cnd };
      return GetList<ViewModel>(dbs, pm);
    }

    /// <summary>
    /// Returns true when the supply or pricing flag differs from the stored copy and pricing
    /// already covers documents of this kind. Dates are compared as strings with CompareTo, so this
    /// relies on stored dates sorting lexically.
    /// </summary>
    private bool isChange()
		{
			if (IsNew)
				return false;

			var p = (CInvDocKind)Reload();
			if (p == null)
				return false;

			if (EffectInSupply != p.EffectInSupply || EffectInPricing != p.EffectInPricing)
			{
				// In per-stock pricing, the change is blocked if any stock has its latest pricing
				// on or after the earliest document of this kind in that stock.
				if (CInventoryMgr.Instance().PricingByStock)
				{
					IList<object[]> docMinDates = GetList<object[], CInvDoc>(
						new QueryParam() { Select = "min({0}.GenericDoc.DocDate), {0}.Stock.ID", Condition = Condition.MakeNumeric("{0}.InvDocKind", ID, true) + " group by {0}.Stock.ID" }
					);
					if (docMinDates.Any())
					{
						IList<object[]> maxPricingDates = GetList<object[], CInvPricing>(new QueryParam() { Select = "max({0}.PricingDate), {0}.Stock.ID", Condition = Condition.MakeInNumeric("{0}.Stock", docMinDates.Select(x => (int)x[1]).ToList()) + " group by {0}.Stock.ID" });
						return docMinDates.Any(x =>
						{
							if (x[0] is string dt && ValidDate(dt) && x[1] is int sid)
								return maxPricingDates.Any(y => (int)y[1] == sid && y[0] is string pdt && ValidDate(pdt) && pdt.CompareTo(dt) >= 0);
							return false;
						});
					}
				}
				else
				{
					// Without per-stock pricing, one earliest document date is compared with the
					// latest pricing date across all stocks.
					string docMinDate = Get<string, CInvDoc>(new QueryParam() { Select = "min({0}.GenericDoc.DocDate)", Condition = Condition.MakeNumeric("{0}.InvDocKind", ID, true) });
					if (ValidDate(docMinDate))
					{
						string maxPricingDate = Get<string, CInvPricing>(new QueryParam() { Select = "max({0}.PricingDate)" });
						return ValidDate(maxPricingDate) && maxPricingDate.CompareTo(docMinDate) >= 0;
					}
				}
			}
			return false;
		}

		public void Validate1()
		{
			// The checks run in this order, so the database-backed isChange runs only after the
			// cheap field checks pass.
			if (!Enum.IsDefined(typeof(EInvDocType), InvDocType)) throw new CException("نوع رسيد/ حواله نامشخص است");
			if (Name.Empty()) throw new CException("عنوان نامشخص است");
			// A kind that counts in pricing must also count in supply.
			if (!EffectInSupply && EffectInPricing) throw new CException("رسيد/حواله اي كه بر موجودي تاثير ندارد نمي تواند در قيمت گذاري شركت كند");
			if (isChange()) throw new CException("به دليل وجود قيمت گذاري، مشخصات موثر در قيمت گذاري قابل تغيير نيست");
		}
    public void Validate2()
		{
		}
    public void Validate3()
		{
			// A kind that needs a reference document must accept at least one reference type.
			if (HasRefDoc && RefBizTypes.Count <= 0)
				throw new CException("حداقل يك نوع مرجع بايد تعيين شود");
		}
    public void Validate()
		{
      Validate1();
      Validate2();
      Validate3();
		}

    public override void Save()
		{
			Validate();
			// These blocks only ever raise the flags, and only when ledger entries are generated;
			// a flag set earlier is never cleared here.
			if (GenerateGenLd)
			{
				if (DebitAccount?.HasSubSb == true || CreditAccount?.HasSubSb == true)
					HasSubSb = true;
			}
			if (GenerateGenLd)
			{
				if (DebitAccount?.HasCenter == true || CreditAccount?.HasCenter == true)
					HasCenter = true;
			}
			if (GenerateGenLd)
			{
				// When the kernel requires a project, this assignment has no effect because the
				// setter ignores it.
				if (DebitAccount?.HasProject == true || CreditAccount?.HasProject == true)
					HasProject = true;
			}
			base.Save();
		}

                  #region ILoggable Members

    public virtual string LogSystem
    {
      get { return "INVENTORY"; }
    }

    public virtual string LogDocTitle
    {
      get { return "نوع رسيد/حواله"; }
    }

    /// <summary>
    /// A kind has no document date, so this is null.
    /// </summary>
    public string LogDocDate
    {
      get { return null; }
    }

    public virtual long LogDocNo
    {
      // The entity ID stands in as the document number in the log.
      get { return ID; }
    }

    public override string LogDescription
    {
      get { return Name; }
    }

    #endregion
  }
}
