/*
 * Receives a customer or supplier record from the client for saving, as a JSON body bound to these
 * properties by the exact keys given in JsonPropertyName. Value-type members that the body omits
 * keep false, 0 or the enum's zero value. Only Comments, DeliveryAddress and DiscountPercent are
 * marked nullable. The Range bounds take effect only when DataAnnotations validation runs, for
 * instance during model binding, and not during deserialization itself.
 */
using Solvorio.Kernel;
using Solvorio.Market;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Person
{
    public class SavePersonDTO : CalrenorDTO
    {
        /// <summary>
        /// Code is a 64-bit number, and sending it quoted fails under default number handling.
        /// </summary>
        [JsonPropertyName("Code")]
        public long Code { get; set; }
        [JsonPropertyName("Comments")]
        public string? Comments { get; set; }
        [JsonPropertyName("ParentID")]
        public int ParentID { get; set; }
        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }
        [JsonPropertyName("IsLeaf")]
        public bool IsLeaf { get; set; }
        [JsonPropertyName("PersonType")]
        public EPersonType PersonType { get; set; }
        /// <summary>
        /// SubSb is declared as CalrenorDTO, so only that type's members are bound, and any extra
        /// fields of a richer node sent by the client are ignored.
        /// </summary>
        [JsonPropertyName("SubSb")]
        public CalrenorDTO SubSb { get; set; }
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        /// <summary>
        /// Foreign is a plain bool: a missing key saves as false, and a JSON null fails
        /// deserialization instead of yielding a third state.
        /// </summary>
        [JsonPropertyName("Foreign")]
        public bool Foreign { get; set; }
        [JsonPropertyName("FName")]
        public string FName { get; set; }
        [JsonPropertyName("LName")]
        public string LName { get; set; }
        [JsonPropertyName("CompanyName")]
        public string CompanyName { get; set; }
        [JsonPropertyName("City")]
        public string City { get; set; }
        [JsonPropertyName("RegisterNo")]
        public string RegisterNo { get; set; }
        [JsonPropertyName("BranchNo")]
        public string BranchNo { get; set; }
        [JsonPropertyName("State")]
        public string State { get; set; }
        [JsonPropertyName("Tel")]
        public string Tel { get; set; }
        [JsonPropertyName("Fax")]
        public string Fax { get; set; }
        [JsonPropertyName("SSN")]
        public string SSN { get; set; }
        [JsonPropertyName("Mobile")]
        public string Mobile { get; set; }
        [JsonPropertyName("Email")]
        public string Email { get; set; }
        [JsonPropertyName("PostalCode")]
        public string PostalCode { get; set; }
        [JsonPropertyName("Address")]
        public string Address { get; set; }
        [JsonPropertyName("WorkTypeID")]
        public int WorkTypeID { get; set; }
        [JsonPropertyName("EconomicalCode")]
        public string EconomicalCode { get; set; }
        [JsonPropertyName("AccountNo")]
        public string AccountNo { get; set; }
        /// <summary>
        /// Neither code is nullable, so an absent key leaves the enum's zero value, and a JSON null
        /// for either code fails deserialization.
        /// </summary>
        [JsonPropertyName("HCForoushandeType1Code")]
        public EHCForoushandeType1Code HCForoushandeType1Code { get; set; }
        [JsonPropertyName("HCKharidarType1Code")]
        public EHCKharidarType1Code HCKharidarType1Code { get; set; }
        [JsonPropertyName("DeliveryAddress")]
        public string? DeliveryAddress { get; set; }
        [JsonPropertyName("CreditAmount")]
        public double CreditAmount { get; set; }
        /// <summary>
        /// The discount arrives as text. RangeAttribute converts it to a number before testing the
        /// inclusive 0.0 to 100.0 bounds, so "150" fails validation.
        /// </summary>
        [JsonPropertyName("DiscountPercent")]
        [Range(0.0, 100.0)]
        public string? DiscountPercent { get; set; }
        [JsonPropertyName("DebitAmount")]
        public double DebitAmount { get; set; }
        /// <summary>
        /// Percent is bounded 0 to 100 inclusive, so a value of -5 is rejected once validation
        /// runs.
        /// </summary>
        [JsonPropertyName("Percent")]
        [Range(0, 100)]
        public double Percent { get; set; }
        [JsonPropertyName("IsDebited")]
        public bool IsDebited { get; set; }
        [JsonPropertyName("CommercialManagerName")]
        public string CommercialManagerName { get; set; }
        [JsonPropertyName("CommercialManagerTel")]
        public string CommercialManagerTel { get; set; }
        [JsonPropertyName("FinancialManagerName")]
        public string FinancialManagerName { get; set; }
        [JsonPropertyName("FinancialManagerTel")]
        public string FinancialManagerTel { get; set; }
        [JsonPropertyName("OperationManagerName")]
        public string OperationManagerName { get; set; }
        [JsonPropertyName("OperationManagerTel")]
        public string OperationManagerTel { get; set; }
        [JsonPropertyName("ChiefName")]
        public string ChiefName { get; set; }
        [JsonPropertyName("ChiefTel")]
        public string ChiefTel { get; set; }
    }
}
