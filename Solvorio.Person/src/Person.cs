/*
 * Defines the payment-kind and item-category enums, an exception for a missing subscription, and
 * CPerson, the entity that implements each person-role interface. CPerson is built through New,
 * which invokes the concrete type's parameterless constructor and then Init; a leaf passed to Init
 * hands over its code and person type. OnValidate collects errors for name, national ID, economic
 * code, postal code, mobile, email and ledger entry instead of throwing. Save gives a person under
 * a leaf a ledger entry and a subscription number that no lower-ID person already holds.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.AccessControl;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Criterion;
using Solvorio.Tree;

namespace Solvorio.Person
{
	/// <summary>
	/// Credit has the same underlying value 4 as Recievable, so the two compare equal.
	/// </summary>
	public enum EVajhType 
	{
		[Description("نقد")]
		Cash = 1,
		[Description("چك بانكي")]
		Cheque = 2,
		[Description("تهاتر")]
		Exchange = 3,
		[Description("حسابهاي دريافتني")]
		Recievable = 4,
		[Description("ساير")]
		Other = 5,
		// Names the sale part uses
		Credit = Recievable
	}

	/// <summary>
	/// Normal has the same underlying value 6 as Product, so the two compare equal.
	/// </summary>
	public enum ESarfaslType 
	{
		[Description("مواد اوليه")]
		Materials = 1,
		[Description("دارايي ها")]
		Assets = 2,
		[Description("خدمت")]
		Service = 3,
		[Description("ضايعات")]
		Wastes = 4,
		[Description("كالاي بازرگاني")]
		TradeGood = 5,
		[Description("محصول توليدي")]
		Product = 6,
		[Description("ملزومات")]
		Essentials= 7,
		[Description("ساير")]
		Other = 8,
		// Names the sale part uses
		Normal = Product
	}

	public class SubscriptionNotExistException : Exception
	{
		public SubscriptionNotExistException() : base() { }
		public SubscriptionNotExistException(string msg) : base(msg) { }
	}


	[GetOrNew("SubSb,Name,Vals2,Vals3", "SSN,Address,EconomicalCode", EGetOrNewConflictOptions.Compulsory,
		EGetOrNewMatchOptions.Equal)]
    [ExportDepHql("Select l From IPersonLeaf l Where l.BizRef In ({0})")]
	public class CPerson : CBasePerson, IPerson,
		ICustomer, IVendor, ISaleAgent, IPurchaseAgent, IVisitor, IDistributor, ICoDistributor, ISeller, ICashier, IShippingAgent, ICustomPerson
	{
		#region Factory

		/// <summary>
		/// Only sets PersonType; Init is not run.
		/// </summary>
		public static CPerson New(EPersonType type)
		{
			return new CPerson() { PersonType = type };
		}

		public static IPerson New(Type classType, object param)
		{
			return CalrenorOther.RunWithDBSession(dbs =>
			{
                return New(classType, param, dbs);
            }, true);
		}

		/// <summary>
		/// classType must be CPerson or a subclass with a public parameterless constructor, or the
		/// cast fails.
		/// </summary>
		public static IPerson New(Type classType, object param, DBSession dbs)
		{
			var result = (CPerson)classType.GetConstructor(Type.EmptyTypes).Invoke(null);
			result.Init(param, dbs);
			return result;
		}

		/// <summary>
		/// The leaf is swapped for its PersonType, so base.Init receives a person type rather than
		/// the leaf.
		/// </summary>
		public override void Init(object param, DBSession dbs)
		{
			if (param is IPersonLeaf)
			{
				Code = ((IPersonLeaf)param).Code;
				param = ((IPersonLeaf)param).PersonType;
			}
			base.Init(param, dbs);
		}
		#endregion

        #region Subscription No
        /// <summary>
        /// Returns one past the smallest numeric subscription number whose successor is unused,
        /// ignoring p's own row. For example, existing numbers 1, 2, 3 and 7 yield "4".
        /// </summary>
        public static string GetNewSubscriptionNo(DBSession dbs, IPerson p)        {

			var subCond = default(string);

			if (AccessMgr.UseMarketAsVaset)
			{
				if (p?.Leaf != null)
				{
					var path = p.Leaf.Path;
					if (path.Empty())
						path = p.Leaf.Parent?.Path;
					if (!path.Empty())
					{
						// Under UseMarketAsVaset the search is limited to persons whose leaf path
						// starts with the first two segments of this one. The leaf's own path is
						// used, or its parent's when that is empty; e.g. "12/34/56" gives
						// "12/34/". Quotes are doubled for the SQL literal.
						path = path.Split('/').Take(2).ConcatNonEmpty("/") + "/";
						subCond = "exists (select x.ID from IPersonLeaf x where x.BizRef={0} and x.Path like " +
							" '" + path.Replace("'", "''") + "%')";
					}
				}
			}

			// The not-exists subquery applies the same path scope to nxt, so only numbers in this
			// branch count as taken.
			var cnd = Condition.Merge("isnumeric({0}.SubscriptionNo)=1", 
				Condition.MakeNumericNotEqual("{0}", p == null? 0: p.ID, true),
				subCond, "not exists(select nxt.ID From IPerson nxt where  " + 
					Condition.Merge(subCond.Format("nxt"), "nxt.SubscriptionNo = convert(varchar, convert(int, {0}.SubscriptionNo)+1)", true) + ")");
			var result = Convert.ToInt32(Get<object, IPerson>(
				new QueryParam() { Select = "0+Min(convert(int, {0}.SubscriptionNo))", Condition = cnd })) + 1;

			return $"{result}";

		}
		#endregion

		#region Fields

		public string ActivityField { get; set; }
		public bool IsDebited { get; set; }

		public double Percent { get; set; }

		public CPersonWorkType WorkType { get; set; }

		public object WorkTypeID
		{
			get { return this.WorkType == null ? null : this.WorkType.ID; }
			set
			{
				// Only an int value loads a work type; any other value, long included, clears it.
				this.WorkType = value is int ? Get<CPersonWorkType>((int)value) : null;
			}
		}

		public string CarPlak { get; set; }
		public string Introducer { get; set; }
		#endregion

		#region Remain

		public override double GetRemain(string cnd = null)
		{
			// Both settings are comma-separated account IDs. Unparsable or non-positive entries
			// are dropped, so "5,x,-2,9" gives 5 and 9. The balance then counts descendants of the
			// included accounts minus the ignored ones.
			var ids = CPersonMgr.Instance()
			    .RemainAccountIDs?.Split(',')
			    .Select(row => int.TryParse(row, out var id) ? id : 0)
			    .Where(k => k > 0);
			var igIds = CPersonMgr.Instance()
			    .RemainIgnoreAccountIDs?.Split(',')
			    .Select(row => int.TryParse(row, out var id) ? id : 0)
			    .Where(k => k > 0);
			cnd = Condition.Merge(cnd, 
				Kernel.CKernelMgr.AccountFactory.GetTreeCondition(ETreePart.Descendents, "{0}.Account", 
					Condition.MakeInNumeric("{0}", ids), false),
				Condition.MakeNotInNumeric("{0}.Account", igIds));
			return SubSb.GetRemain(cnd);
		}

		#endregion

		#region Handlers
		public override void OnValidate(ISession s)
		{
			base.OnValidate(s);
			if (Name.Empty())
				AddValidationException(IsReal ? "نام وارد نشده است".Translate() : "نام شرکت وارد نشده است".Translate());

			if ((SSN.Empty(true) && CPersonMgr.SSNRequired))
				AddValidationException(SSNTitle + " " + Name + " " + "وارد نشده است".Translate());

			if (!SSN.Empty(false) && !ValidateSSN(true))
				AddValidationException(SSNTitle + " " + Name + " " + "معتبر نيست".Translate());

			if (!EconomicalCode.Empty(true) && !ValidateEconomyCode())
				AddValidationException("کد اقتصادي داده شده معتبر نمي باشد".Translate());

            if (!PostalCode.Empty(true) && !ValidatePostalCode())
                AddValidationException("کد پستي داده شده معتبر نمي باشد".Translate());

            // Mobile becomes mandatory when any of the node's root tags, split on commas or
            // spaces, has a positive "<tag>MobileNoRequired" parameter.
            var rootTags = (Leaf as IPersonNode)?.RootTags;
            if (rootTags != null
                && rootTags.Split(',', ' ')
			        .Any(x => !x.Empty() && Param.GetIntParam(x.Trim() + "MobileNoRequired", true) > 0)
                && !CalrenorOther.ValidateMobileNo(Mobile))
                AddValidationException("شماره همراه معتبر نمي باشد".Translate());

            if (!CalrenorOther.ValidateEmail(Email, true, true))
                AddValidationException("املاي ايميل صحيح نيست".Translate());

			if (SubSb != null)
			{
				// A person must post to a leaf ledger entry; the entry's own validation errors are
				// merged under its title.
				if (!SubSb.IsLeaf)
					AddValidationException(SubSb.IsNotLeafErrorText(Name));
				SubSb.OnValidate(s);
                AddValidationException(SubSb, "تفصيلي".Translate());
			}

            // Runs last, so customization sees every error already collected.
            CKernelMgr.HandleBizCustomization.Handle(this, "ValidatePerson", null, s);
		}

		public override void Save(DBSession dbs)
		{
            if (Leaf is IPersonLeaf)
            {
                // The new ledger entry copies the person's name parts.
                if (SubSb == null)
                {
                    SubSb = ((IPersonLeaf)Leaf).GetNewSubSb(dbs);
                    SubSb.FName = FName;
                    SubSb.LName = LName;
                    SubSb.Name = Name;
                }

                if  (SubscriptionNo.Empty())
				    SubscriptionNo = GetNewSubscriptionNo(dbs, this);
                else if (Exist<IPerson>(dbs, Condition.Merge(Condition.MakeNumericLessThan("{0}", ID, true),
                    Condition.Make("{0}.SubscriptionNo", this.SubscriptionNo), true), null))
                    SubscriptionNo = GetNewSubscriptionNo(dbs, this);
            }
            base.Save(dbs);
        }
        #endregion


        public double DiscountPercent { get; set; }
        public double CreditAmount { get; set; }
        public string DeliveryAddress { get; set; }
        public string ShopName { get; set; }
        public double DebitAmount { get; set; }
        public bool NotValb0 => !Valb0;

    }

}
