// Replacement for the PortaCapena.OdooJsonRpcClient package: a model's records on an Odoo server, read and written
// through execute_kw calls of its /jsonrpc address.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PortaCapena.OdooJsonRpcClient.Attributes;
using PortaCapena.OdooJsonRpcClient.Consts;
using PortaCapena.OdooJsonRpcClient.Models;

namespace PortaCapena.OdooJsonRpcClient
{
    public class OdooConfig
    {
        public OdooConfig(string apiUrl, string dbName, string userName, string password, TimeSpan timeout)
        {
            ApiUrl = apiUrl;
            DbName = dbName;
            UserName = userName;
            Password = password;
            Timeout = timeout;
        }
        public string ApiUrl { get; }
        public string DbName { get; }
        public string UserName { get; }
        public string Password { get; }
        public TimeSpan Timeout { get; }
    }

    public class OdooRepository<T> where T : IOdooModel
    {
        readonly OdooConfig config;

        public OdooRepository(OdooConfig config)
        {
            this.config = config;
        }

        public static string TableName => typeof(T).GetCustomAttribute<OdooTableNameAttribute>().Name;

        public OdooQuery<T> Query() => new OdooQuery<T>(this);

        /// <summary>
        /// Creates a record from the model's set fields and gives its id.
        /// </summary>
        public async Task<OdooResult<long>> CreateAsync(OdooDictionaryModel model)
            => new OdooResult<long> { Value = (await CallAsync("create", new JArray(JObject.FromObject(model)), null)).Value<long>() };

        /// <summary>
        /// Writes the model's set fields to the record with the given id; the other fields keep their values.
        /// </summary>
        public async Task<OdooResult<bool>> UpdateAsync(OdooDictionaryModel model, long id)
            => new OdooResult<bool> { Value = (await CallAsync("write", new JArray(new JArray(id), JObject.FromObject(model)), null)).Value<bool>() };

        /// <summary>
        /// Runs one method of the model on the server; an error answer is thrown.
        /// </summary>
        internal async Task<JToken> CallAsync(string method, JArray args, JObject kwargs)
        {
            var body = new JObject
            {
                ["jsonrpc"] = "2.0",
                ["method"] = "call",
                ["params"] = new JObject
                {
                    ["service"] = "object",
                    ["method"] = "execute_kw",
                    ["args"] = new JArray(config.DbName, config.UserName, config.Password, TableName, method, args, kwargs ?? new JObject())
                }
            };
            using (var http = new HttpClient { Timeout = config.Timeout })
            {
                var response = await http.PostAsync(config.ApiUrl.TrimEnd('/') + "/jsonrpc", new StringContent(body.ToString(), Encoding.UTF8, "application/json"));
                var answer = JObject.Parse(await response.Content.ReadAsStringAsync());
                if (answer["error"] != null)
                    throw new Exception((string)answer.SelectToken("error.message"));
                return answer["result"];
            }
        }
    }

    /// <summary>
    /// A search_read over one model: its conditions joined with AND, in the given order.
    /// </summary>
    public class OdooQuery<T> where T : IOdooModel
    {
        readonly OdooRepository<T> repository;
        readonly JArray domain = new JArray();
        string order;

        internal OdooQuery(OdooRepository<T> repository)
        {
            this.repository = repository;
        }

        public OdooQuery<T> Where(Expression<Func<T, object>> field, OdooOperator op, object value)
        {
            domain.Add(new JArray(FieldName(field), "=", JToken.FromObject(value)));
            return this;
        }

        public OdooQuery<T> OrderBy(Expression<Func<T, object>> field)
        {
            order = FieldName(field) + " asc";
            return this;
        }

        public async Task<OdooResult<T[]>> ToListAsync()
        {
            var rows = await repository.CallAsync("search_read", new JArray((object)domain), order == null ? null : new JObject { ["order"] = order });
            return new OdooResult<T[]> { Value = rows.Select(r => r.ToObject<T>()).ToArray() };
        }

        static string FieldName(Expression<Func<T, object>> field)
        {
            var body = field.Body is UnaryExpression u ? u.Operand : field.Body;
            var member = ((MemberExpression)body).Member;
            return member.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? member.Name.ToLower();
        }
    }
}
