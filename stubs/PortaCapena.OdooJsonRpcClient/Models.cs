// Replacement for the PortaCapena.OdooJsonRpcClient package: model contracts, the set-fields dictionary, call results,
// the table-name attribute, the operators and the record converter.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PortaCapena.OdooJsonRpcClient.Models
{
    public interface IOdooModel
    {
    }

    public interface IOdooAtributtesModel
    {
    }

    public class OdooResult<T>
    {
        public T Value { get; set; }
    }

    /// <summary>
    /// The fields that a model initializer sets, by their server names, so a create or write sends only those.
    /// </summary>
    public class OdooDictionaryModel : Dictionary<string, object>
    {
        public static OdooDictionaryModel Create<T>(Expression<Func<T>> init) where T : IOdooModel
        {
            var result = new OdooDictionaryModel();
            foreach (MemberAssignment binding in ((MemberInitExpression)init.Body).Bindings)
                result[binding.Member.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? binding.Member.Name.ToLower()] =
                    Expression.Lambda(binding.Expression).Compile().DynamicInvoke();
            return result;
        }
    }
}

namespace PortaCapena.OdooJsonRpcClient.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class OdooTableNameAttribute : Attribute
    {
        public OdooTableNameAttribute(string name)
        {
            Name = name;
        }
        public string Name { get; }
    }
}

namespace PortaCapena.OdooJsonRpcClient.Consts
{
    public enum OdooOperator
    {
        EqualsTo
    }
}

namespace PortaCapena.OdooJsonRpcClient.Converters
{
    /// <summary>
    /// Reads a record into a model by the properties' server names; fields the record lacks keep their defaults.
    /// </summary>
    public class OdooModelConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => true;
        public override bool CanWrite => false;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var record = JObject.Load(reader);
            var model = Activator.CreateInstance(objectType);
            foreach (var p in objectType.GetProperties())
            {
                var value = record[p.GetCustomAttribute<JsonPropertyAttribute>()?.PropertyName ?? p.Name.ToLower()];
                if (value != null && value.Type != JTokenType.Null)
                    p.SetValue(model, value.ToObject(p.PropertyType));
            }
            return model;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => throw new NotSupportedException();
    }
}
