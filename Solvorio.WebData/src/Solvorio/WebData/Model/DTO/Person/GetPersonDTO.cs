/*
 * Carries one customer or supplier record as JSON and has no behaviour of its own. A serializer
 * reads or fills every public property. Each key is pinned by JsonPropertyName, so it keeps this
 * exact spelling even when a camel-case naming policy is configured. The record adds to whatever
 * CalrenorTreeDTO already serializes, and SubSb nests a second tree node inside it. Nullable
 * members can come back as JSON null, while the plain bool, int and double members fall back to
 * false or 0 when a key is missing. The DiscountPercent bound is only metadata and is enforced
 * only where DataAnnotations validation runs.
 */
using System;
using System.Text.Json.Serialization;
using Solvorio.Kernel;
using WebCommon;
using Solvorio.Good;
using System.ComponentModel.DataAnnotations;
using Solvorio.Market;

namespace Solvorio.WebData.Model.DTO.Person
{
    /// <summary>
    /// Full customer or supplier record returned to the client. It extends CalrenorTreeDTO, so records
    /// sit in a tree.
    /// </summary>
    public class GetPersonDTO : CalrenorTreeDTO
    {
        [JsonPropertyName("PersonType")]
        public EPersonType PersonType { get; set; }


        /// <summary>
        /// SubSbID and the nested SubSb node are filled independently, and nothing here ties the
        /// number to the node, so either may be set without the other.
        /// </summary>
        [JsonPropertyName("SubSbID")]
        public int SubSbID { get; set; }

        [JsonPropertyName("SubSb")]
        public CalrenorTreeDTO SubSb { get; set; }

        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }

        [JsonPropertyName("IsReal")]
        public bool IsReal { get; set; }

        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }

        [JsonPropertyName("RootTags")]
        public string RootTags { get; set; }

        [JsonPropertyName("Path")]
        public string Path { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        [JsonPropertyName("Description")]
        public string Description { get; set; }

        /// <summary>
        /// Both codes are nullable, so a record with no code set serializes as null instead of the
        /// enum's zero value. By default System.Text.Json writes enums as numbers unless a string
        /// enum converter is configured.
        /// </summary>
        [JsonPropertyName("HCForoushandeType1Code")]
        public EHCForoushandeType1Code? HCForoushandeType1Code { get; set; }

        [JsonPropertyName("HCKharidarType1Code")]
        public EHCKharidarType1Code? HCKharidarType1Code { get; set; }

        [JsonPropertyName("SalePriceID")]
        public int SalePriceID { get; set; }

        [JsonPropertyName("WorkTypeID")]
        public int WorkTypeID { get; set; }

        [JsonPropertyName("FName")]
        public string FName { get; set; }

        [JsonPropertyName("LName")]
        public string LName { get; set; }

        /// <summary>
        /// Because this bool is nullable, JSON null, true and false are three distinct states here,
        /// whereas SavePersonDTO takes a plain bool.
        /// </summary>
        [JsonPropertyName("Foreign")]
        public bool? Foreign { get; set; }


        [JsonPropertyName("City")]
        public string City { get; set; }

        [JsonPropertyName("State")]
        public string State { get; set; }

        [JsonPropertyName("Address")]
        public string Address { get; set; }

        [JsonPropertyName("Tel")]
        public string Tel { get; set; }

        [JsonPropertyName("SSN")]
        public string SSN { get; set; }

        [JsonPropertyName("CompanyName")]
        public string CompanyName { get; set; }

        [JsonPropertyName("AccountNo")]
        public string AccountNo { get; set; }

        /// <summary>
        /// CreditAmount and DebitAmount are doubles, so amounts are binary floating-point and may
        /// not hold decimal fractions exactly.
        /// </summary>
        [JsonPropertyName("CreditAmount")]
        public double CreditAmount { get; set; }

        [JsonPropertyName("DebitAmount")]
        public double DebitAmount { get; set; }

        [JsonPropertyName("EconomicalCode")]
        public string EconomicalCode { get; set; }

        [JsonPropertyName("EconomicalCodeSSN")]
        public string EconomicalCodeSSN { get; set; }

        /// <summary>
        /// The range is inclusive 0 to 100. A value such as 120 fails only when the object passes
        /// through DataAnnotations validation, and deserialization alone accepts it.
        /// </summary>
        [JsonPropertyName("DiscountPercent")]
        [Range(0, 100)]
        public double DiscountPercent { get; set; }

        [JsonPropertyName("DeliveryAddress")]
        public string DeliveryAddress { get; set; }

        [JsonPropertyName("PostalCode")]
        public string PostalCode { get; set; }

        [JsonPropertyName("Fax")]
        public string Fax { get; set; }

        [JsonPropertyName("AllowEditPrc")]
        public bool AllowEditPrc { get; set; }

        [JsonPropertyName("Mobile")]
        public string Mobile { get; set; }
        [JsonPropertyName("RegisterNo")]
        public string RegisterNo { get; set; }
        [JsonPropertyName("BranchNo")]
        public string BranchNo { get; set; }
        [JsonPropertyName("Activity")]
        public string Activity { get; set; }
        [JsonPropertyName("ActivityField")]
        public string ActivityField { get; set; }
        [JsonPropertyName("ChiefTel")]
        public string ChiefTel { get; set; }
        [JsonPropertyName("ChiefName")]
        public string ChiefName { get; set; }
        [JsonPropertyName("CommercialManagerTel")]
        public string CommercialManagerTel { get; set; }
        [JsonPropertyName("CommercialManagerName")]
        public string CommercialManagerName { get; set; }
        [JsonPropertyName("FinancialManagerTel")]
        public string FinancialManagerTel { get; set; }
        [JsonPropertyName("FinancialManagerName")]
        public string FinancialManagerName { get; set; }
        [JsonPropertyName("OperationManagerTel")]
        public string OperationManagerTel { get; set; }
        [JsonPropertyName("OperationManagerName")]
        public string OperationManagerName { get; set; }
        [JsonPropertyName("Percent")]
        public double Percent { get; set; }
        [JsonPropertyName("IsDebited")]
        public bool IsDebited { get; set; }

    }
}
