/*
 * Extends CalrenorPersistableDTO with four string fields, none of them parsed or checked here.
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class StockInGetInvRequestDTO : CalrenorPersistableDTO
{
	[JsonPropertyName("Name")]
	public string       Name        { get; set; }
	
	[JsonPropertyName("InAdjust")]
	public string       InAdjust    { get; set; }
	
	/// <summary>
	/// The JSON key is AdjustDate while the C# property is AdjustDateame, so code must use the
	/// property name.
	/// </summary>
	[JsonPropertyName("AdjustDate")]
	public string       AdjustDateame  { get; set; }
	
	[JsonPropertyName("PricingDate")]
	public string       PricingDate { get; set; }
}
