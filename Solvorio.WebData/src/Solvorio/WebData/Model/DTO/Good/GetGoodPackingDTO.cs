/*
 * Describes one packing of a good for reading: name, quantity fields and an IsPacking flag, plus
 * the packing good as a display name and as a nullable nested CalrenorTreeDTO. Its first five
 * properties match GetGoodPackingsDTO, which lacks the packing good.
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good
{
    public class GetGoodPackingDTO : CalrenorDTO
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

        [JsonPropertyName("PackingGoodName")]
        public string PackingGoodName { get; set; }
        [JsonPropertyName("PackingGood")]
        public CalrenorTreeDTO? PackingGood { get; set; }
    }
}
