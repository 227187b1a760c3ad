/*
 * Holds two request shapes. The first is an inventory request: header references to stock, place,
 * SubSb, center and project, plus item rows. The second is a BOM save that sends kept and deleted
 * BOMDTO rows in separate lists. All fields are carried as sent, with no logic.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using WebCommon;

namespace WebSolvorio.Model.DTO.Inventory
{
    public class InvReqDTO : CalrenorPersistableDTO
    {
        [JsonPropertyName("Stock")]
        public CalrenorDTO Stock { get; set; }

        [JsonPropertyName("Place")]
        public CalrenorDTO Place { get; set; }

        [JsonPropertyName("SubSb")]
        public CalrenorDTO SubSb { get; set; }

        [JsonPropertyName("Center")]
        public CalrenorDTO Center { get; set; }

        [JsonPropertyName("Project")]
        public CalrenorDTO Project { get; set; }

        [JsonPropertyName("Items")]
        public IList<InvReqItemDTO> Items { get; set; }
    }

    /// <summary>
    /// One row of an inventory request. UnitID is a plain int while Good and Packing are
    /// CalrenorDTO references, and PackCount and InputQty accept only whole numbers.
    /// </summary>
    public class InvReqItemDTO : CalrenorDTO
    {
        [JsonPropertyName("RowNo")]
        public string RowNo { get; set; }

        [JsonPropertyName("Dsc")]
        public string Dsc { get; set; }

        [JsonPropertyName("Good")]
        public CalrenorDTO Good { get; set; }

        [JsonPropertyName("PackCount")]
        public int PackCount { get; set; }

        [JsonPropertyName("InputQty")]
        public int InputQty { get; set; }

        [JsonPropertyName("UnitID")]
        public int UnitID { get; set; }

        [JsonPropertyName("Packing")]
        public CalrenorDTO Packing { get; set; }
    }

    /// <summary>
    /// BOMDTO has no deletion flag, so only a row's membership in DeletedList marks it as deleted.
    /// Both lists are null when absent from the JSON.
    /// </summary>
    public class SaveBOMListDTO
    {
        [JsonPropertyName("BOMList")]
        public IList<BOMDTO> BOMList { get; set; }
        
        [JsonPropertyName("DeletedList")]
        public IList<BOMDTO> DeletedList { get; set; }
    }

    public class BOMDTO : CalrenorDTO
    {
        [JsonPropertyName("Good")]
        public CalrenorDTO Good { get; set; }

        [JsonPropertyName("Batch")]
        public CalrenorDTO Batch { get; set; }

        [JsonPropertyName("DetailGood")]
        public CalrenorDTO DetailGood { get; set; }

        [JsonPropertyName("DetailBatch")]
        public CalrenorDTO DetailBatch { get; set; }

        /// <summary>
        /// Qty is an int, so a fractional JSON quantity fails to deserialize.
        /// </summary>
        [JsonPropertyName("Qty")]
        public int Qty { get; set; }
    }
}
