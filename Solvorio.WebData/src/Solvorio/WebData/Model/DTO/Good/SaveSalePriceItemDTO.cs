/*
 * Input shape for saving a sale price line, keeping from SalePriceItemDTO only unit price,
 * discount amount and discount type.
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good
{
    public class SaveSalePriceItemDTO:CalrenorDTO
    {
        [JsonPropertyName("DiscountAmount")]
        public double DiscountAmount { get; set; }
        [JsonPropertyName("UnitPrice")]
        public double UnitPrice { get; set; }
        [JsonPropertyName("DiscountType")]
        public Solvorio.Good.EDiscountType DiscountType { get; set; }
    }
}
