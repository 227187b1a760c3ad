// ViewModel: the dictionary-backed dynamic row (the descriptor helpers it uses are in ViewModel.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Solvorio.Common
{
    /// <summary>
    /// A row of named values, read and written by key, as dynamic members (vm.Name) or as bindable
    /// properties. A key that is not held reads as null.
    /// </summary>
    [TypeDescriptionProvider(typeof(ViewModelTypeDescriptionProvider))]
    [JsonConverter(typeof(ViewModelJsonConverter))]
    public class ViewModel : DynamicObject, IDictionary<string, object>, ICustomTypeDescriptor
    {
        private readonly Dictionary<string, object> values;

        public ViewModel()
        {
            values = new Dictionary<string, object>();
        }

        public ViewModel(IDictionary<string, object> values)
        {
            this.values = new Dictionary<string, object>(values);
        }

        public object this[string key]
        {
            get { return values.TryGetValue(key, out var value) ? value : null; }
            set { values[key] = value; }
        }

        public ICollection<string> Keys => values.Keys;
        public ICollection<object> Values => values.Values;
        public int Count => values.Count;
        public bool IsReadOnly => false;

        /// <summary>
        /// Throws when the key is already held, as the collection initialiser expects. Returns this row, so adds chain.
        /// </summary>
        public ViewModel Add(string key, object value)
        {
            values.Add(key, value);
            return this;
        }
        void IDictionary<string, object>.Add(string key, object value) => Add(key, value);
        /// <summary>
        /// Adds each public property of an object (new { ID = 1, Name = "" }) under its own name.
        /// </summary>
        public ViewModel Add(object xObject)
        {
            foreach (var property in xObject.GetType().GetProperties())
                Add(property.Name, property.GetValue(xObject, null));
            return this;
        }
        public bool ContainsKey(string key) => values.ContainsKey(key);
        public bool Remove(string key) => values.Remove(key);
        public bool TryGetValue(string key, out object value) => values.TryGetValue(key, out value);
        public void Clear() => values.Clear();
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => values.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => values.GetEnumerator();

        void ICollection<KeyValuePair<string, object>>.Add(KeyValuePair<string, object> item) => Add(item.Key, item.Value);
        bool ICollection<KeyValuePair<string, object>>.Contains(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)values).Contains(item);
        void ICollection<KeyValuePair<string, object>>.CopyTo(KeyValuePair<string, object>[] array, int arrayIndex) => ((ICollection<KeyValuePair<string, object>>)values).CopyTo(array, arrayIndex);
        bool ICollection<KeyValuePair<string, object>>.Remove(KeyValuePair<string, object> item) => ((ICollection<KeyValuePair<string, object>>)values).Remove(item);

        #region Typed access

        public object GetValue(string key) => this[key];

        /// <summary>
        /// The held value converted to T: numbers, text and enums by value, JSON objects and
        /// arrays (Json.NET tokens, System.Text.Json elements or plain objects) through their JSON
        /// text. A missing key or a JSON null gives default(T).
        /// </summary>
        public T Get<T>(string key)
        {
            var value = this[key];
            if (value is JValue jvalue)
                value = jvalue.Value;
            if (value == null)
                return default(T);
            if (value is T)
                return (T)value;
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // A System.Text.Json element gives its JSON text for objects and arrays, and the plain
            // value for the other kinds.
            var text = value is JToken || value.GetType().FullName == "System.Text.Json.JsonElement" ? value.ToString() : null;
            if (text == "" && type != typeof(string))
                return default(T);
            if (type.IsEnum)
                return (T)Enum.Parse(type, Convert.ToString(text ?? value, CultureInfo.InvariantCulture));
            if (typeof(IConvertible).IsAssignableFrom(type))
                return (T)Convert.ChangeType(text ?? value, type, CultureInfo.InvariantCulture);
            return JsonConvert.DeserializeObject<T>(text ?? JsonConvert.SerializeObject(value));
        }

        public string GetString(string key) => Get<string>(key);
        public bool GetBoolean(string key) => Get<bool>(key);
        public int GetInt32(string key) => Get<int>(key);
        public ViewModel GetViewModel(string key) => Get<ViewModel>(key);

        /// <summary>
        /// Sets the key, adding it when it is not held yet.
        /// </summary>
        public void SetVmValue(string key, object value) => this[key] = value;

        /// <summary>
        /// Copies every entry of other over this row; keys held by both take other's value.
        /// </summary>
        public void AddAll(ViewModel other)
        {
            foreach (var item in other)
                this[item.Key] = item.Value;
        }

        #endregion

        #region Dynamic members

        /// <summary>
        /// Real properties of the class win; any other member name reads its key, null when absent.
        /// </summary>
        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this[binder.Name];
            return true;
        }

        public override bool TrySetMember(SetMemberBinder binder, object value)
        {
            this[binder.Name] = value;
            return true;
        }

        public override IEnumerable<string> GetDynamicMemberNames() => Keys;

        #endregion

        #region ICustomTypeDescriptor

        /// <summary>
        /// The properties that subclasses declare (such as BViewModel.ID) come first, then one
        /// property for each other key, so grids bind to both.
        /// </summary>
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
        {
            var declared = TypeDescriptor.GetProperties(GetType()).Cast<PropertyDescriptor>()
                .Where(p => p.ComponentType != typeof(ViewModel) && typeof(ViewModel).IsAssignableFrom(p.ComponentType)).ToList();
            var keys = Keys.Where(k => declared.All(p => p.Name != k)).Select(k => (PropertyDescriptor)new ViewModelPropertyDescriptor(this, k, null));
            return new PropertyDescriptorCollection(declared.Concat(keys).ToArray());
        }
        PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes) => ((ICustomTypeDescriptor)this).GetProperties();
        AttributeCollection ICustomTypeDescriptor.GetAttributes() => AttributeCollection.Empty;
        string ICustomTypeDescriptor.GetClassName() => GetType().FullName;
        string ICustomTypeDescriptor.GetComponentName() => null;
        TypeConverter ICustomTypeDescriptor.GetConverter() => null;
        EventDescriptor ICustomTypeDescriptor.GetDefaultEvent() => null;
        PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty() => null;
        object ICustomTypeDescriptor.GetEditor(Type editorBaseType) => null;
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents() => EventDescriptorCollection.Empty;
        EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes) => EventDescriptorCollection.Empty;
        object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd) => this;

        #endregion
    }

    /// <summary>
    /// Reads a JSON object into a ViewModel whose nested objects are ViewModels too and whose
    /// arrays are lists, so rows read back from JSON hold plain values. Writing uses the default
    /// dictionary form; a BViewModel's ID and IsIdle, which are its own properties and not keys, are written beside its
    /// keys and read back into those properties, so they go through a round trip.
    /// </summary>
    public class ViewModelJsonConverter : JsonConverter
    {
        public override bool CanWrite => true;

        public override bool CanConvert(Type objectType) => typeof(ViewModel).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
                return null;
            var result = (ViewModel)Activator.CreateInstance(objectType);
            foreach (var property in JObject.Load(reader).Properties())
            {
                var v = plain(property.Value);
                if (result is BViewModel row && property.Name == nameof(BViewModel.ID))
                    row.ID = Convert.ToInt32(v ?? 0, CultureInfo.InvariantCulture);
                else if (result is BViewModel idleRow && property.Name == nameof(BViewModel.IsIdle))
                    idleRow.IsIdle = Convert.ToBoolean(v ?? false, CultureInfo.InvariantCulture);
                else
                    result[property.Name] = v;
            }
            return result;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartObject();
            if (value is BViewModel row)
            {
                writer.WritePropertyName(nameof(BViewModel.ID));
                writer.WriteValue(row.ID);
                writer.WritePropertyName(nameof(BViewModel.IsIdle));
                writer.WriteValue(row.IsIdle);
            }
            foreach (var kv in (ViewModel)value)
            {
                if (value is BViewModel && (kv.Key == nameof(BViewModel.ID) || kv.Key == nameof(BViewModel.IsIdle)))
                    continue;
                writer.WritePropertyName(kv.Key);
                serializer.Serialize(writer, kv.Value);
            }
            writer.WriteEndObject();
        }

        private static object plain(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    var row = new ViewModel();
                    foreach (var property in ((JObject)token).Properties())
                        row[property.Name] = plain(property.Value);
                    return row;
                case JTokenType.Array:
                    return token.Select(plain).ToList();
                default:
                    return (token as JValue)?.Value;
            }
        }
    }
}
