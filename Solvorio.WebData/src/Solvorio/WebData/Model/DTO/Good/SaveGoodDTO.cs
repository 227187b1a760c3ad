/*
 * Request body for saving a good. It extends CalrenorTreeSaveDTO with unit, classification, tax,
 * weight, reorder, packing, location, batch, price and account fields. JsonPropertyName binds each
 * field to a fixed JSON key, so the wire names stay the same whatever naming policy the serializer
 * uses. The class holds data only, and nothing here validates or links the fields to each other.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using Solvorio.Inventory;
using Solvorio.Kernel;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Good;

public class SaveGoodDTO : CalrenorTreeSaveDTO
{
	[JsonPropertyName("IsIdle")]
	public bool IsIdle {get ; set; }
	
	[JsonPropertyName("Unit")]
	public CalrenorDTO Unit {get ; set; }
	
	[JsonPropertyName("SecondaryUnit")]
	public CalrenorDTO SecondaryUnit {get ; set; }
	
	/// <summary>
	/// UnitRatio is a plain double that defaults to 0 when omitted, and nothing in this class ties
	/// it to Unit or SecondaryUnit.
	/// </summary>
	[JsonPropertyName("UnitRatio")]
	public double UnitRatio {get ; set; }
	
	[JsonPropertyName("SecondaryUnitIsDefault")]
	public bool SecondaryUnitIsDefault {get ; set; }
	
	/// <summary>
	/// This and the other nullable flags stay null when the key is missing or null in the JSON, so
	/// a reader can tell "not sent" from false. Plain bool fields such as IsIdle and HasTax fall
	/// back to false instead.
	/// </summary>
	[JsonPropertyName("IsSemiProduct")]
	public bool? IsSemiProduct {get ; set; }
	
	[JsonPropertyName("IsService")]
	public bool? IsService {get ; set; }
	
	[JsonPropertyName("IsProduct")]
	public bool? IsProduct {get ; set; }
	
	[JsonPropertyName("IsMaterial")]
	public bool? IsMaterial {get ; set; }
	
	[JsonPropertyName("HasBatch")]
	public bool? HasBatch {get ; set; }
	
	[JsonPropertyName("HasTax")]
	public bool HasTax {get ; set; }
	
	[JsonPropertyName("HasExpireDate")]
	public bool? HasExpireDate { get; set; }

	[JsonPropertyName("ForceTax")] 
	public bool? ForceTax { get; set; }
	
	[JsonPropertyName("Brand")]
	public string Brand {get ; set; }
	
	[JsonPropertyName("MadeIn")]
	public string MadeIn {get ; set; }
	
	[JsonPropertyName("TaxRateGroup")]
	public string TaxRateGroup {get ; set; }
	
	[JsonPropertyName("TechnicalCode")]
	public string TechnicalCode {get ; set; }
	
	[JsonPropertyName("TTMSGoodType")]
	public ECTTMSGoodType TTMSGoodType {get ; set; }
	
	[JsonPropertyName("Weight")]
	public double Weight {get ; set; }
	
	[JsonPropertyName("WeightTolerance")]
	public double WeightTolerance {get ; set; }
	
	[JsonPropertyName("OrderPoint")]
	public double OrderPoint {get ; set; }
	
	[JsonPropertyName("OrderQty")]
	public double OrderQty {get ; set; }
	
	/// <summary>
	/// PackingKeys and StockKeys are null, not empty, when their keys are absent, and the same
	/// holds for the Location and SalePriceItem lists.
	/// </summary>
	[JsonPropertyName("PackingKeys")]
	public int[] PackingKeys {get ; set; }
	
	[JsonPropertyName("PackingDetails")]
	public SavePackingDetailsInGoodDTO PackingDetails {get ; set; }
	
	[JsonPropertyName("Location")]
	public IList<SaveLocationDTO> Location {get ; set; }
	
	[JsonPropertyName("Batches")]
	public SaveBatchInSaveGoodDTO Batches {get ; set; }
	
	[JsonPropertyName("SalePriceItem")]
	public IList<SaveSalePriceItemDTO> SalePriceItem { get; set; }

	/// <summary>
	/// Comments is typed int, so a JSON string under this key is rejected unless the serializer
	/// options allow reading numbers from strings.
	/// </summary>
	[JsonPropertyName("Comments")]
	public int Comments { get; set; }
	
	[JsonPropertyName("GoodContainName")]
	public bool	GoodContainName  { get; set; }
	
	[JsonPropertyName("PricingMethod")]
	public EPricingMethod PricingMethod { get; set; }
	
	/// <summary>
	/// Account fields are CalrenorDTO references and can each be null when no account is chosen.
	/// </summary>
	[JsonPropertyName("SupplyAccount")]
	public CalrenorDTO SupplyAccount {get ; set; }
	
	[JsonPropertyName("ExpenseAccount")]
	public CalrenorDTO ExpenseAccount {get ; set; }

	[JsonPropertyName("StockKeys")]
	public int[] StockKeys {get ; set; }
	
	[JsonPropertyName("SaleSubSb")]
	public CalrenorDTO SaleSubSb {get ; set; }

	[JsonPropertyName("SaleAccount")]
	public CalrenorDTO SaleAccount {get ; set; }

	[JsonPropertyName("SaleRejectAccount")]
	public CalrenorDTO SaleRejectAccount {get ; set; }

	[JsonPropertyName("PurchaseAccount")]
	public CalrenorDTO PurchaseAccount {get ; set; }

	[JsonPropertyName("PurchaseRejectAccount")]
	public CalrenorDTO PurchaseRejectAccount {get ; set; }
}
