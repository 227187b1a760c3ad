/*
 * Brief stock transfer object: adds only the JSON-named Name to the inherited ID, ObjVer and
 * IsIdle.
 */
using System.Text.Json.Serialization;
using WebCommon;

namespace WebSolvorio.Model.DTO.Inventory
{
    public class GetBriefStockDTO : CalrenorPersistableDTO
    {
        /// <summary>
        /// نام انبار
        /// </summary>
        [JsonPropertyName("Name")]
        public string Name { get; set; }
        //==================================================
    }
}
