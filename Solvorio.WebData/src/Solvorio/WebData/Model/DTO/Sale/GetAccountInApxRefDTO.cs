/*
 * Holds one account node for JSON exchange: the tree fields it inherits, a numeric chapter type,
 * and the four flags HasSubSb, HasCenter, HasProject and HasMultiCurrency, each under a key equal
 * to its property name.
 */
using Solvorio.Sale;
using System.ComponentModel.DataAnnotations;
using System.Text.Json.Serialization;
using WebCommon;

namespace Solvorio.WebData.Model.DTO.Sale;
    public class GetAccountInApxRefDTO: CalrenorTreeDTO
    {
        /// <summary>
        /// Kept as a plain int rather than an enum, so any number is accepted on read.
        /// </summary>
        [JsonPropertyName("TTMSChapterType")]
        public int TTMSChapterType { get; set; }


        [JsonPropertyName("HasSubSb")]
        public bool HasSubSb { get; set; }

        [JsonPropertyName("HasCenter")]
        public bool HasCenter { get; set; }

        [JsonPropertyName("HasProject")]
        public bool HasProject { get; set; }

        [JsonPropertyName("HasMultiCurrency")]
        public bool HasMultiCurrency { get; set; }


    }
