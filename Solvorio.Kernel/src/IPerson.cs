/*
 * Describes a person record that can be real or legal. It carries identity and registration data,
 * managers' names and phones, up to four titled addresses, contact numbers, a location, bank
 * numbers and tax-related codes. The person is tied to a SubSb and an application user, which
 * UpdateCorrespondingSubSb and UpdateCorrespondingUser refresh within an NHibernate session, the
 * latter for a given CRole. Checks such as ValidateSSN, ValidatePostalCode and ValidateEconomyCode
 * return bool, and ErrorText sits beside ResetErrorText and AddErrorText.
 */
using Solvorio.AccessControl;
using Solvorio.Common;
using Solvorio.Tree;
using NHibernate.Classic;

namespace Solvorio.Kernel
{
    /// <summary>
    /// Inheriting NHibernate.Classic.ILifecycle means an implementation receives NHibernate's save,
    /// update, delete and load callbacks. The attribute gives two Persian labels.
    /// </summary>
    [TagDescription("شخص", "اشخاص")]
    public interface IPerson : ITreeBiz, IPersistable, IBizObject, IAttachmentMaster, ILifecycle, ICurrencyable, ILoggable
    {
        bool ShowBaseName { get; set; }
        EPersonType PersonType { get; set; }
        long Code { get; set; }
        string Comments { get; set; }
        string FName { get; set; }
        string LName { get; set; }
        string DadName { get; set; }
        string Title { get; set; }
        string BirthDate { get; set; }
        string BirthPlace { get; set; }
        EGender Gender { get; set; }
        string IdNo { get; set; }
        string RegisterPlace { get; set; }
        string CompanyName { get; set; }
        EOrgType OrgType { get; set; }
        string RegisterNo { get; set; }
        string RegisterDate { get; set; }
        string Activity { get; set; }
        string ChiefName { get; set; }
        string ChiefTel { get; set; }
        string CommercialManagerName { get; set; }
        string CommercialManagerTel { get; set; }
        string CommercialManagerSSN { get; set; }
        string OperationManagerName { get; set; }
        string OperationManagerTel { get; set; }
        string FinancialManagerName { get; set; }
        string FinancialManagerTel { get; set; }
        string LoginName { get; set; }
        CAppUser User { get; set; }
        bool ValidatePostalCode();
        bool SetAdderss(string Address);
        /// <summary>
        /// The four address slots, Address and Address1 to Address3, each have a settable title and
        /// a read-only WithTitle form that combines the two.
        /// </summary>
        string Address { get; set; }
        string AddressTitle { get; set; }
        string AddressWithTitle { get; }
        string Address1 { get; set; }
        string Address1Title { get; set; }
        string Address1WithTitle { get; }
        string Address2 { get; set; }
        string Address2Title { get; set; }
        string Address2WithTitle { get; }
        string Address3 { get; set; }
        string Address3Title { get; set; }
        string Address3WithTitle { get; }
        string City { get; set; }
        string Email { get; set; }
        string Fax { get; set; }
        string EconomicalCode { get; set; }
        /// <summary>
        /// The SSN comes with read-only titles, a required length in SSNLen and ZeroSSN, which
        /// ValidateSSN can ignore when passed true.
        /// </summary>
        string SSN { get; set; }
        string SSNTitle { get; }
        string SSNTitleBrf { get; }
        int SSNLen { get; }
        string ZeroSSN { get; }
        string Name { get; set; }
        bool IsReal { get; set; }
        bool IsLegal { get; set; }
        string PersonTypeTitle { get; }
        string FullAddress { get; set; }
        bool Foreign { get; set; }
        bool JointVenture { get; set; }
        bool HasTaxGov { get; set; }
        /// <summary>
        /// HasLocation is a separate settable flag, so it is not derived from the Latitude and
        /// Longitude values.
        /// </summary>
        double Latitude { get; set; }
        double Longitude { get; set; }
        bool HasLocation { get; set; }
        string Mobile { get; set; }
        string Mobile2 { get; set; }
        string PostalCode { get; set; }
        string State { get; set; }
        /// <summary>
        /// The SubSb is reachable as an object, as a read-only name and as a settable integer ID.
        /// </summary>
        CSubSb SubSb { get; set; }
		string SubSbName { get; }
		int SubSbID { get; set; }
        string Tel { get; set; }
        string TelCode { get; set; }
        EHCForoushandeType1Code HCForoushandeType1Code { get; set; }
        EHCKharidarType1Code HCKharidarType1Code { get; set; }
        string SubscriptionNo { get; set; }
        string BranchNo { get; set; }
        string AccountNo { get; set; }
        string BDCNO { get; set; }
        string IBNO { get; set; }
        string ErrorText { get; set; }
        void ResetErrorText();
        void AddErrorText(string text);
        void UpdateCorrespondingSubSb(NHibernate.ISession s);
        void UpdateCorrespondingUser(NHibernate.ISession s, CRole role);
        bool ValidateSSN(bool ignoreZeroSSN = false);
        bool ValidateEconomyCode();
        /// <summary>
        /// GetRemain has the same optional condition parameter as IGenericAccount.GetRemain, while
        /// RemainAmount takes none.
        /// </summary>
        double RemainAmount { get; }
        double GetRemain(string cnd = null);
        string Tags { get; set; }
    }
}
