/*
 * Carries one sale price line of a good for reading: barcode and expiry as preformatted text, a
 * unit price and discount amount, the discount type both as the EDiscountType enum and as the
 * DiscountTypeChar string, and a nested SalePriceDTO.
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good
{
    public class SalePriceItemDTO:CalrenorDTO
    {
         [JsonPropertyName("BarcodeText")]
        public string BarcodeText { get; set; }
        [JsonPropertyName("ExpireDateText")]
        public string ExpireDateText { get; set; }
        [JsonPropertyName("DiscountAmount")]
        public double DiscountAmount { get; set; }
        [JsonPropertyName("UnitPrice")]
        public double UnitPrice { get; set; }
        [JsonPropertyName("SalePriceTitle")]
        public string SalePriceTitle { get; set; }
        [JsonPropertyName("DiscountType")]
        public Solvorio.Good.EDiscountType DiscountType { get; set; }
        [JsonPropertyName("DiscountTypeChar")]
        public string DiscountTypeChar { get; set; }
        [JsonPropertyName("SalePrice")]
        public SalePriceDTO SalePrice { get; set; }
    }
}
