/*
 * Extends CalrenorDTO with a Name string bound to the JSON key "Name".
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Inventory;

public class GoodUnitDTO : CalrenorDTO
{
    [JsonPropertyName("Name")]
    public string Name {get ; set; }
}
