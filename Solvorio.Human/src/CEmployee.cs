/*
 * Holds a persisted employee record that wraps a person entity and adds payroll data: employee
 * number, group, job, bank account, insurance number, employment and contract dates, and many
 * WageParam lookups. Most contact and identity properties read and write straight through to the
 * wrapped person, so that person must be set before they are used; New supplies one.
 * Save(DBSession) runs two confirmation prompts, then Validate, then the SubSb sync, then the base
 * save, then an employee-cycle check through the human manager. The loaders and GetEmployeeNoNames
 * build condition strings in which {0} stands for the queried entity's alias. SaveBatch saves a
 * list through one shared session and commits once.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net.Mail;
using NHibernate.Criterion;
using NHibernate;
using NHibernate.Transform;
using NHibernate.Linq;
using Solvorio.Common;
using Solvorio.Kernel;
using Solvorio.Tree;
using Solvorio.Person;
using Solvorio.Resource;
using Solvorio.AccessControl;
using Solvorio.Messenger;
using System.Threading.Tasks;

namespace Solvorio.Human
{
    [GetOrNew("EmployeeNo",
              "Person,EmployeeGroup,Insure,EmployeeJob,InsureJob,EmployeeType,AccountType,Account,AccountNo,InsureNo,OldInsureHistoryDays,StartDate,EndDate,EmployeeType,StudyDegree,ServiceType,TaxExemption,ExperienceYears",
              EGetOrNewConflictOptions.Update, EGetOrNewMatchOptions.All)]
    public class CEmployee : CPersistable, ILoggable, IAttachmentMaster
    {
        private int employeeNo;
        private string startDate;
        private string endDate;
        /// <summary>
        /// Backs every person-delegating property below; apart from SubSbID and PersonTypeTitle,
        /// those properties dereference it without a null check and throw if it is unset.
        /// </summary>
        private IPerson person;
        private CEmployeeGroup employeeGroup;
        private CAccountType accountType;
        private string accountNo;
        private string insureNo;
        private CEmployeeJob employeeJob;
        private int oldInsureHistoryDays;
        private int experienceYears;
        private string countryName;

        private int attachmentCount;

        public CEmployeePlace EmployeePlace { get; set; }

        /// <summary>
        /// Exposes the place as an ID for binding: reading gives 0 when no place is set, and
        /// writing replaces the place with whatever Get returns for that ID.
        /// </summary>
        public int EmployeePlaceID
        {
            get
            {
                return EmployeePlace?.ID ?? 0;
            }
            set
            {
                EmployeePlace = Get<CEmployeePlace>(value);
            }
        }

        /// <summary>
        /// Follows the same pattern keyed by code: assigning looks the place up through
        /// CEmployeePlace.GetByCode, and the getter returns 0 when no place is set.
        /// </summary>
        public long EmployeePlaceCode
        {
            get
            {
                if (EmployeePlace == null)
                {
                    return 0;
                }
                return EmployeePlace.Code;
            }
            set
            {
                EmployeePlace = CEmployeePlace.GetByCode(value);

            }
        }
        /// <summary>
        /// Returns an empty string rather than null when there is no place or the place has no
        /// name.
        /// </summary>
        public string EmployeePlaceName
        {
            get
            {
                return EmployeePlace?.Name ?? "";
            }
        }

        public int OldInsureHistoryDays
        {
            get
            {
                return oldInsureHistoryDays;
            }
            set
            {
                oldInsureHistoryDays = value;
            }
        }

        public int EmployeeNo
        {
            get
            {
                return employeeNo;
            }
            set
            {
                employeeNo = value;
            }
        }

        /// <summary>
        /// Dates are kept as strings; StartDay, StartMonth, StartYear and the End counterparts
        /// slice them by position, taking the year from characters 0–3, the month from 5–6 and the
        /// day from the last two.
        /// </summary>
        public string StartDate
        {
            get
            {
                return startDate;
            }
            set
            {
                startDate = value;
            }
        }

        public string EndDate
        {
            get
            {
                return endDate;
            }
            set
            {
                endDate = value;
            }
        }

        public string ContractStartDate { get; set; }
        public string ContractEndDate { get; set; }

        public IPerson Person
        {
            get
            {
                return person;
            }
            set
            {
                person = value;
            }
        }


        /// <summary>
        /// Carries Loggable(false, false); New creates the set as a BindingSet, AddEmployeeCycle
        /// fills it, and OnGetX walks it.
        /// </summary>
        [Loggable(false, false)]
        public ISet<CEmployeeCycle> EmployeeCycles { get; set; }

        public CEmployeeGroup EmployeeGroup
        {
            get
            {
                return employeeGroup;
            }
            set
            {
                employeeGroup = value;
            }
        }

        public CAccountType AccountType
        {
            get
            {
                return accountType;
            }
            set
            {
                accountType = value;
            }
        }

        public string AccountNo
        {
            get
            {
                return accountNo;
            }
            set
            {
                accountNo = value;
            }
        }

        public string InsureNo
        {
            get
            {
                return insureNo;
            }
            set
            {
                insureNo = value;
            }
        }

        public string Comments { get; set; }

        public CEmployeeJob EmployeeJob
        {
            get
            {
                return employeeJob;
            }
            set
            {
                employeeJob = value;
            }
        }

        public int ExperienceYears
        {
            get
            {
                return experienceYears;
            }
            set
            {
                experienceYears = value;
            }
        }

        /// <summary>
        /// Delegates to the person, unlike CountryName, which is stored on the employee itself.
        /// </summary>
        public string PostalCode
        {
            get
            {
                return person.PostalCode;
            }
            set
            {
                person.PostalCode = value;
            }
        }

        public string CountryName
        {
            get
            {
                return countryName;
            }
            set
            {
                countryName = value;
            }
        }
        /// <summary>
        /// Each WageParam property below has an ID twin: reading gives 0 when the parameter is
        /// unset, and writing replaces the object with WageParam.Get(id).
        /// </summary>
        public WageParam Degree { get; set; }
        public int DegreeID
        {
            get { return Degree?.ID ?? 0; }
            set { Degree = WageParam.Get(value); }
        }
        public WageParam EmploymentType2 { get; set; }
        public int EmploymentType2ID
        {
            get { return EmploymentType2?.ID ?? 0; }
            set { EmploymentType2 = WageParam.Get(value); }
        }
        public WageParam ContractType { get; set; }
        public int ContractTypeID
        {
            get { return ContractType?.ID ?? 0; }
            set { ContractType = WageParam.Get(value); }
        }
        public WageParam EmployeeStatus { get; set; }
        public int EmployeeStatusID
        {
            get { return EmployeeStatus?.ID ?? 0; }
            set { EmployeeStatus = WageParam.Get(value); }
        }
        public WageParam Furniture { get; set; }
        public int FurnitureID
        {
            get { return Furniture?.ID ?? 0; }
            set { Furniture = WageParam.Get(value); }
        }
        public WageParam Vehicle { get; set; }
        public int VehicleID
        {
            get { return Vehicle?.ID ?? 0; }
            set { Vehicle = WageParam.Get(value); }
        }
        public WageParam WorkPlace { get; set; }
        public int WorkPlaceID
        {
            get { return WorkPlace?.ID ?? 0; }
            set { WorkPlace = WageParam.Get(value); }
        }
        public WageParam ExemptionType { get; set; }
        public int ExemptionTypeID
        {
            get { return ExemptionType?.ID ?? 0; }
            set { ExemptionType = WageParam.Get(value); }
        }

        public WageParam ServiceType2 { get; set; }
        public int ServiceType2ID
        {
            get { return ServiceType2?.ID ?? 0; }
            set { ServiceType2 = WageParam.Get(value); }
        }
        public WageParam EmploymentType3 { get; set; }
        public int EmploymentType3ID
        {
            get { return EmploymentType3?.ID ?? 0; }
            set { EmploymentType3 = WageParam.Get(value); }
        }

        public string RetirementDate { get; set; }

        public WageParam WorkPlace2 { get; set; }
        public int WorkPlace2ID
        {
            get { return WorkPlace2?.ID ?? 0; }
            set { WorkPlace2 = WageParam.Get(value); }
        }
        public WageParam Exception { get; set; }
        public int ExceptionID
        {
            get { return Exception?.ID ?? 0; }
            set { Exception = WageParam.Get(value); }
        }
        public WageParam CitizenshipCountry { get; set; }
        public int CitizenshipCountryID
        {
            get { return CitizenshipCountry?.ID ?? 0; }
            set { CitizenshipCountry = WageParam.Get(value); }
        }
        public WageParam ResidenceCountry { get; set; }
        public int ResidenceCountryID
        {
            get { return ResidenceCountry?.ID ?? 0; }
            set { ResidenceCountry = WageParam.Get(value); }
        }
        /// <summary>
        /// Has no ID twin. New sets it from the InsuranceTypes list, and the two properties that
        /// follow read it.
        /// </summary>
        public WageParam InsuranceType { get; set; }
        /// <summary>
        /// Returns the parameter's Index, falling back to 2 when no insurance type is set;
        /// ValidateTax2 and ValidateTax3 compare this code with 4.
        /// </summary>
        public int InsuranceTypeCode
        {
            get { return InsuranceType?.Index ?? 2; }
        }
        /// <summary>
        /// Yields the type's Value only when the code is 4; any other code, or a null Value, gives
        /// an empty string.
        /// </summary>
        public string InsuranceTypeTitle
        {
            get
            {
                if (InsuranceTypeCode != 4)
                    return "";
                else
                    return InsuranceType?.Value ?? "";
            }
        }

        public int AccountTypeID
        {
            get
            {
                return AccountType?.ID ?? 0;
            }
            set
            {
                AccountType = Get<CAccountType>(value);
            }
        }
        /// <summary>
        /// Returns an empty string instead of null when no account type is set.
        /// </summary>
        public string AccountTypeTitle
        {
            get
            {
                if (AccountType != null)
                    return AccountType.Title;
                else
                    return "";
            }
        }
        public int EmployeeJobID
        {
            get
            {
                return EmployeeJob?.ID ?? 0;
            }
            set
            {
                EmployeeJob = Get<CEmployeeJob>(value);
            }
        }
        /// <summary>
        /// Unlike the title properties, this getter returns null rather than an empty string when
        /// no job is set; setting it looks the job up by code.
        /// </summary>
        public string EmployeeJobCode
        {
            get
            {
                return EmployeeJob?.Code;
            }
            set
            {
                EmployeeJob = CEmployeeJob.GetByCode(value);
            }
        }
        public int EmployeeGroupID
        {
            get
            {
                return EmployeeGroup?.ID ?? 0;
            }
            set
            {
                EmployeeGroup = Get<CEmployeeGroup>(value);
            }
        }
        public string EmployeeJobText
        {
            get
            {
                return EmployeeJob?.Title ?? "";
            }
        }
        public string EmployeeGroupTitle
        {
            get
            {
                return EmployeeGroup?.Title ?? "";
            }
        }
        /// <summary>
        /// Sets the back reference before adding, so both sides of the relation agree.
        /// EmployeeCycles must already exist, as New ensures.
        /// </summary>
        public void AddEmployeeCycle(CEmployeeCycle xEmployeeCycle)
        {
            xEmployeeCycle.Employee = this;
            EmployeeCycles.Add(xEmployeeCycle);
        }
        /// <summary>
        /// Appends this employee's ID to the condition and returns the matching documents sorted by
        /// DocDate.
        /// </summary>
        public IList<CEmployeeDoc> GetDocs()
        {
            return GetList<CEmployeeDoc>("{0}.Employee = " + this.ID + " order by {0}.DocDate");
        }
        /// <summary>
        /// Hides the base New and returns an unsaved employee with defaults. When no person is
        /// passed, a new real person is created. Person comes first in the initializer because Sex
        /// and Foreign, which are assigned after it, write through to the person. The lookups are
        /// fetched by list name and index, and the group comes from the current wage cycle; it
        /// stays null when there is no current wage cycle.
        /// </summary>
        public static new CEmployee New(IPerson person = null)
        {
            var p = new CEmployee
            {
                Person = person ?? CPerson.New(EPersonType.Real),
                Sex = EGender.Male,
                Foreign = false,
                CitizenshipCountry = WageParam.Get("Countries", 103),
                ResidenceCountry = WageParam.Get("Countries", 103),
                ExemptionType = WageParam.Get("ExemptionType", 1),
                ServiceType2 = WageParam.Get("ServiceTypes2", 13),
                EmploymentType3 = WageParam.Get("EmploymentTypes3", 1),
                WorkPlace2 = WageParam.Get("WorkPlaces2", 1),
                Exception = WageParam.Get("Exceptions", 1),
                Vehicle = WageParam.Get("Vehicles", 1),
                Furniture = WageParam.Get("Furnitures", 1),
                InsuranceType = WageParam.Get("InsuranceTypes", 2),
                EmployeeGroup = CHumanMgr.Instance().CurrentWageCycle?.EmployeeGroup,
                EmployeeCycles = new BindingSet<CEmployeeCycle>()
            };
            return p;
        }
        public string Address
        {
            get
            {
                return person.Address;
            }
            set
            {
                person.Address = value;
            }
        }
        public string State
        {
            get
            {
                return person.State;
            }
            set
            {
                person.State = value;
            }
        }
        public string City
        {
            get
            {
                return person.City;
            }
            set
            {
                person.City = value;
            }
        }
        public string Email
        {
            get
            {
                return person.Email;
            }
            set
            {
                person.Email = value;
            }
        }
        public EGender Sex
        {
            get
            {
                return person.Gender;
            }
            set
            {
                person.Gender = value;
            }
        }
        public string Fax
        {
            get
            {
                return person.Fax;
            }
            set
            {
                person.Fax = value;
            }
        }
        public string Tel
        {
            get
            {
                return person.Tel;
            }
            set
            {
                person.Tel = value;
            }
        }
        public string TelCode
        {
            get
            {
                return Person.TelCode;
            }
            set
            {
                Person.TelCode = value;
            }
        }
        public string Mobile
        {
            get
            {
                return person.Mobile;
            }
            set
            {
                person.Mobile = value;
            }
        }

        /// <summary>
        /// The setter discards its value, so Name always reflects the person and cannot be changed
        /// through the employee.
        /// </summary>
        public string Name
        {
            get
            {
                return person.Name;
            }
            set
            {

            }
        }

        /// <summary>
        /// As with Name and FullAddress, the empty setter ignores assignments and leaves the
        /// person's value in force.
        /// </summary>
        public bool IsReal
        {
            get
            {
                return Person.IsReal;
            }
            set
            {
            }
        }
        public string PersonTypeTitle
        {
            get
            {
                if (Person != null)
                    return Person.PersonTypeTitle;
                else
                    return "";
            }
        }

        public string FullAddress
        {
            get
            {
                return Person.FullAddress;
            }
            set
            {
            }
        }
        /// <summary>
        /// Trim removes the joining space when one part is empty; for example, LName "A" with an
        /// empty FName gives "A" rather than "A ".
        /// </summary>
        public string LNameFName
        {
            get
            {
                return (LName + " " + FName).Trim();
            }
        }
        public string Title
        {
            get
            {
                return person.Title;
            }
            set
            {
                person.Title = value;
            }
        }
        public string FName
        {
            get
            {
                return person.FName;
            }
            set
            {
                person.FName = value;
            }
        }
        public string LName
        {
            get
            {
                return person.LName;
            }
            set
            {
                person.LName = value;
            }
        }

        public string BirthDate
        {
            get
            {
                return person.BirthDate;
            }
            set
            {
                person.BirthDate = value;
            }
        }
        public string BirthPlace
        {
            get
            {
                return person.BirthPlace;
            }
            set
            {
                person.BirthPlace = value;
            }
        }
        public string DadName
        {
            get
            {
                return person.DadName;
            }
            set
            {
                person.DadName = value;
            }
        }
        public string EconomicalCode
        {
            get
            {
                return person.EconomicalCode;
            }
            set
            {
                person.EconomicalCode = value;
            }
        }
        public string SSN
        {
            get
            {
                return person.SSN;
            }
            set
            {
                person.SSN = value;
            }
        }

        public int SSNLen
        {
            get
            {
                return person.SSNLen;
            }
        }
        public string SSNTitle
        {
            get
            {
                return person.SSNTitle;
            }
        }
        public string SSNTitleBrf
        {
            get
            {
                return person.SSNTitleBrf;
            }
        }

        public string IdNo
        {
            get
            {
                return person.IdNo;
            }
            set
            {
                person.IdNo = value;
            }
        }
        public CSubSb SubSb
        {
            get
            {
                return person.SubSb;
            }
            set
            {
                person.SubSb = value;
            }
        }
        /// <summary>
        /// Returns 0 when no SubSb is set. Setting it looks the SubSb up by code and stores it on
        /// the person through SubSb.
        /// </summary>
        public long SubSbCode
        {
            get
            {
                return SubSb?.Code ?? 0;
            }
            set
            {
                SubSb = CSubSb.GetByCode(value);
            }
        }

        /// <summary>
        /// Returns null, not an empty string, when no SubSb is set.
        /// </summary>
        public string SubSbName
        {
            get
            {
                return SubSb?.Name;
            }
        }
        /// <summary>
        /// Unlike most person-backed properties, this one guards against a null person: reading
        /// gives 0 and writing is skipped.
        /// </summary>
        public int SubSbID
        {
            get
            {
                return Person?.SubSbID ?? 0;
            }
            set
            {
                if (Person != null)
                    Person.SubSbID = value;
            }
        }

        public bool Foreign
        {
            get
            {
                return person.Foreign;
            }
            set
            {
                person.Foreign = value;
            }
        }
        public string RegisterPlace
        {
            get
            {
                return person.RegisterPlace;
            }
            set
            {
                person.RegisterPlace = value;
            }
        }

        /// <summary>
        /// Joins the number, FullName, a translated label and SubSbCode with " - " separators;
        /// SubSbCode shows 0 when no SubSb is set.
        /// </summary>
        public string EmployeeNoNameSubSb
        {
            get { return EmployeeNo.ToString().Trim() + " - " + FullName + " - " + "تفصيلي".Translate() + " : " + SubSbCode.ToString(); }
        }

        /// <summary>
        /// For example, number 15 with FName "A" and LName "B" gives "15-A B".
        /// </summary>
        public string EmployeeNoName
        {
            get { return EmployeeNo.ToString().Trim() + "-" + FullName; }
        }

        /// <summary>
        /// Unlike LNameFName, the result is not trimmed, so an empty part leaves a leading or
        /// trailing space.
        /// </summary>
        public string FullName
        {
            get { return FName + " " + LName; }
        }

        /// <summary>
        /// Takes the last two characters as the day. An empty StartDate yields 0 instead of being
        /// parsed.
        /// </summary>
        public int StartDay
        {
            get
            {
                if (StartDate.Empty())
                    return 0;
                else
                    return StartDate.Right(2).Val();
            }
        }
        /// <summary>
        /// Reads characters 5–6, so a non-empty StartDate needs at least seven characters for
        /// Substring to succeed.
        /// </summary>
        public int StartMonth
        {
            get
            {
                if (StartDate.Empty())
                    return 0;
                else
                    return StartDate.Substring(5, 2).Val();
            }
        }
        public int StartYear
        {
            get
            {
                if (StartDate.Empty())
                    return 0;
                else
                    return StartDate.Substring(0, 4).Val();
            }
        }
        /// <summary>
        /// Packs year and month into one comparable int; for example, year 1234 and month 7 give
        /// 123407, and an empty StartDate gives 0.
        /// </summary>
        public int StartYearMonth
        {
            get
            {
                return StartYear * 100 + StartMonth;
            }
        }


        public int EndDay
        {
            get
            {
                if (EndDate.Empty())
                    return 0;
                else
                    return EndDate.Right(2).Val();
            }
        }

        public int EndMonth
        {
            get
            {
                if (EndDate.Empty())
                    return 0;
                else
                    return EndDate.Substring(5, 2).Val();
            }
        }

        public int EndYear
        {
            get
            {
                if (EndDate.Empty())
                    return 0;
                else
                    return EndDate.Substring(0, 4).Val();
            }
        }

        /// <summary>
        /// Uses the same packing as StartYearMonth; the result is 0 while the employee has no end
        /// date.
        /// </summary>
        public int EndYearMonth
        {
            get
            {
                return EndYear * 100 + EndMonth;
            }
        }
        /// <summary>
        /// Asks whether another employee, one with a different ID, already has this number; 0 means
        /// unset and never counts as a duplicate. Because its own row is excluded, re-saving an
        /// existing employee does not trip the check.
        /// </summary>
        public bool ExistEmployeeNo()
        {
            if (EmployeeNo == 0)
                return false;
            return Exist<CEmployee>(Condition.Merge(Condition.MakeNumericNotEqual("{0}", ID, true),
                                                    Condition.MakeNumeric("{0}.EmployeeNo", EmployeeNo, true), true));
        }
        /// <summary>
        /// Applies the same own-ID exclusion to InsureNo; an empty number is never reported as a
        /// duplicate.
        /// </summary>
        public bool ExistInsureNo()
        {
            if (InsureNo.Empty())
                return false;
            return Exist<CEmployee>(Condition.Merge(Condition.MakeNumericNotEqual("{0}", ID, true),
                                                    Condition.Make("{0}.InsureNo", InsureNo), true));
        }
        /// <summary>
        /// The order matters. The two prompts run first and return without saving if the user
        /// declines. Validate may then throw before anything is written. checkSubSb reloads the
        /// SubSb and syncs the person, the base save writes the row, and only after that are the
        /// employee cycles checked, with the flag the other overload calls xFromCurrentMonth set to
        /// false.
        /// </summary>
        public override void Save(DBSession dbs)
        {
            // AccountNoExists and SubSbExists each open and close their own session, separate from
            // dbs.
            if (AccountNoExists() && !CMessengerMgr.Instance().ShowConfirm("شماره حساب بانکي متعلق به شخص ديگري است. ".Translate() + "با اين وجود اطلاعات ثبت شود؟".Translate()))
                return;

            if (SubSbExists() && !CMessengerMgr.Instance().ShowConfirm("حساب تفصيلي متعلق به شخص ديگري است. ".Translate() + "با اين وجود اطلاعات ثبت شود؟".Translate()))
                return;

            Validate(dbs);
            checkSubSb(dbs);
            base.Save(dbs);
            CHumanMgr.Instance().CheckEmployeeCycles(new CEmployee[] { this }, dbs, false);
        }

        /// <summary>
        /// Runs the flag-driven overload inside a session supplied by
        /// CalrenorOther.DoWithDBSession; unlike Save(DBSession), it shows no confirmation prompts.
        /// </summary>
        public void Save(bool xCheckEmployeeCycles, bool xCheckSubSb, bool xFromCurrentMonth = false, bool xIgnoreValidate = false)
        {
            CalrenorOther.DoWithDBSession(
                            (dbs) =>
                            {
                                Save(dbs, xCheckEmployeeCycles, xCheckSubSb, xFromCurrentMonth, xIgnoreValidate);
                            }
                        );
        }

        /// <summary>
        /// Each step can be switched off: xIgnoreValidate skips Validate, xCheckSubSb gates
        /// checkSubSb, and xCheckEmployeeCycles gates the cycle check. SaveBatch calls this
        /// overload with validation skipped and the cycle check off.
        /// </summary>
        public void Save(DBSession xDbs, bool xCheckEmployeeCycles, bool xCheckSubSb,
                         bool xFromCurrentMonth = false, bool xIgnoreValidate = false)
        {
            if (!xIgnoreValidate)
                Validate(xDbs);
            if (xCheckSubSb)
                checkSubSb(xDbs);
            base.Save(xDbs);
            if (xCheckEmployeeCycles)
                CHumanMgr.Instance().CheckEmployeeCycles(new CEmployee[] { this }, xDbs, xFromCurrentMonth);
        }

        /// <summary>
        /// Does nothing when there is no SubSb. An existing SubSb is reloaded through the given
        /// session, so the person holds that session's instance before UpdateCorrespondingSubSb
        /// runs; a new SubSb is passed on unchanged.
        /// </summary>
        private void checkSubSb(DBSession xDbs)
        {
            if (SubSb == null) return;
            if (!SubSb.IsNew)
                SubSb = (CSubSb)SubSb.Reload(xDbs);
            Person.UpdateCorrespondingSubSb(xDbs.Session);
        }


        /// <summary>
        /// Tests whether the employment span overlaps the range from xStartDate to xEndDate using
        /// string CompareTo, which relies on dates sharing one fixed-width layout. An empty EndDate
        /// counts as still employed, so such an employee matches any range that ends on or after
        /// StartDate, and one starting after xEndDate gives false.
        /// </summary>
        public bool HavingEmployeeCycle(string xStartDate, string xEndDate)
        {
            return (EndDate.Empty() || EndDate.CompareTo(xStartDate) >= 0) && !(StartDate.CompareTo(xEndDate) > 0);
        }

        /// <summary>
        /// Refuses deletion when any stored cycle of the employee belongs to a wage cycle that is
        /// not Editable, then applies the group membership check, and only after both passes calls
        /// the base Delete.
        /// </summary>
        public override int Delete()
        {
            // Queries the cycles by the Employee column instead of walking the in-memory
            // EmployeeCycles set.
            var qs = GetList<CEmployeeCycle>(Condition.MakeNumeric("{0}.Employee", ID, true));

            // A null list, or a cycle with no wage cycle, does not block deletion.
            if (qs?.Any(ec => ec.WageCycle != null && !ec.WageCycle.Editable) ?? false)
                throw new Exception("بدليل صدور سند حسابداري يا بسته بودن اطلاعات، شخص قابل حذف نيست");

            // The membership check applies only when a group with a user group is set, as in
            // Validate.
            if (EmployeeGroup?.UserGroup != null &&
                !AccessMgr.Instance().CurrentUser.IsMemberOf((EmployeeGroup.UserGroup)))
                throw new Exception("کاربر جاري عضو گروه ".Translate() + EmployeeGroup.Title + " نيست و اجازه حذف پرسنل گروه مذکور را ندارد".Translate());

            return base.Delete();
        }

        /// <summary>
        /// After the base work, passes the session to each employee cycle and skips null entries;
        /// EmployeeCycles itself must not be null here.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            foreach (var item in EmployeeCycles)
                item?.OnGetX(dbs);
        }

        /// <summary>
        /// Number 0 returns null without a query; otherwise the method returns what GetX yields for
        /// the matching EmployeeNo.
        /// </summary>
        public static CEmployee LoadByNo(int xEmployeeNo)
        {
            if (xEmployeeNo == 0)
                return null;

            return GetX<CEmployee>(Condition.MakeNumeric("{0}.EmployeeNo", xEmployeeNo, true));
        }

        public static async Task<CEmployee> LoadByNoAsync(int xEmployeeNo)
        {
            if (xEmployeeNo == 0)
                return null;

            return await GetXAsync<CEmployee>(Condition.MakeNumeric("{0}.EmployeeNo", xEmployeeNo, true));
        }


        public static CEmployee LoadByInsureNo(string xInsureNo)
        {
            if (xInsureNo.Empty())
                return null;
            CEmployee result = GetX<CEmployee>(Condition.Make("{0}.InsureNo",
                                                                    xInsureNo));
            return result;
        }

        /// <summary>
        /// Looks an employee up by SSN while ignoring leading zeros on both sides of the
        /// comparison.
        /// </summary>
        public static CEmployee LoadBySSN(string xSSN, bool xInCurrentMonth = false)
        {
            if (xSSN.Empty()) return null;
            // Parsing as Int64 drops leading zeros, so "0012345678" becomes "12345678"; non-digit
            // input makes Convert throw.
            xSSN = Convert.ToInt64(xSSN).ToString();
            // Strips leading zeros from the stored SSN in SQL: zeros become spaces, LTRIM removes
            // the leading ones, and the remaining spaces turn back into zeros, matching the
            // normalised input.
            string cnd = Condition.Make("REPLACE(LTRIM(REPLACE({0}.Person.SSN,'0',' ')),' ','0')", xSSN);
            // With xInCurrentMonth, the employee must also have a cycle in the current wage doc;
            // CurrentWageDoc has to be set for its ID to be read.
            if (xInCurrentMonth)
            {
                string cwdId = CHumanMgr.Instance().CurrentWageDoc.ID.ToString();
                cnd = Condition.Merge(cnd, "{0} in (select ec.Employee from CEmployeeCycle ec where ec.WageCycle.WageDoc.ID = " + cwdId + ")", true);
            }

            return GetX<CEmployee>(cnd);
        }
        public static IList<CEmployee> GetList()
        {
            return GetList<CEmployee>("order by {0}.EmployeeNo");
        }
        /// <summary>
        /// Filters on the alias eg, which is the left-joined EmployeeGroup in the base query, and
        /// merges that filter with the caller's condition; xGroup must not be null.
        /// </summary>
        public static IList<CEmployeeNoName> GetEmployeeNoNames(CEmployeeGroup xGroup, string xEmployeeCnd = null)
        {
            return GetEmployeeNoNames(Condition.Merge(
                                        xEmployeeCnd,
                                        Condition.MakeNumeric("eg", xGroup.ID, true),
                                        true));
        }
        /// <summary>
        /// Adds a no-end-date condition, treating a null or whitespace-only EndDate as empty, then
        /// delegates to the wage-cycle overload.
        /// </summary>
        public static IList<CEmployeeNoName> GetActiveEmployeeNoNames(CWageCycle xWageCycle, string xEmployeeCnd = null)
        {
            return GetEmployeeNoNames(xWageCycle,
                                      Condition.Merge("ltrim(isnull({0}.EndDate,''))=''",
                                                      xEmployeeCnd, true));
        }

        /// <summary>
        /// Keeps employees with at least one cycle in the given wage cycle, written as an exists
        /// subquery on CEmployeeCycle.
        /// </summary>
        public static IList<CEmployeeNoName> GetEmployeeNoNames(CWageCycle xWageCycle, string xEmployeeCnd = null)
        {
            return GetEmployeeNoNames(Condition.Merge(
                                        xEmployeeCnd,
                                        Condition.Exists<CEmployeeCycle>("{0}.Employee",
                                                                          Condition.MakeNumeric("{0}.WageCycle", xWageCycle.ID, true),
                                                                          "{0}", ""),
                                        true));
        }

        /// <summary>
        /// Projects ID, number, names and group title into CEmployeeNoName by alias. The left join
        /// keeps employees without a group, whose GroupTitle is null. The sort clause is appended
        /// to cnd, so cnd must be a bare condition with no ordering of its own.
        /// </summary>
        public static IList<CEmployeeNoName> GetEmployeeNoNames(string cnd = "")
        {
            var q = new QueryParam()
            {
                Select = @"{0}.ID as ID, {0}.EmployeeNo as EmployeeNo, {0}.Person.FName as FName, {0}.Person.LName as LName, 
                    eg.Title as GroupTitle",
                Join = " left join {0}.EmployeeGroup eg",
                Condition = cnd + " order by {0}.EmployeeNo",
                ResultTransformer = Transformers.AliasToBean<CEmployeeNoName>()
            };
            return GetList<CEmployeeNoName, CEmployee>(q);
        }

        /// <summary>
        /// Collects most problems as newline-separated messages and throws them together at the
        /// end. A few checks throw at once instead: an existing name for a new SubSb, and a missing
        /// or wrong-length account number. It also fills a missing EmployeeGroup from the current
        /// wage cycle as a side effect.
        /// </summary>
        public void Validate(DBSession dbs)
        {
            // mStr stays null while every check passes; the final null test decides whether to
            // throw.
            string mStr = null;
            string errSep = Environment.NewLine;
            if (EmployeeNo < 1)
                mStr += "كد پرسنلي نامشخص است" + errSep;

            // Filling the group here lets the user-group membership check further down see it; the
            // group stays null if there is no current wage cycle.
            if (EmployeeGroup == null)
                EmployeeGroup = CHumanMgr.Instance().CurrentWageCycle?.EmployeeGroup;

            if (!StartDate.ValidDate())
                mStr += "تاريخ شروع به كار نامعتبر است" + errSep;
            // Runs a database query on each call; rows with this employee's own ID are excluded.
            if (ExistEmployeeNo())
                mStr += "كد پرسنلي قبلا ثبت شده است" + errSep;

            if (FName.Empty())
                mStr += "نام نامشخص است" + errSep;
            if (LName.Empty())
                mStr += "نام خانوادگي نامشخص است" + errSep;
            if (DadName.Empty())
                mStr += "نام پدر نامشخص است" + errSep;

            // Foreign persons skip both SSN checks. The first check demands exactly ten digits;
            // the second defers to CBasePerson.ValidateSSN for a real person.
            if (!Foreign && !validatePersonId(SSN, 10, true))
                mStr += "كد ملي (ده رقمي) نامعتبر است" + errSep;
            if (!Foreign && !CBasePerson.ValidateSSN(SSN, EPersonType.Real))
                mStr += "كد ملي (ده رقمي) نامعتبر است" + errSep;
            if (IdNo.Empty())
                mStr += "شماره شناسنامه نامشخص است" + errSep;
            if (BirthDate.Empty())
                mStr += "تاريخ تولد نامشخص است" + errSep;
            if (BirthPlace.Empty())
                mStr += "محل تولد نامشخص است" + errSep;
            if (Address.Empty())
                mStr += "آدرس نامشخص است" + errSep;

            // InsureNo may be empty, because xCheckEmpty is false, but a value that is present
            // must be exactly eight digits.
            if (!validatePersonId(InsureNo, 8, false))
                mStr += "شماره بيمه (هشت رقمي) نامعتبر است" + errSep;

            // Requires a SubSb only when the human manager's RequireEmployeeSubSb setting is on.
            if (CHumanMgr.Instance().RequireEmployeeSubSb && SubSb == null)
                mStr += "حساب تفصيلي نامشخص است";

            if (SubSb != null)
            {
                if (!SubSb.IsLeaf)
                    mStr += "حساب تفصيلي نامعتبر است" + errSep;
                // For a SubSb that is not yet saved, any existing CSubSb with the employee's Name
                // stops the save at once. Single quotes in the name are doubled before it goes
                // into the query text.
                if (SubSb.IsNew && Convert.ToInt32(dbs.GetFirstResult("Select s.ID From CSubSb s Where s.Name='" + Name?.Replace("'", "''") + "'")) > 0)
                    throw new Exception("تفصيلي با نام " + Name + " موجود است");
            }
            // Choosing an account type requires an account number. When the type has
            // CheckAccountLength set, the number must also match its Length; for example, Length
            // 13 rejects a 12-character number.
            if (AccountType != null && AccountNo.Empty())
                throw new Exception("شماره حساب بانکي وارد نشده است");
            if (AccountType != null && !(AccountNo.Empty()) && AccountType.CheckAccountLength && AccountNo.Length != AccountType.Length)
                throw new Exception("شماره حساب بانکي (" + AccountType.Length + " رقمي) نامعتبر است");

            if (ExistInsureNo())
                mStr += "شماره بيمه قبلا ثبت شده است" + errSep;

            // With an end date, looks for CWageDue entries after the year and month parsed from
            // characters 0–3 and 5–6 of EndDate, and rejects the end date while any exist.
            if (!EndDate.Empty() && CWageDue.ExistDueAfter(ID, EndDate.Substring(0, 4).Val(), EndDate.Substring(5, 2).Val()))
                mStr += "اقساط وام بعد از تاريخ پايان كار يافت شد. ابتدا اقساط را حذف كنيد" + errSep;

            // Rejects the record when the group has a UserGroup of which the current user is not a
            // member.
            if (EmployeeGroup?.UserGroup != null &&
                !AccessMgr.Instance().CurrentUser.IsMemberOf((EmployeeGroup.UserGroup)))
                mStr += "کاربر جاري عضو گروه " + EmployeeGroup.Title + " نيست و اجازه ثبت پرسنل گروه مذکور را ندارد" + errSep;
            // Only a non-empty email is passed to IsValidEmail.
            if (!Email.Empty() && !IsValidEmail(Email))
                mStr += "آدرس ايميل نامعتبر است" + errSep;
            // Emptiness is decided by PostalCode.Empty(true), and only a non-empty code reaches
            // the person's ValidatePostalCode.
            if (!PostalCode.Empty(true) && !Person.ValidatePostalCode())
                mStr += "کد پستي داده شده معتبر نمي باشد".Translate() + errSep;
            if (mStr != null)
                throw new Exception(mStr);
        }
        /// <summary>
        /// Treats any exception from the MailAddress constructor as invalid, so null, empty and
        /// malformed strings all return false.
        /// </summary>
        public static bool IsValidEmail(string email)
        {
            try
            {
                MailAddress emailAddress = new MailAddress(email);
                return true;
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Runs apart from Validate, and no Save overload calls it. It checks the SSN, the
        /// insurance-type title and a set of required lookups, and throws all failing messages
        /// together.
        /// </summary>
        public void ValidateTax2()
        {
            string mStr = null;
            string errSep = Environment.NewLine;
            if (!Foreign && !validatePersonId(SSN, 10, true))
                mStr += "كد ملي (ده رقمي) نامعتبر است" + errSep;
            if (!Foreign && !CBasePerson.ValidateSSN(SSN, EPersonType.Real))
                mStr += "كد ملي (ده رقمي) نامعتبر است" + errSep;

            // Code 4 with a title that CalrenorEqual finds equal to the rejected word fails.
            // Because InsuranceTypeCode falls back to 2, an unset insurance type passes this
            // check.
            if (InsuranceTypeCode == 4 && InsuranceTypeTitle.CalrenorEqual("ساير", true))
                mStr += "نوع بيمه با كد 4 عنوان معتبر نياز دارد و كلمه ساير مورد پذيرش نمي باشد" + errSep;

            if (Degree == null)
                mStr += "مدرک تحصيلي نامشخص است" + errSep;
            if (EmploymentType2 == null)
                mStr += "نوع استخدام نامشخص است" + errSep;
            if (EmployeePlace == null)
                mStr += "محل خدمت نامشخص است" + errSep;
            if (ContractType == null)
                mStr += "نوع قرارداد نامشخص است" + errSep;
            if (EmployeeStatus == null)
                mStr += "وضعيت کارمند نامشخص است" + errSep;
            if (Furniture == null)
                mStr += "وضعيت مسکن نامشخص است" + errSep;
            if (Vehicle == null)
                mStr += "وضعيت وسيله نقليه نامشخص است" + errSep;

            if (mStr != null)
                throw new Exception(mStr);
        }
        /// <summary>
        /// Works like ValidateTax2 but requires BirthDate and a different set of lookups; it checks
        /// neither the SSN nor EmployeePlace.
        /// </summary>
        public void ValidateTax3()
        {
            string mStr = null;
            string errSep = Environment.NewLine;
            if (BirthDate.Empty())
                mStr += "تاريخ تولد نامشخص است" + errSep;
            if (InsuranceTypeCode == 4 && InsuranceTypeTitle.CalrenorEqual("ساير", true))
                mStr += "نوع بيمه با كد 4 عنوان معتبر نياز دارد و كلمه ساير مورد پذيرش نمي باشد" + errSep;

            if (Degree == null)
                mStr += "مدرک تحصيلي نامشخص است" + errSep;
            if (ExemptionType == null)
                mStr += "نوع معافيت نامشخص است" + errSep;
            if (CitizenshipCountry == null)
                mStr += "کشور محل تابعيت نامشخص است" + errSep;
            if (ResidenceCountry == null)
                mStr += "کشور محل زندگي نامشخص است" + errSep;
            if (ServiceType2 == null)
                mStr += "رسته نامشخص است" + errSep;
            if (EmploymentType3 == null)
                mStr += "نوع استخدام نامشخص است" + errSep;
            if (WorkPlace2 == null)
                mStr += "وضعيت محل خدمت نامشخص است" + errSep;
            if (Furniture == null)
                mStr += "وضعيت مسکن نامشخص است" + errSep;
            if (Vehicle == null)
                mStr += "وضعيت وسيله نقليه نامشخص است" + errSep;

            if (mStr != null)
                throw new Exception(mStr);
        }


        /// <summary>
        /// Returns true for an empty value unless xCheckEmpty is set. Otherwise the value needs
        /// exactly xLen characters, each a digit by Char.IsDigit, which also accepts non-ASCII
        /// decimal digits. For example, ("12345678", 8, false) is true, ("1234567", 8, false) is
        /// false, and ("", 8, false) is true.
        /// </summary>
        private bool validatePersonId(string xSt, int xLen, bool xCheckEmpty)
        {
            if (xCheckEmpty && xSt.Empty())
                return false;
            if (!xSt.Empty())
            {
                if (xSt.Length != xLen)
                    return false;
                foreach (char item in xSt.ToCharArray())
                {
                    if (!Char.IsDigit(item))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The doubled braces come out of string.Format as {0}, keeping the alias placeholder for
        /// GetXList while ID is filled in; the newest debts come first.
        /// </summary>
        public IList<CWageDebt> GetDebts()
        {
            return GetXList<CWageDebt>(string.Format("{{0}}.Employee = {0} order by {{0}}.ID desc", ID));
        }

        /// <summary>
        /// Counts other employees, those with a different ID, that share the account number, using
        /// a separate session that the method closes itself. An empty number returns false without
        /// a query, and quotes are doubled before the number is inserted.
        /// </summary>
        public bool AccountNoExists()
        {
            var dbs = new DBSession(false, true);
            bool result = (!(AccountNo.Empty())) ? (Convert.ToInt32(dbs.GetFirstResult("select Count(e.ID) from CEmployee e where e.AccountNo='" + AccountNo.Replace("'", "''") + "' and e.ID <> " + ID)) > 0) : false;
            dbs.Close();
            return result;
        }

        /// <summary>
        /// Counts other employees whose person points to the same SubSb ID; with no SubSb the
        /// result is false without a query.
        /// </summary>
        public bool SubSbExists()
        {
            var dbs = new DBSession(false, true);
            bool result = (SubSb != null) ? (Convert.ToInt32(dbs.GetFirstResult("select Count(e.ID) from CEmployee e where e.Person.SubSb.ID=" + SubSb.ID + " and e.ID <> " + ID)) > 0) : false;
            dbs.Close();
            return result;
        }

        /// <summary>
        /// Returns null for a null wage cycle; otherwise returns the first matching cycle from a
        /// fresh session, which is closed before the method returns.
        /// </summary>
        public CEmployeeCycle GetEmployeeCycle(CWageCycle xWagecycle)
        {
            if (xWagecycle == null)
                return null;
            var dbs = new DBSession(false, true);
            // The query uses the passed wage cycle.
            var employeeCycle = (CEmployeeCycle)dbs.GetFirstResult("from CEmployeeCycle ec where ec.Employee.ID = " + ID + " and ec.WageCycle.ID = " + xWagecycle.ID);
            dbs.Close();
            return employeeCycle;
        }

        /// <summary>
        /// These ILoggable members file employee log entries under a fixed system code, date them
        /// by StartDate and number them by EmployeeNo.
        /// </summary>
        public virtual string LogSystem
        {
            get
            {
                return "WAGE";
            }
        }

        public virtual string LogDocTitle
        {
            get
            {
                return "پرسنل";
            }
        }

        public string LogDocDate
        {
            get
            {
                return StartDate;
            }
        }

        public virtual long LogDocNo
        {
            get
            {
                return EmployeeNo;
            }
        }

        /// <summary>
        /// Uses the person's Title as the log description.
        /// </summary>
        public override string LogDescription
        {
            get
            {
                return this.Title;
            }
        }
        public int AttachmentCount
        {
            get
            {
                return attachmentCount;
            }
            set
            {
                attachmentCount = value;
            }
        }

        public string DocDescription
        {
            get { return Name; }
        }

        /// <summary>
        /// Attachments can be changed only on saved employees that are not system objects.
        /// </summary>
        public bool ModifiableAttachments
        {
            get { return !IsSystemObj && !IsNew; }
        }
        public EHCForoushandeType1Code HCForoushandeType1Code
        {
            get
            {
                return Person.HCForoushandeType1Code;
            }
            set
            {
                Person.HCForoushandeType1Code = value;
            }
        }
        public EHCKharidarType1Code HCKharidarType1Code
        {
            get
            {
                return Person.HCKharidarType1Code;
            }
            set
            {
                Person.HCKharidarType1Code = value;
            }
        }

        /// <summary>
        /// Sorts the in-memory cycles by their wage doc's YearMonth. If that throws, for example
        /// because a cycle has no wage cycle or the set is null, a saved employee falls back to a
        /// query of its stored cycles, and an unsaved one gets null.
        /// </summary>
        public IList<CEmployeeCycle> GetSortedEmployeeCycles()
        {
            IList<CEmployeeCycle> resultEmployeeCycles = null;
            try
            {
                resultEmployeeCycles = EmployeeCycles.OrderBy(x => x.WageCycle.WageDoc.YearMonth).ToList();
            }
            catch (Exception ex)
            {
                // The fallback query carries no ordering, so the list comes back in whatever order
                // the query returns.
                if (!IsNew)
                {
                    resultEmployeeCycles = GetList<CEmployeeCycle>(Condition.MakeNumeric("{0}.Employee", ID, true));
                }
            }

            return resultEmployeeCycles;
        }

        /// <summary>
        /// Sums Amount over this employee's CWageDue rows whose EmployeeCycle is null, filtered by
        /// debt title code; when no rows match, the null sum becomes 0.
        /// </summary>
        public double GetDebtsRemain(long xDebtTitleCode = 0)
        {
            var q = new QueryParam()
            {
                Select = "sum({0}.Amount)",
                Condition = Condition.Merge(
                                Condition.MakeNumeric("{0}.Debt.Employee", this.ID, true),
                                "{0}.EmployeeCycle is null",
                                Condition.MakeNumeric("{0}.Debt.DebtTitle.Code", xDebtTitleCode, true))
            };
            return Get<double?, CWageDue>(q) ?? 0;
        }
        /// <summary>
        /// Unlike GetDebtsRemain, counts every due for this employee and title code, whether or not
        /// it is tied to a cycle.
        /// </summary>
        public long GetDebtsCount(long xDebtTitleCode = 0)
        {
            var q = new QueryParam()
            {
                Select = "count(*)",
                Condition = Condition.Merge(
                                Condition.MakeNumeric("{0}.Debt.Employee", this.ID, true),
                                Condition.MakeNumeric("{0}.Debt.DebtTitle.Code", xDebtTitleCode, true), true)
            };
            return Get<long?, CWageDue>(q) ?? 0;
        }

        /// <summary>
        /// Saves each employee through one session and commits only after the loop. Optional
        /// prompts cover a shared account number, a shared SubSb and the email spelling; declining
        /// a prompt skips that employee. On failure, the rethrown exception carries Index and ID in
        /// Data. The method returns the input list, skipped entries included.
        /// </summary>
        public static IList<CEmployee> SaveBatch(IList<CEmployee> xEmployees, bool xHasAccountNo, bool xHasSubsbCol, bool xHasEmailCol, string xConditionTitle = "")
        {
            // A null or empty list is treated as an error, not as a no-op.
            if (xEmployees is null || xEmployees.Count == 0)
                throw new Exception("پرسنل وجود ندارد");
            var dbs = new DBSession(false, true);
            int employeeIndex = 0;
            CEmployee employee = null;
            try
            {
                foreach (var item in xEmployees)
                {
                    employee = item;
                    // Declining leaves this employee unsaved and continues with the next one.
                    if (xHasAccountNo && employee.AccountNoExists() && !CMessengerMgr.Instance().ShowConfirm($"شماره حساب بانکي ${employee.AccountNo} متعلق به شخص ديگري است. با اين وجود اطلاعات {employee.EmployeeNo} {employee.Name} ثبت شود؟"))
                        continue;
                    if (xHasSubsbCol && employee.SubSbExists() && !CMessengerMgr.Instance().ShowConfirm($"حساب تفصيلي {employee.SubSb.Code} متعلق به شخص ديگري است. با اين وجود اطلاعات {employee.EmployeeNo} {employee.Name} ثبت شود؟"))
                        continue;
                    // Checks the email with the string extension ValidateEmail rather than
                    // IsValidEmail, and only when the email column is present.
                    if (xHasEmailCol && !employee.Email.ValidateEmail(true, true) && !CMessengerMgr.Instance().ShowConfirm($"املاي ايميل صحيح نيست با اين حال اطلاعات {employee.EmployeeNo} {employee.Name} ثبت شود؟"))
                        continue;
                    // Passes no cycle check, a SubSb sync only when the SubSb column is present,
                    // xFromCurrentMonth false and validation skipped.
                    employee.Save(dbs, false, xHasSubsbCol, false, true);
                    // Counts only saved employees, so Index in the error data is the number saved
                    // before the failure, not the list position; for example, skipping the first
                    // employee and failing on the third gives Index 1.
                    employeeIndex++;
                }
                // Nothing is committed until every employee in the list has been processed.
                dbs.Commit();
                Log.AddLog("WAGE", "پرسنل".Translate(), null, null, xConditionTitle, "تغييرات مستقيم در اطلاعات پرسنل".Translate());
            }
            catch (Exception e)
            {
                // Wraps the original message and records Index and ID in Data; ID falls back to 0
                // when employee is null.
                throw new Exception("ثبت اطلاعات پرسنل با خطا مواجه شد \n " + e.Message) { Data = { { "Index", employeeIndex }, { "ID", employee?.ID ?? 0 } } };
            }
            finally
            {
                // Closes the session only while it is still open.
                if (dbs.Session.IsOpen)
                    dbs.Close();
            }

            // Returns the same list object that was passed in, including employees that were
            // skipped.
            return xEmployees;
        }
    }
}
