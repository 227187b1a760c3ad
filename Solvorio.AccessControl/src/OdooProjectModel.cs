/*
 * Maps the Odoo table project.project to a class holding only each record's id and name, so that
 * an OdooRepository can query project records through the JSON-RPC client.
 */
using Newtonsoft.Json; 
using PortaCapena.OdooJsonRpcClient;
using PortaCapena.OdooJsonRpcClient.Attributes;
using PortaCapena.OdooJsonRpcClient.Converters;
using PortaCapena.OdooJsonRpcClient.Models;

namespace Solvorio.AccessControl  
{
    [OdooTableName("project.project")]
    [JsonConverter(typeof(OdooModelConverter))]
    public class OdooProjectModel : IOdooModel, IOdooAtributtesModel
    {
        [JsonProperty("id")] public long Id { get; set; }
        [JsonProperty("name")] public string Name { get; set; }
    }
}
