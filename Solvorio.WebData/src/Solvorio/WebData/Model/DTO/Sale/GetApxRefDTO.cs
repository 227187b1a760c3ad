/*
 * Holds one Apx reference entry for JSON exchange. Its type is an enum, with a separate text form
 * in TypeText. It also carries a fixed Amount and a Percent, the linked account's code and name,
 * and flags for sign, idle state and visibility.
 */
using Solvorio.Sale;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Sale;
    public class GetApxRefDTO : CalrenorDTO
    {
        [JsonPropertyName("IsIdle")]
        public bool IsIdle { get; set; }

        [JsonPropertyName("Title")]
        public string? Title { get; set; }

        [JsonPropertyName("Type")]
        public EApxType Type { get; set; }

        [JsonPropertyName("Amount")]
        public double Amount { get; set; }

        /// <summary>
        /// Range(0, 100) is checked only where DataAnnotations validation runs, such as model
        /// validation; plain deserialization of 150 still succeeds and stores 150.
        /// </summary>
        [Range(0, 100)]
        [JsonPropertyName("Percent")]
        public double Percent { get; set; }

        [JsonPropertyName("AccountName")]
        public string? AccountName { get; set; }

        [JsonPropertyName("Account")]
        public string? Account { get; set; }

        [JsonPropertyName("IsNegative")]
        public bool IsNegative { get; set; }

        [JsonPropertyName("Invisible")]
        public bool Invisible { get; set; }

        [JsonPropertyName("TypeText")]
        public string? TypeText { get; set; }
    }
