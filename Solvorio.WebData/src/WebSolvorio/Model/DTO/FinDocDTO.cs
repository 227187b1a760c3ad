/*
 * Defines the common JSON shape of a financial document for System.Text.Json. Each wire name is
 * pinned by JsonPropertyName, so renaming a C# property leaves the JSON unchanged, while editing
 * an attribute string changes what clients see. GetInvDocDTO builds on this type.
 */
using Solvorio.AccessControl;
using Solvorio.Kernel;
using System.Text.Json.Serialization;
using WebCommon;

namespace WebSolvorio.Model.DTO
{
    public class FinDocDTO : CalrenorPersistableDTO
    {
        [JsonPropertyName("DocNo")]
        public int DocNo { get; set; }

        [JsonPropertyName("DocDate")]
        public string DocDate { get; set; }

        [JsonPropertyName("ConfirmDate")]
        public string ConfirmDate { get; set; }

        [JsonPropertyName("DocKind")]
        public EDocKind DocKind { get; set; }

        [JsonPropertyName("DocStatus")]
        public EDocStatus DocStatus { get; set; }

        [JsonPropertyName("Comments")]
        public string Comments { get; set; }

        /// <summary>
        /// Nests a full FinDocDTO of the same type, so a referenced document can carry its own
        /// RefDoc in turn. RefDocID and RefDocNo travel beside it as plain ints and are 0 when the
        /// JSON omits them.
        /// </summary>
        [JsonPropertyName("RefDoc")]
        public FinDocDTO RefDoc { get; set; }

        [JsonPropertyName("RefDocID")]
        public int RefDocID { get; set; }

        [JsonPropertyName("RefDocNo")]
        public int RefDocNo { get; set; }

        /// <summary>
        /// Virtual, and GetInvDocDTO hides it with a CalrenorTreeDTO-typed SubSb under the same JSON
        /// name.
        /// </summary>
        [JsonPropertyName("SubSb")]
        public virtual CalrenorDTO SubSb { get; set; }

        [JsonPropertyName("AttachmentCount")]
        public int AttachmentCount { get; set; }

      
    }
}
