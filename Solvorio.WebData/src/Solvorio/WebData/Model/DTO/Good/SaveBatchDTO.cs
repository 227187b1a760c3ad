/*
 * Input shape for saving a batch: name, batch number, two expiry date strings, and a nested object
 * carrying only the good's BizRefID.
 */
using WebCommon;
using System.Text.Json.Serialization;
namespace Solvorio.WebData.Model.DTO.Good
{
    public class SaveBatchDTO:CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        [JsonPropertyName("BatchNo")]
        public string BatchNo { get; set; }
        /// <summary>
        /// Both expiry dates arrive as plain strings; this class neither parses nor checks them.
        /// </summary>
        [JsonPropertyName("ExpireDate")]
        public string ExpireDate { get; set; }
        [JsonPropertyName("ExpireMDate")]
        public string ExpireMDate { get; set; }
        [JsonPropertyName("Good")]
        public GoodInSaveBatchDTO? Good { get; set; }

    }
    public class GoodInSaveBatchDTO
    {
        [JsonPropertyName("BizRefID")]
        public int BizRefID { get; set; }
    }
}
