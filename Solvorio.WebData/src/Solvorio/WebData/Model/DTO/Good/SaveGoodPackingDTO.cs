/*
 * Input shape for saving a packing: name, quantity in vase, vases in pack, the packing good as a
 * bare CalrenorDTO, and PackingDetails.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good
{
    public class SaveGoodPackingDTO:CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string? Name { get; set; }
        [JsonPropertyName("QtyInVase")]
        public double QtyInVase { get; set; }
        [JsonPropertyName("VaseInPack")]
        public double VaseInPack { get; set; }
        [JsonPropertyName("PackingGood")]
        public CalrenorDTO PackingGood { get; set; }
        /// <summary>
        /// A non-generic IList, so System.Text.Json fills it with JsonElement values, not typed
        /// objects.
        /// </summary>
        [JsonPropertyName("PackingDetails")]
        public IList?  PackingDetails { get; set; }
    }
}
