/*
 * Describes an inventory document kind. The Has flags say which optional parts its documents use:
 * center, project, receiver, reference document and SubSb. It also records whether the kind
 * affects supply and pricing, its InvDocType, the stocks and RefBizTypesKeys it is tied to, and
 * its credit and debit accounts. InvDocKindBriefDTO keeps only the persisted base plus Name.
 */
using Solvorio.Inventory;
using System.Collections.Generic;
using System.Text.Json.Serialization;
using WebCommon;

namespace WebSolvorio.Model.DTO.Inventory
{
    public class InvDocKindDTO : CalrenorPersistableDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }

        [JsonPropertyName("HasCenter")]
        public bool HasCenter { get; set; }

        [JsonPropertyName("HasProject")]
        public bool HasProject { get; set; }

        [JsonPropertyName("HasReceiver")]
        public bool HasReceiver { get; set; }

        [JsonPropertyName("HasRefDoc")]
        public bool HasRefDoc { get; set; }

        [JsonPropertyName("HasSubSb")]
        public bool HasSubSb { get; set; }

        [JsonPropertyName("EffectInSupply")]
        public bool EffectInSupply { get; set; }

        [JsonPropertyName("EffectInPricing")]
        public bool EffectInPricing { get; set; }

        [JsonPropertyName("GenerateGenLd")]
        public bool GenerateGenLd { get; set; }

        [JsonPropertyName("PricingByRef")]
        public bool PricingByRef { get; set; }

        [JsonPropertyName("InvDocType")]
        public EInvDocType InvDocType { get; set; }

        /// <summary>
        /// StockKeys and RefBizTypesKeys have no initializer, so they are null rather than empty
        /// when absent from the JSON.
        /// </summary>
        [JsonPropertyName("StockKeys")]
        public IList<int> StockKeys { get; set; }

        [JsonPropertyName("RefBizTypesKeys")]
        public IList<string> RefBizTypesKeys { get; set; }

        [JsonPropertyName("CreditAccount")]
        public CalrenorDTO CreditAccount { get; set; }

        [JsonPropertyName("DebitAccount")]
        public CalrenorDTO DebitAccount { get; set; }
    }

    public class InvDocKindBriefDTO : CalrenorPersistableDTO
    {
        [JsonPropertyName("Name")]
        public string Name { get; set; }
    }
}
