/*
 * Carries what a client reads about one good in a single object: status and kind flags, pricing,
 * units and ratios, packing, batches, stock places, locations and sale price lines. Each linked
 * account, and the sale SubSb, is sent as a pair: a text property ending in Dsc and a nullable
 * nested CalrenorTreeDTO. Sub-parts are nested DTOs such as GoodUnitDTO, BatchDTO,
 * GetGoodPackingDTO and SalePriceItemDTO.
 */
using WebCommon;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Solvorio.WebData.Model.DTO.Inventory;
using Solvorio.Inventory;
using Solvorio.Kernel;
using System.ComponentModel.DataAnnotations;
namespace Solvorio.WebData.Model.DTO.Good
{
    /// <summary>
    /// Exchange shape for reading one good, with its tree fields from CalrenorTreeDTO. The property
    /// names are pinned with JsonPropertyName, so renaming a C# property never changes the wire
    /// name.
    /// </summary>
    public class GetGoodDTO:CalrenorTreeDTO
    {
        [JsonPropertyName("ParentGoodName")]
        public string ParentGoodName { get; set; }
        [JsonPropertyName("Path")]
        public string Path { get; set; }
        /// <summary>
        /// IsActive and IsIdle are separate non-nullable flags, so a payload that omits either
        /// deserializes it as false.
        /// </summary>
        [JsonPropertyName("IsActive")]
        public bool IsActive { get; set; }
        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }
        [JsonPropertyName("HasTax")]
        public bool HasTax { get; set; }
        [JsonPropertyName("GoodContainName")]
        public bool GoodContainName { get; set; }
        /// <summary>
        /// System.Text.Json writes this enum as its number unless a string enum converter is
        /// registered; PricingMethodTitle travels alongside as text.
        /// </summary>
        [JsonPropertyName("PricingMethod")]
        public EPricingMethod PricingMethod { get; set; }
        [JsonPropertyName("PricingMethodTitle")]
        public string PricingMethodTitle { get; set; }
        /// <summary>
        /// Pattern repeated for each account below: the Dsc string is declared non-nullable, while
        /// the nested CalrenorTreeDTO is nullable and may be null.
        /// </summary>
        [JsonPropertyName("PurchaseAccountDsc")]
        public string PurchaseAccountDsc { get; set; }
        [JsonPropertyName("PurchaseAccount")]
        public CalrenorTreeDTO? PurchaseAccount { get; set; }
        [JsonPropertyName("PurchaseRejectAccountDsc")]
        public string PurchaseRejectAccountDsc { get; set; }
        [JsonPropertyName("PurchaseRejectAccount")]
        public CalrenorTreeDTO? PurchaseRejectAccount { get; set; }
        [JsonPropertyName("SaleAccountDsc")]
        public string SaleAccountDsc { get; set; }
        [JsonPropertyName("SaleAccount")]
        public CalrenorTreeDTO? SaleAccount { get; set; }
        [JsonPropertyName("SaleRejectAccountDsc")]
        public string SaleRejectAccountDsc { get; set; }
        [JsonPropertyName("SaleRejectAccount")]
        public CalrenorTreeDTO? SaleRejectAccount { get; set; }
        [JsonPropertyName("ExpenseAccountDsc")]
        public string ExpenseAccountDsc { get; set; }
        [JsonPropertyName("ExpenseAccount")]
        public CalrenorTreeDTO? ExpenseAccount { get; set; }
        [JsonPropertyName("SupplyAccountDsc")]
        public string SupplyAccountDsc { get; set; }
        [JsonPropertyName("SupplyAccount")]
        public CalrenorTreeDTO? SupplyAccount { get; set; }
        [JsonPropertyName("SaleSubSbDsc")]
        public string SaleSubSbDsc { get; set; }
        [JsonPropertyName("SaleSubSb")]
        public CalrenorTreeDTO? SaleSubSb { get; set; }
        /// <summary>
        /// Prices and discounts are doubles, so sums carry binary rounding: 0.1 + 0.2 gives
        /// 0.30000000000000004, not 0.3.
        /// </summary>
        [JsonPropertyName("GoodPrice")]
        public double GoodPrice { get; set; }
        [JsonPropertyName("GoodDiscount")]
        public double GoodDiscount { get; set; }
        [JsonPropertyName("Unit")]
        public GoodUnitDTO Unit { get; set; }
        /// <summary>
        /// Unit is non-nullable and SecondaryUnit nullable; their ids, UnitID and SecondaryUnitID
        /// below, are plain ints that deserialize as 0 when omitted.
        /// </summary>
        [JsonPropertyName("SecondaryUnit")]
        public GoodUnitDTO? SecondaryUnit { get; set; }
        [JsonPropertyName("LocationTitle")]
        public string LocationTitle { get; set; }
        [JsonPropertyName("Location")]
        public IList<LocationDTO> Location { get; set; }
        [JsonPropertyName("SecondaryUnitName")]
        public string? SecondaryUnitName { get; set; }
        /// <summary>
        /// These nullable flags, down to HasExpireDate, keep not supplied (null) apart from false;
        /// an omitted property stays null.
        /// </summary>
        [JsonPropertyName("IsService")]
        public bool?IsService { get; set; }
        [JsonPropertyName("IsSemiProduct")]
        public bool?IsSemiProduct { get; set; }
        [JsonPropertyName("IsProduct")]
        public bool?IsProduct { get; set; }
        [JsonPropertyName("IsMaterial")]
        public bool?IsMaterial { get; set; }
        [JsonPropertyName("HasWeighing")]
        public bool?HasWeighing { get; set; }
        [JsonPropertyName("ForceTax")]
        public bool? ForceTax { get; set; }
        [JsonPropertyName("HasBatch")]
        public bool? HasBatch { get; set; }
        [JsonPropertyName("HasExpireDate")]
        public bool? HasExpireDate { get; set; }
        /// <summary>
        /// Non-nullable enum, so an omitted property deserializes as the value 0.
        /// </summary>
        [JsonPropertyName("TTMSGoodType")]
        public ECTTMSGoodType TTMSGoodType { get; set; }
        [JsonPropertyName("Brand")]
        public string?Brand { get; set; }
        [JsonPropertyName("MadeIn")]
        public string? MadeIn { get; set; }
        [JsonPropertyName("TaxRateGroup")]
        public string? TaxRateGroup { get; set; }
        /// <summary>
        /// Weight, tolerance and ratio are plain doubles; with no property in the payload each
        /// stays 0, so UnitRatio 0 is what an omitted ratio looks like.
        /// </summary>
        [JsonPropertyName("WeightTolerance")]
        public double WeightTolerance { get; set; }
        [JsonPropertyName("Weight")]
        public double Weight { get; set; }
        [JsonPropertyName("UnitRatio")]
        public double UnitRatio { get; set; }
        /// <summary>
        /// PackingIsDefault and SecondaryUnitIsDefault below are independent non-nullable bools, so
        /// both can be true at once or both false.
        /// </summary>
        [JsonPropertyName("DefaultUnitOrPackingID")]
        public int DefaultUnitOrPackingID { get; set; }
        [JsonPropertyName("PackQtyIsExact")]
        public bool? PackQtyIsExact { get; set; }
        [JsonPropertyName("PackingIsDefault")]
        public bool PackingIsDefault { get; set; }
        [JsonPropertyName("SecondaryUnitIsDefault")]
        public bool SecondaryUnitIsDefault { get; set; }
        /// <summary>
        /// OrderPoint and OrderQty are doubles, so fractional quantities such as 2.5 are accepted.
        /// </summary>
        [JsonPropertyName("OrderPoint")]
        public double OrderPoint { get; set; }
        [JsonPropertyName("OrderQty")]
        public double OrderQty { get; set; }
        [JsonPropertyName("UnitName")]
        public string?UnitName { get; set; }
        [JsonPropertyName("TechnicalCode")]
        public string? TechnicalCode { get; set; }
        [JsonPropertyName("Barcodes")]
        public string? Barcodes { get; set; }
        [JsonPropertyName("UnitID")]
        public int UnitID { get; set; }
        [JsonPropertyName("SecondaryUnitID")]
        public int SecondaryUnitID { get; set; }
        /// <summary>
        /// Holds one BatchDTO, not a list, and may be null.
        /// </summary>
        [JsonPropertyName("Batches")]
        public BatchDTO? Batches { get; set; }
        [JsonPropertyName("Packing")]
        public GetGoodPackingDTO? Packing { get; set; }
        /// <summary>
        /// Stocks is nullable while Location and SalePriceItem are not, yet System.Text.Json leaves
        /// any omitted list null whatever the annotation, as none has an initializer.
        /// </summary>
        [JsonPropertyName("Stocks")]
        public IList<CalrenorTreeDTO>? Stocks { get; set; }
        [JsonPropertyName("SalePriceItem")]
        public IList<SalePriceItemDTO> SalePriceItem { get; set; }
    }
}
