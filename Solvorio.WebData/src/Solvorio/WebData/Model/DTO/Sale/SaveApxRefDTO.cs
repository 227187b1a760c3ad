/*
 * Carries the values of an EApxType item to save, read from and written to JSON under fixed
 * property names, including a percent, an amount, flags and a nested account reference.
 */
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using Solvorio.Sale;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Sale
{
    public class SaveApxRefDTO : CalrenorDTO
    {
        [JsonPropertyName("Title")]
        public string Title { get; set; }

        [JsonPropertyName("Type")]
        public EApxType Type{ get; set; }

        [JsonPropertyName("IsNegative")]
        public bool IsNegative { get; set; }

        /// <summary>
        /// DataAnnotations validation rejects values below 0 or above 100, and both ends are
        /// allowed.
        /// </summary>
        [Range(0, 100)]
        [JsonPropertyName("Percent")]
        public double Percent { get; set; }

        [JsonPropertyName("Amount")]
        public double Amount { get; set; }

        [JsonPropertyName("Invisible")]
        public bool Invisible { get; set; }

        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }

        [JsonPropertyName("Account")]
        public CalrenorDTO Account { get; set; }
    }
}
