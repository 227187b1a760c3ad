/*
 * Holds one packing row with the same five fields as GetGoodPackingDTO but without the packing
 * good, so it carries no nested tree node.
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good
{
    public class GetGoodPackingsDTO: CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        [JsonPropertyName("Qty")]
        public double Qty { get; set; }
        [JsonPropertyName("QtyInVase")]
        public double QtyInVase { get; set; }
        [JsonPropertyName("VaseInPack")]
        public double VaseInPack { get; set; }
        [JsonPropertyName("IsPacking")]
        public bool IsPacking { get; set; }
    }
}
