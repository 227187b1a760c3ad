/*
 * Holds a person record, real or legal, with its identity, address, contact, tax and currency
 * fields, and keeps two linked records in step with it. Save runs base.Save, then
 * UpdateCorrespondingUser, which may create an application user keyed by LoginName, then
 * UpdateCorrespondingSubSb, which copies the name, SSN, type and non-empty contact fields onto the
 * linked CSubSb. The NHibernate lifecycle hooks save a new or dirty CSubSb before the person, and
 * on delete try to remove it when nothing else refers to it. Switching type through IsReal or
 * IsLegal resets an SSN that fails validation for the new type, and the currency members read from
 * the linked CSubSb.
 */
using System;
using System.Collections.Generic;
using NHibernate.Classic;
using Solvorio.Resource;
using Solvorio.Common;
using Solvorio.AccessControl;
using Solvorio.Tree;
using Solvorio.Report;
using Solvorio.Messenger;
using System.Linq;
using System.ComponentModel;

namespace Solvorio.Kernel
{
	public class CBasePerson : CPersistable, IPerson, ITreeBiz, IAttachmentMaster, ICurrencyable
	{
		public static IPerson GetCurrent()
		{
			// Tries the sale-agent slot first and falls back to the cashier slot, so the result is
			// null only when neither holds a person.
			return AccessMgr.Instance().GetCurrent<IPerson>("CurrentSaleAgent")
				?? AccessMgr.Instance().GetCurrent<IPerson>("CurrentCashier");
		}

		public static bool ValidateSSN(string ssn, EPersonType personType, bool isForeign = false, bool isJointVenture = false)
		{
			// Only Legal counts as legal; every other person type is validated by the non-legal
			// rules.
			var isLegal = personType == EPersonType.Legal;
			return CalrenorOther.ValidateSSN(ssn, isLegal, isForeign, isJointVenture);
		}

		public bool ShowBaseName { get; set; }

		private string loginName;
		public string LoginName
		{
			// The getter can return EconomicalCode while the setter always writes the field, so a
			// value just set may not be the value read back.
			get { return AccessMgr.UseMarketAsVaset ? EconomicalCode : loginName; }
			set { loginName = value; }
		}

		public static IPerson GetPerson(CAppUser user = null)
		{
			if (user == null)
				user = AccessMgr.Instance().CurrentUser;
			// Returns null when no user was passed and no user is logged in; otherwise it looks up
			// the person whose LoginName matches the user's.
			if (user == null)
				return null;
			return Get<IPerson>(Condition.Make("{0}.LoginName", user.LoginName));
		}

		public CAppUser User
		{
			// Resolved on every read from LoginName, so it follows the EconomicalCode substitution
			// in the LoginName getter; setting null clears LoginName.
			get { return CAppUser.GetByLoginName(LoginName); }
			set { LoginName = value == null ? null : value.LoginName; }
		}

		public CSubSb SubSb { get; set; }
		[Solvorio.Common.Exported(1, false)]
		public string SubSbName { 	get { return SubSb?.Name ?? ""; } }

		/// <summary>
		/// Reads 0 when no SubSb is linked; setting the ID loads the CSubSb with that ID.
		/// </summary>
		public int SubSbID { get { return SubSb?.ID ?? 0; } set { SubSb = Get<CSubSb>(value); } }

		/// <summary>
		/// Tags reads null and silently drops writes while Leaf is null.
		/// </summary>
		public ITreeLeaf Leaf { get; set; }

		/// <summary>
		/// The tags of the person's leaf on the tree.
		/// </summary>
		public string Tags { get { return Leaf?.Tags; } set { if (Leaf != null) Leaf.Tags = value; } }

		public long Code { get; set; }

		public string Comments { get; set; }

		public string FName { get; set; }

		public string LName { get; set; }

		public string DadName { get; set; }

		public string Title { get; set; }


		public string BirthDate { get; set; }

		public string BirthPlace { get; set; }

		public EGender Gender { get; set; }

		public string IdNo { get; set; }

		public string RegisterPlace { get; set; }


		public EOrgType OrgType { get; set; }

		public string RegisterNo { get; set; }

		public string CompanyName { get; set; }

		public string RegisterDate { get; set; }


		public string Activity { get; set; }

		public string ChiefName { get; set; }

		public string ChiefTel { get; set; }

		public string CommercialManagerName { get; set; }

		public string CommercialManagerTel { get; set; }

		public string CommercialManagerSSN { get; set; }

		public string OperationManagerName { get; set; }

		public string OperationManagerTel { get; set; }

		public string FinancialManagerName { get; set; }

		public string FinancialManagerTel { get; set; }

		public static string GetOrgTypeText(EOrgType o)
		{
			return o == EOrgType.Private ? "خصوصي".Translate() : "دولتي".Translate();
		}

		public virtual string DisplayName
		{
			get
			{
				// The customization hook may add text after Name; a non-string result becomes null
				// through the cast and adds nothing. For example, Name "Ali Rezaei" with a hook
				// result of " (Agent) " gives "Ali Rezaei (Agent)".
				var personName = CKernelMgr.HandleBizCustomization.Handle(this, "PersonName") as string;
				return (Name + " " + (personName ?? "").Trim()).Trim();
			}
		}

		/// <summary>
		/// With no SubSb the nullable code prints as an empty string, leaving a leading space; with
		/// code 1203 and HasTaxGov the result is "1203 √ " followed by DisplayName.
		/// </summary>
		public virtual string DisplayNameSubSbCode { get { return (SubSb?.Code).ToString() + " " + (HasTaxGov ? "√ " : "") + DisplayName; } }

		public virtual string Name
		{
			// Real persons join FName and LName; every other type, not only Legal, uses
			// CompanyName, with null read as empty.
			get { return IsReal ? (FName + " " + LName).Trim() : (CompanyName ?? "").Trim(); }
			set
			{
				// The whole value goes into FName and LName is cleared, so setting "Ali Rezaei"
				// reads back the same but no longer splits into first and last name.
				if (IsReal)
				{
					FName = value;
					LName = "";
				}
				else
					CompanyName = value;
			}
		}

		public int Age
		{
			get
			{
				if (CalrenorDateTime.ValidDate(BirthDate) == false)
					return 0;
				// Whole years come from the month difference by integer division, so 29 months
				// gives 2; a BirthDate that fails validation gives 0.
				return CalrenorDateTime.DiffMonth(CalrenorDateTime.ShamsiToday(), BirthDate) / 12;
			}
		}

		public bool SetAdderss(string xAddress)
		{
			// Returns false, changing nothing, for an empty value or one equal to the current
			// Address.
			if (CalrenorOther.Empty(xAddress) || xAddress.CalrenorEqual(Address ?? "", true))
				return false;
			Address = xAddress;

			// The new address fills the first empty slot among Address1 to Address3. When all
			// three are taken it overwrites Address1, so with Address1 and Address2 filled it goes
			// to Address3, and the next distinct address replaces Address1.
			if (CalrenorOther.Empty(Address1))
				Address1 = Address;
			else if (CalrenorOther.Empty(Address2))
				Address2 = Address;
			else if (CalrenorOther.Empty(Address3))
				Address3 = Address;
			else
				Address1 = Address;

			return true;
		}


		public string Address
		{
			set;
			get;
		}

		public string AddressTitle { get; set; }

		/// <summary>
		/// The title and its separating space appear only when a title is set; the same pattern
		/// repeats for Address1 to Address3.
		/// </summary>
		public string AddressWithTitle { get { return (CalrenorOther.Empty(AddressTitle) ? "" : AddressTitle + " ") + Address; } }

		public string Address1
		{
			set;
			get;
		}

		public string Address1Title { get; set; }

		public string Address1WithTitle { get { return (CalrenorOther.Empty(Address1Title) ? "" : Address1Title + " ") + Address1; } }

		public string Address2
		{
			set;
			get;
		}

		public string Address2Title { get; set; }

		public string Address2WithTitle { get { return (CalrenorOther.Empty(Address2Title) ? "" : Address2Title + " ") + Address2; } }

		public string Address3
		{
			set;
			get;
		}

		public string Address3Title { get; set; }

		public string Address3WithTitle { get { return (CalrenorOther.Empty(Address3Title) ? "" : Address3Title + " ") + Address3; } }

		public string PostalCode { get; set; }

		public string Tel { get; set; }

		public string TelCode { get; set; }

		public string Fax { get; set; }

		public string Mobile { get; set; }

		public string Mobile2 { get; set; }

		/// <summary>
		/// Trimming both spaces and dashes drops the separator when one side is missing, so a null
		/// Tel and Mobile "0912" give "0912".
		/// </summary>
		public string TelMobile { get { return (Tel + "-" + Mobile).Trim(' ', '-'); } }

		public string Email
		{
			get;
			set;
		}

		public string State
		{
			set;
			get;
		}

		public string City
		{
			get;
			set;
		}

		public string EconomicalCode
		{
			get;
			set;
		}

		/// <summary>
		/// For a real person without an economic code, it returns the SSN
		/// </summary>
		public string EconomicalCodeSSN
		{
			get { return CalrenorOther.Empty(EconomicalCode, true) && IsReal ? SSN : EconomicalCode; }
		}

		public string SSN
		{
			set;
			get;
		}

		/// <summary>
		/// The SSN label, its short form and its expected length depend on PersonType, Foreign and
		/// JointVenture together.
		/// </summary>
		[Exported(1)]
		public string SSNTitle { get { return CalrenorOther.SSNTitle(PersonType == EPersonType.Legal, Foreign, JointVenture); } }

		public string SSNTitleBrf { get { return CalrenorOther.SSNTitleBrf(PersonType == EPersonType.Legal, Foreign, JointVenture); } }

		public int SSNLen { get { return CalrenorOther.SSNLen(PersonType == EPersonType.Legal, Foreign, JointVenture); } }

		[Exported(6, false)]
		public string ZeroSSN { get { return IsReal ? CalrenorOther.EMPTY_REAL_SSN : CalrenorOther.EMPTY_LEGAL_SSN; } }

		/// <summary>
		/// Counts as empty whatever CalrenorOther.Empty treats as empty with its second flag set,
		/// which is not only null or "".
		/// </summary>
		[Exported(9)]
		public bool SSNIsEmpty { get { return CalrenorOther.Empty(SSN, true); } }

		public bool SSNIsReserved { get { return CalrenorOther.RESERVED_SSN.Equals(SSN ?? ""); } }

		public virtual EPersonType PersonType { get; set; }

		/// <summary>
		/// Only assigning true has an effect; false changes nothing. PersonType is set before the
		/// check so the SSN is validated against the new type and replaced with the real
		/// placeholder if it fails. IsLegal does the same for legal persons.
		/// </summary>
		public bool IsReal { get { return PersonType == EPersonType.Real; } 
			set
			{
				if (value)
				{
					PersonType = EPersonType.Real;
					if (ValidateSSN() == false)
						SSN = CalrenorOther.EMPTY_REAL_SSN;
				}
			}
		}
		public bool IsLegal { get { return PersonType == EPersonType.Legal; }
			set
			{
				if (value)
				{
					PersonType = EPersonType.Legal;
					if (ValidateSSN() == false)
						SSN = CalrenorOther.EMPTY_LEGAL_SSN;
				}
			}
		}
		public string PersonTypeTitle { get { return IsReal ? "حقيقي".Translate() : "حقوقي".Translate(); } }

		private bool foreign = false;
		/// <summary>
		/// The stored flag survives a change of type, so a person switched to legal and back to
		/// real reads Foreign as before.
		/// </summary>
		public bool Foreign { get { return foreign && IsReal; } set { foreign = value; } }

		public bool JointVenture { get; set; }

		public bool HasTaxGov { get; set; }

		public virtual string FullAddress
		{
			get
			{
				// City is prefixed with " - " unless Address already starts with it, so City
				// "Shiraz" with Address "Main St" gives "Shiraz - Main St", while "Shiraz, Main
				// St" is returned as it is.
				if (!CalrenorOther.Empty(City) && !(Address?.TrimStart().StartsWith(City.Trim()) ?? false))
					return CalrenorString.ConcatNonEmpty(" - ", City, Address);
				else
					return Address;
			}
			// Assignments are discarded; the value is always derived.
			set { }
		}


		public static bool ValidateEmail(string email)
		{
			return CalrenorOther.ValidateEmail(email, true);
		}

		public string SubscriptionNo { get; set; }

		public string BranchNo { get; set; }

		public string AccountNo { get; set; }

		public string BDCNO { get; set; }

		public string IBNO { get; set; }

		public string ErrorText { get; set; } = "";

		public bool HasErrorText { get { return !CalrenorOther.Empty(ErrorText); } }

		public void ResetErrorText()
		{
			ErrorText = string.Empty;
		}

		public void AddErrorText(string text)
		{
			// Entries are joined with ", ", so adding "a" then "b" to an empty text gives "a, b".
			ErrorText = ErrorText + (ErrorText == "" ? text : ", " + text);
		}


		/// <summary>
		/// Both the seller and buyer codes start out Taxable.
		/// </summary>
		EHCForoushandeType1Code hCForoushandeType1Code = EHCForoushandeType1Code.Taxable;
		public EHCForoushandeType1Code HCForoushandeType1Code
		{
			get { return hCForoushandeType1Code; }
			set { hCForoushandeType1Code = value; }
		}

		EHCKharidarType1Code hCKharidarType1Code = EHCKharidarType1Code.Taxable;
		public EHCKharidarType1Code HCKharidarType1Code
		{
			get	{ return hCKharidarType1Code; }
			set	{ hCKharidarType1Code = value; }
		}

		/// <summary>
		/// These currency members read the linked SubSb and need it to be set; their setters
		/// discard the value.
		/// </summary>
		public bool HasMultiCurrency { get { return SubSb.HasMultiCurrency; } set { } }
		public List<ECurrency> CurrencyTypeList { get { return SubSb.CurrencyTypeList; } }
		public string CurrencyType { get { return SubSb.CurrencyType; } set { } }

		public ECurrency CurrentCurrency { get; set; }

		public string currentCurrencySymbol;

		public string CurrencyAgreementRate { get; set; }

		public string CurrentCurrencySymbol
		{
			// The raw symbol is kept in the public field but mapped to CurrentCurrency only when
			// non-empty, so an empty symbol leaves the previous currency. The getter always
			// derives the symbol from CurrentCurrency.
			set
			{
				currentCurrencySymbol = value;
				if (!CalrenorOther.Empty(currentCurrencySymbol))
					CurrentCurrency = CurrencyUtility.GetCurrencyBySymbol(currentCurrencySymbol);
			}
			get
			{
				return CurrencyUtility.GetSymbolCurrency(CurrentCurrency);
			}
		}

		public double DebitCurrencyAmount { get; set; }

		public double CreditCurrencyAmount { get; set; }

		public bool ValidateCurrency()
		{
			return SubSb.ValidateCurrency();
		}
		public double CurrentCurrencyRate { get; }

		public static bool ValidateEconomyCode(string xCode, EPersonType xPersonType, bool isForeign = false, bool isJointVenture = false)
		{
			var isLegal = xPersonType == EPersonType.Legal;
			return CalrenorOther.ValidateEconomyCode(xCode, isLegal, isForeign, isJointVenture);
		}

		public static bool ValidatePostalCode(string xCode)
		{
			return CalrenorOther.ValidatePostalCode(xCode);
		}

		public static IList<string> GetCityList()
		{
			// Returns distinct cities in alphabetical order; LTRIM with isnull drops null and
			// all-space values.
			return GetSqlList<string>("select distinct(City) from Person where LTRIM(isnull(City,'')) > '' order by City");
		}

		public override LifecycleVeto OnSave(NHibernate.ISession s)
		{
			// A new or changed SubSb is saved first so the person's reference to it can be stored.
			if (SubSb?.IsNew == true || SubSb?.IsDirty() == true)
				SubSb?.Save(s);
			return base.OnSave(s);
		}

		public override LifecycleVeto OnUpdate(NHibernate.ISession s)
		{
			if (SubSb?.IsNew == true || SubSb?.IsDirty() == true)
				SubSb?.Save(s);
			return base.OnUpdate(s);
		}

		public override LifecycleVeto OnDelete(NHibernate.ISession s)
		{
			// The SubSb is removed only when no Param row holds its ID as a value and it has at
			// most one SQL dependency.
			var ss = SubSb;
			if (ss != null && !ss.IsNew)
			{
				var dependentToOtherParams = DBOpr.GetSqlScaler("Select PValue From Param Where PValue='" + ss.ID.ToString() + "'");
				if (dependentToOtherParams == null && SubSb.GetSqlDependencies().Length <= 1)
					try
					{
						// The person's reference is cleared in the database before the SubSb is
						// deleted; any failure in these steps is swallowed so the person is still
						// deleted.
						s.CreateQuery("Update IPerson set SubSb = null where ID = :id").SetParameter("id", ID).ExecuteUpdate();
						SubSb = null;
						s.Delete(ss);
					}
					catch { }
			}
			return base.OnDelete(s);
		}

		public void Init(object param)
		{
			CalrenorOther.RunWithDBSession(dbs =>
			{
				this.Init(param, dbs);
			}
			);
		}

		/// <summary>
		/// A param that is not an EPersonType, including null, makes the person Real.
		/// </summary>
		public virtual void Init(object param, DBSession dbs)
		{
			var p = EPersonType.Real;
			if (param is EPersonType)
				p = (EPersonType)param;
			PersonType = p;
		}

		public virtual string LogSystem { get { return "Person"; } }
		public virtual string LogDocTitle { get { return "شخص".Translate(); } }
		public string LogDocDate { get { return null; } }
		public long LogDocNo { get { return ID; } }
		public override string LogDescription { get { return this.Name; } }

		public double RemainAmount { get { return GetRemain(); } }

		/// <summary>
		/// The base class returns 0; RemainAmount reads whatever an override returns.
		/// </summary>
		public virtual double GetRemain(string cnd = null)
		{
			return 0;
		}

		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public bool HasLocation { get; set; }

		public virtual bool ValidateSSN(bool ignoreZeroSSN = false)
		{
			// With ignoreZeroSSN, an SSN that counts as empty but has exactly SSNLen characters
			// passes without the full check.
			if (ignoreZeroSSN && SSN.Empty(true) && SSN?.Length == SSNLen)
				return true;
			return ValidateSSN(SSN, PersonType, Foreign, JointVenture);
		}

		public virtual bool ValidateEconomyCode()
		{
			return ValidateEconomyCode(EconomicalCode, PersonType, Foreign, JointVenture);
		}

		public virtual bool ValidatePostalCode()
		{
			return ValidatePostalCode(PostalCode);
		}

		public void UpdateCorrespondingSubSb(NHibernate.ISession s)
		{
			// Nothing is synced when there is no SubSb, when an existing SubSb is referenced by a
			// Param, or when another active person links to the same SubSb.
			if (SubSb == null)
				return;
			if (!SubSb.IsNew && Param.ExistsParamByValue(SubSb))
				return;
			if (Exist<IPerson>(s, Condition.Merge(Condition.GetActiveCondition("{0}"),
				Condition.MakeNumericNotEqual("{0}", ID, true),
				Condition.MakeNumeric("{0}.SubSb", SubSbID, true))))
				return;
			if (SubSb.IsNew)
			{
				// A new SubSb under a parent with a positive code gets a fresh code when its own
				// code is 0 or already in use.
				if (SubSb.Parent?.Code > 0)
					if (SubSb.Code == 0 || Exist<CSubSb>(s, Condition.MakeNumeric("{0}.Code", SubSb.Code, true)))
						SubSb.Code = CSubSb.GetNewCode(SubSb, SubSb.Parent, s);
			}

			SubSb.IsActive = this.IsActive;

			// An empty SSN is not copied, so the SubSb keeps whatever SSN it had.
			if (!SSNIsEmpty)
				SubSb.SSN = SSN;

			SubSb.PersonType = IsLegal ? ESubSbPersonType.Legal : ESubSbPersonType.Real;

			// Names are copied only when the SubSb name does not already start with the person's
			// name.
			if (!SubSbName.Trim().StartsWith(Name.Trim()))
			{
				SubSb.Name = Name;
				SubSb.FName = FName;
				SubSb.LName = LName;
			}
			// Name clashes get a numbered suffix starting at 2, so "Ali Rezaei" becomes "Ali
			// Rezaei (2)", then "(3)", and so on. A legal SubSb drops FName and LName, while a
			// real one carries the suffix on LName.
			var i = 2;
			while (ExistByField(s, SubSb, "Name"))
			{
				var extraName = string.Format(" ({0})", i++);
				if (IsLegal)
				{
					SubSb.FName = null;
					SubSb.LName = null;
					SubSb.Name = Name + extraName;
				}
				else
				{
					SubSb.FName = FName;
					SubSb.LName = LName + extraName;
					SubSb.Name = Name + extraName;
				}
			}
			// Only non-empty contact fields are copied, so blanks on the person never erase values
			// already on the SubSb.
			if (!CalrenorOther.Empty(IBNO,true))
				SubSb.IBNO = IBNO;
			if (!CalrenorOther.Empty(BDCNO,true))
				SubSb.BDCNO = BDCNO;
			if (!CalrenorOther.Empty(Address,true))
				SubSb.Address = Address;
			if (!CalrenorOther.Empty(City,true))
				SubSb.City = City;
			if (!CalrenorOther.Empty(State,true))
				SubSb.State = State;
			if (!CalrenorOther.Empty(Tel,true))
				SubSb.Tel = Tel;
			if (!CalrenorOther.Empty(Mobile,true))
				SubSb.Mobile = Mobile;
			if (!CalrenorOther.Empty(PostalCode,true))
				SubSb.PostalCode = PostalCode;

			s.SaveOrUpdate(SubSb);
		}

		public void UpdateCorrespondingUser(NHibernate.ISession s, CRole role)
		{
			// Runs only when sale agents use application users and a LoginName is present; that
			// LoginName may be EconomicalCode.
			if (AccessMgr.SaleAgentUseUser == false)
				return;
			if (LoginName.Empty())
				return;
			CAppUser user = CAppUser.GetByLoginName(s, LoginName);
			// A missing user is created as a built-in PERSON user linked by ID, with the given
			// role or, failing that, a fixed role looked up by ID.
			if (user == null)
			{
				user = CAppUser.New();
				user.IsBuiltIn = true;
				user.SubSystem = "PERSON";
				user.Description = "کاربر ايجاد شده بوسيله سيستم".Translate();
				user.Name = Name;
				user.LoginName = LoginName;
				user.Email = Email;
				user.Person = ID;
				user.IsIdle = IsIdle;
				role = role ?? Get<CRole>(s, 180766);
				if (role != null)
					user.Roles.Add(role);
			}
			// An existing user is saved only when its idle state differs; its other fields are
			// left as they are.
			if (user.IsNew || user.IsIdle != IsIdle)
			{
				user.IsIdle = IsIdle;
				user.Save(s);
			}
		}

		public override void Save(NHibernate.ISession s)
		{
			// The person is saved first; both sync steps that follow read its ID.
			base.Save(s);
			UpdateCorrespondingUser(s, null);
			UpdateCorrespondingSubSb(s);
		}

		public int AttachmentCount { get; set; }

		public string DocDescription
		{
			get { return DisplayName; }
		}

		/// <summary>
		/// Attachments can be changed only on a stored, non-system person.
		/// </summary>
		public bool ModifiableAttachments { get { return !IsSystemObj && !IsNew; } }
	}
}
