/*
 * Adds only Name and SSN keys to whatever CalrenorDTO already serializes.
 */
using System.Text.Json.Serialization;

namespace Solvorio.WebData.Model.DTO.Person
{
    public class GetPersonsDTO : WebCommon.CalrenorDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        [JsonPropertyName("SSN")]
        public string SSN { get; set; }
    }
}
