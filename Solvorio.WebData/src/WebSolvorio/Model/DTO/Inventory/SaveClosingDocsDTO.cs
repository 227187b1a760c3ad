/*
 * Carries the inputs for saving closing documents: a FromDate to ToDate range, separate dates and
 * kind IDs for the good-in and good-out documents, the AsPrc flag and comments. All dates are
 * strings, and the kind IDs default to 0 when omitted.
 */
using System.Text.Json.Serialization;
using Solvorio.AccessControl;
using Solvorio.Inventory;

namespace WebSolvorio.Model.DTO.Inventory
{
    public class SaveClosingDocsDTO
    {
        [JsonPropertyName("FromDate")]
        public string FromDate { get; set; }

        [JsonPropertyName("ToDate")]
        public string ToDate { get; set; }

        [JsonPropertyName("GoodInDate")]
        public string GoodInDate { get; set; }

        [JsonPropertyName("GoodOutDate")]
        public string GoodOutDate { get; set; }

        [JsonPropertyName("AsPrc")]
        public bool AsPrc { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        [JsonPropertyName("GoodInInvDocKindID")]
        public int GoodInInvDocKindID { get; set; }

        [JsonPropertyName("GoodOutInvDocKindID")]
        public int GoodOutInvDocKindID { get; set; }
    }
}
