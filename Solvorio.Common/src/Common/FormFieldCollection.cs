// FormFieldCollection: the filter fields of a side panel and the views its query results are shown in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Solvorio.Common
{
    /// <summary>
    /// The plain field container: BuildControls gives each field an in-memory control, SetValues
    /// fills them, and GetCondition and RequeryAsync turn the entered values into a query.
    /// </summary>
    public class FormFieldCollection : IFormFieldContainer, IEnumerable<FormField>
    {
        private readonly List<FormField> fields = new List<FormField>();
        private readonly FormFieldHelper helper = new FormFieldHelper();
        private readonly List<Action<IFormFieldContainer>> resetActions = new List<Action<IFormFieldContainer>>();
        private readonly List<Action<object>> requeryResultActions = new List<Action<object>>();
        private Func<IFormFieldContainer, Task<object>> requery;
        private bool built;

        public FormFieldCollection Fields => this;

        /// <summary>
        /// Null when no field has that name.
        /// </summary>
        public FormField this[string name] => fields.FirstOrDefault(f => f.Name == name);

        public int IndexOf(FormField item) => fields.IndexOf(item);
        public int IndexOf(string itemName) => fields.FindIndex(f => f.Name == itemName);

        public IFormFieldContainer Insert(int index, FormField item)
        {
            fields.Insert(index, item);
            return this;
        }

        /// <summary>
        /// A field with the same name is replaced in place, so adding a field again updates it. Once the controls are
        /// built, the field added gets its control too, on the value it was given.
        /// </summary>
        public IFormFieldContainer Add(FormField item)
        {
            var index = IndexOf(item.Name);
            if (index < 0)
                fields.Add(item);
            else
                fields[index] = item;
            if (built && item.Control == null)
                build(item);
            return this;
        }

        public IFormFieldContainer AddRange(IEnumerable<FormField> items)
        {
            foreach (var item in items)
                Add(item);
            return this;
        }

        public bool CustomQueryMode { get; set; }

        /// <summary>
        /// Gives every field without a control an in-memory one that starts on the field's default
        /// value, then lets the field's InitControl adjust it.
        /// </summary>
        public void BuildControls()
        {
            built = true;
            foreach (var field in fields.Where(f => f.Control == null))
                build(field);
        }

        private void build(FormField field)
        {
            var control = new FormFieldControlImpl { Field = field, Title = field.Title, Image = field.Image };
            field.Control = control;
            control.Reset();
            field.InitControl?.Invoke(control);
        }

        /// <summary>
        /// Puts every control back on its field's default value, then runs the OnReset actions.
        /// </summary>
        public IFormFieldContainer Reset()
        {
            foreach (var field in fields)
                field.Control?.Reset();
            foreach (var action in resetActions)
                action(this);
            return this;
        }

        public IFormFieldContainer OnReset(Action<IFormFieldContainer> action)
        {
            resetActions.Add(action);
            return this;
        }

        /// <summary>
        /// The one query of the container; a later call replaces the earlier one.
        /// </summary>
        public IFormFieldContainer OnRequeryAsync(Func<IFormFieldContainer, Task<object>> action)
        {
            requery = action;
            return this;
        }

        public IFormFieldContainer OnRequeryResult(Action<object> action)
        {
            requeryResultActions.Add(action);
            return this;
        }

        /// <summary>
        /// Runs the query with the current values; null when no query is set.
        /// </summary>
        public async Task<object> GetMasterDataAsync() => requery == null ? null : await requery(this);

        public async Task<IFormFieldContainer> RequeryAsync()
        {
            var result = await GetMasterDataAsync();
            foreach (var action in requeryResultActions)
                action(result);
            return this;
        }

        /// <summary>
        /// Merges the conditions of the fields that hold a value, or of the named fields only. The
        /// conditions keep {0} as the alias of the queried object; alias is the column a host's
        /// custom query is applied to and plays no part here.
        /// </summary>
        public string GetCondition(string alias = null, params string[] fields)
        {
            return Condition.Merge(null, selected(fields)
                .Where(f => f.Control?.HasValue ?? false)
                .Select(f => (object)f.Control.GetCondition())
                .ToArray());
        }

        public string GetConditionTitle()
        {
            return string.Join(", ", fields.Select(f => f.Control?.ConditionTitle).Where(t => !t.Empty()));
        }

        /// <summary>
        /// The current values by field name, of the named fields or of all; a field without a
        /// control gives its default value.
        /// </summary>
        public ViewModel GetValues(params string[] fieldNames)
        {
            var result = new ViewModel();
            foreach (var field in selected(fieldNames))
                result[field.Name] = field.Control != null ? field.Control.Value : field.Value;
            return result;
        }

        /// <summary>
        /// Keys that name no field are ignored. Values posted as JSON are handed on as plain values.
        /// </summary>
        public IFormFieldContainer SetValues(ViewModel values)
        {
            foreach (var item in values)
            {
                var field = this[item.Key];
                if (field?.Control != null)
                    field.Control.Value = plain(item.Value);
                else if (field != null)
                    field.Value = plain(item.Value);
            }
            return this;
        }

        /// <summary>
        /// A value as the controls and the side views read it: an array (a System.Text.Json element, read through its
        /// JSON text, a Json.NET array or a list) gives an object[], a whole number an int where it fits, a JSON text its
        /// string.
        /// </summary>
        private static object plain(object value)
        {
            if (value?.GetType().FullName == "System.Text.Json.JsonElement")
                value = JsonConvert.DeserializeObject((string)value.GetType().GetMethod("GetRawText").Invoke(value, null),
                    new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
            if (value is JValue jvalue)
                value = jvalue.Value;
            if (value is long number && number >= int.MinValue && number <= int.MaxValue)
                return (int)number;
            if (value is IList list && !(value is JObject))
                return list.Cast<object>().Select(plain).ToArray();
            return value;
        }

        #region Views

        public List<IFormView> Views { get; private set; }

        public IFormView CurrentView
        {
            get => helper.GetCurrentView(Views, helper.GetCurrentViewName(this));
            set => helper.SetCurrentView(Views, value, this);
        }

        public IFormFieldContainer AddView(IFormView view)
        {
            Views = helper.AddView(Views, view, this);
            return this;
        }

        public bool IsCurrentView(string viewName) => CurrentView?.Name?.CalrenorEqual(viewName, true) ?? false;

        #endregion

        public IEnumerator<FormField> GetEnumerator() => fields.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => fields.GetEnumerator();

        private IEnumerable<FormField> selected(string[] names) =>
            names == null || names.Length == 0 ? fields : fields.Where(f => names.Contains(f.Name));
    }
}
