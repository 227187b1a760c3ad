/*
 * Wraps a single Supply string, serialized under the JSON key "Supply".
 */
using System.Text.Json.Serialization;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class GetSupplyForGoodDTO
{
	[JsonPropertyName("Supply")]
	public string Supply {get ; set; }
}
