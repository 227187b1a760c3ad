/*
 * Model classes for reading records through the Odoo JSON-RPC client. Each class names its Odoo
 * model with OdooTableName and is converted by OdooModelConverter, and each JsonProperty gives the
 * Odoo field name that a property maps to. The classes cover tasks, users, partners, messages and
 * file attachments. Messages and attachments point back at their owning record through a model
 * name plus a record id.
 */
using System;
using PortaCapena.OdooJsonRpcClient;
using PortaCapena.OdooJsonRpcClient.Converters;
using PortaCapena.OdooJsonRpcClient.Attributes;
using Newtonsoft.Json;
using PortaCapena.OdooJsonRpcClient.Models;

namespace Solvorio.AccessControl
{
    [OdooTableName("project.task")]
    [JsonConverter(typeof(OdooModelConverter))]
    public class OdooTaskModel : IOdooModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("create_date")]
        public DateTime Create_Date { get; set; }
        /// <summary>
        /// Read as a 32-bit integer, while the record ids are long.
        /// </summary>
        [JsonProperty("x_taskno")]
        public Int32 x_TaskNo { get; set; }
        /// <summary>
        /// Reference fields such as project, partner and stage hold only the related record's id.
        /// </summary>
        [JsonProperty("project_id")]
        public long Project_Id { get; set; }
        [JsonProperty("partner_id")]
        public long Partner_Id { get; set; }
        [JsonProperty("stage_id")]
        public long Stage_Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("description")]
        public string Description { get; set; }
        /// <summary>
        /// Ids of the res.users records linked to the task.
        /// </summary>
        [JsonProperty("user_ids")]
        public long[] User_Ids { get; set; }
        [JsonProperty("is_closed")]
        public Boolean Is_Closed { get; set; }
        [JsonProperty("kanban_state")]
        public string Kanban_State { get; set; }
    }

    [OdooTableName("res.users")]
    [JsonConverter(typeof(OdooModelConverter))]
    public class OdooUserModel : IOdooModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
    }

    [OdooTableName("res.partner")]
    [JsonConverter(typeof(OdooModelConverter))]
    public class OdooPartnerModel : IOdooModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        [JsonProperty("customer_rank")]
        public long Customer_Rank { get; set; }
    }

    [OdooTableName("mail.message")]
    [JsonConverter(typeof(OdooModelConverter))]
    public class OdooMessageModel : IOdooModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("create_date")]
        public DateTime Create_Date { get; set; }
        /// <summary>
        /// Together with Model, identifies the record the message belongs to; for example, Model
        /// project.task with Res_Id equal to a task's Id.
        /// </summary>
        [JsonProperty("res_id")]
        public long Res_Id { get; set; }
        [JsonProperty("author_id")]
        public long Author_Id { get; set; }
        [JsonProperty("message_type")]
        public string Message_Type { get; set; }
        [JsonProperty("model")]
        public string Model { get; set; }
        [JsonProperty("body")]
        public string Body { get; set; }
        [JsonProperty("subtype_id")]
        public long SubType_Id { get; set; }
    }

    [OdooTableName("ir.attachment")]
    [JsonConverter(typeof(OdooModelConverter))]
    public class OdooAttachmentModel : IOdooModel
    {
        [JsonProperty("id")]
        public long Id { get; set; }
        [JsonProperty("res_id")]
        public long Res_Id { get; set; }
        [JsonProperty("name")]
        public string Name { get; set; }
        /// <summary>
        /// Res_Model and Res_Id name the record the file is attached to.
        /// </summary>
        [JsonProperty("res_model")]
        public string Res_Model { get; set; }
        /// <summary>
        /// The file content is held in memory as bytes.
        /// </summary>
        [JsonProperty("datas")]
        public byte[] Datas { get; set; }
    }
}
