using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good
{
    /// <summary>
    /// The good's batch, location, sale price and packing-detail shapes that GetGoodDTO, SaveGoodDTO and
    /// SalePriceItemDTO name, with the keys that GoodRepository's good view model reads and writes.
    /// </summary>
    public class BatchDTO : CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        [JsonPropertyName("BatchNo")]
        public string BatchNo { get; set; }
        [JsonPropertyName("Barcode")]
        public string Barcode { get; set; }
        [JsonPropertyName("ExpireDate")]
        public string ExpireDate { get; set; }
        [JsonPropertyName("ExpireMDate")]
        public string ExpireMDate { get; set; }
        [JsonPropertyName("DisplayExpireDate")]
        public string DisplayExpireDate { get; set; }
    }

    public class SaveBatchInSaveGoodDTO : BatchDTO
    {
    }

    public class SaveLocationDTO
    {
        [JsonPropertyName("StockID")]
        public int StockID { get; set; }
        [JsonPropertyName("Location")]
        public string Location { get; set; }
    }

    public class LocationDTO : SaveLocationDTO
    {
        [JsonPropertyName("StockName")]
        public string StockName { get; set; }
        [JsonPropertyName("IsReadOnly")]
        public bool IsReadOnly { get; set; }
    }

    public class SalePriceDTO : CalrenorDTO
    {
        [JsonPropertyName("Title")]
        public string Title { get; set; }
        [JsonPropertyName("IsIdle")]
        public bool? IsIdle { get; set; }
    }

    public class SavePackingDetailsInGoodDTO
    {
        [JsonPropertyName("PackingID")]
        public int PackingID { get; set; }
        [JsonPropertyName("PackagingType")]
        public string PackagingType { get; set; }
        [JsonPropertyName("Weight")]
        public double Weight { get; set; }
    }
}
