/*
 * Carries one row of a person listing as JSON, with each key pinned by JsonPropertyName so that a
 * naming policy cannot rename it. It derives from CalrenorDTO rather than the tree base used by
 * GetPersonDTO, and it declares its own ParentID, IsLeaf and SubSb keys. Code and Name are
 * separate keys, and no member here is computed from another.
 */
using System.Text.Json.Serialization;
using System.ComponentModel.DataAnnotations;
using WebCommon;
using Solvorio.Kernel;
using Solvorio.Market;


namespace Solvorio.WebData.Model.DTO.Person
{
    public class GetPersonListDTO : CalrenorDTO
    {
        [JsonPropertyName("PersonType")]
        public EPersonType PersonType { get; set; }


        [JsonPropertyName("BizRefID")]
        public int BizRefID { get; set; }

        /// <summary>
        /// An absent key also yields 0, so a missing ParentID cannot be told apart from one sent as
        /// 0.
        /// </summary>
        [JsonPropertyName("ParentID")]
        public int ParentID { get; set; }


        [JsonPropertyName("SubSbID")]
        public int SubSbID { get; set; }

        [JsonPropertyName("SubSb")]
        public CalrenorTreeDTO SubSb { get; set; }

        [JsonPropertyName("IsLeaf")]
        public bool IsLeaf { get; set; }

        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }

        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }

        [JsonPropertyName("IsReal")]
        public bool IsReal { get; set; }

        /// <summary>
        /// Code is a long, so a JSON number outside the Int64 range fails to deserialize, and so
        /// does a quoted number under default number handling.
        /// </summary>
        [JsonPropertyName("Code")]
        public long Code { get; set; }

        [JsonPropertyName("Path")]
        public string Path { get; set; }

        [JsonPropertyName("RootTags")]
        public string RootTags { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        [JsonPropertyName("CodeName")]
        public string CodeName { get; set; }

        [JsonPropertyName("Name")]
        public string Name { get; set; }

        [JsonPropertyName("City")]
        public string City { get; set; }

        [JsonPropertyName("Description")]
        public string Description { get; set; }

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

        [JsonPropertyName("AllowEditPrc")]
        public bool AllowEditPrc { get; set; }
    }
}
