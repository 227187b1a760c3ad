/*
 * Carries the settings for a conversion into inventory documents: a date range and a
 * document-number range to select from, the source kind, stock and SourceEvent, the destination
 * type, stock and kind, and the AsPrc, ConvertBomToGoods and PerGoodDoc flags. It holds no logic.
 * Members missing from the JSON keep their defaults, which is 0 for the IDs and false for the
 * flags.
 */
using System.Text.Json.Serialization;
using Solvorio.AccessControl;
using Solvorio.Inventory;

namespace WebSolvorio.Model.DTO.Inventory
{
    public class ConvertToInvDocsDTO
    {
        [JsonPropertyName("FromDate")]
        public string FromDate { get; set; }

        [JsonPropertyName("ToDate")]
        public string ToDate { get; set; }

        [JsonPropertyName("FromDocNo")]
        public string FromDocNo { get; set; }

        [JsonPropertyName("ToDocNo")]
        public string ToDocNo { get; set; }

        /// <summary>
        /// This is one string rather than a list, so several good IDs must be packed into a single
        /// value in whatever form its consumer parses.
        /// </summary>
        [JsonPropertyName("GoodIDs")]
        public string GoodIDs { get; set; }

        [JsonPropertyName("AsPrc")]
        public bool AsPrc { get; set; }

        [JsonPropertyName("ConvertBomToGoods")]
        public bool ConvertBomToGoods { get; set; }

        [JsonPropertyName("PerGoodDoc")]
        public bool PerGoodDoc { get; set; }

        [JsonPropertyName("SrcInvDocKindID")]
        public int SrcInvDocKindID { get; set; }

        [JsonPropertyName("SrcStockID")]
        public int SrcStockID { get; set; }

        [JsonPropertyName("SourceEvent")]
        public string SourceEvent { get; set; }

        [JsonPropertyName("DestInvDocType")]
        public EInvDocType DestInvDocType { get; set; }

        [JsonPropertyName("DestStockID")]
        public int DestStockID { get; set; }

        [JsonPropertyName("DestInvDocKindID")]
        public int DestInvDocKindID { get; set; }

        [JsonPropertyName("DocKind")]
        public EDocKind DocKind { get; set; }
    }
}
