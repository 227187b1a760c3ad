// FormFieldExtensions: the basic field kinds (text, number, check, lists, trees, enums) added to a form field container.
using System;
using System.Linq;

namespace Solvorio.Common
{
    /// <summary>
    /// Each method adds one field and returns the container so calls can be chained. The condition
    /// is a column alias, a function of the entered value, or a ready ConditionParam; value is the
    /// field's default and initControl adjusts its control once it is built.
    /// </summary>
    public static class FormFieldExtensions
    {
        private static IFormFieldContainer add(IFormFieldContainer source, FormFieldType type, string name, string title,
            ConditionParam condition, LookupInfo lookup, object value, Action<IFormFieldControl> initControl)
        {
            return source.Add(new FormField
            {
                Type = type,
                Name = name,
                Title = title,
                Condition = condition,
                Lookup = lookup,
                Value = value,
                InitControl = initControl
            });
        }

        public static IFormFieldContainer AddText(this IFormFieldContainer source, string name, string title,
            Func<object, string> condition = null, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.Text, name, title, new ConditionParam(condition), null, value, initControl);

        public static IFormFieldContainer AddText(this IFormFieldContainer source, string name, string title,
            ConditionParam condition, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.Text, name, title, condition, null, value, initControl);

        public static IFormFieldContainer AddNumber(this IFormFieldContainer source, string name, string title, string alias, object value = null) =>
            add(source, FormFieldType.Number, name, title, new ConditionParam(alias), null, value, null);

        /// <summary>
        /// A check field always holds a bool, so its condition function gets true or false.
        /// </summary>
        public static IFormFieldContainer AddCheck(this IFormFieldContainer source, string name, string title,
            Func<object, string> condition, bool value = false, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.Check, name, title, new ConditionParam(condition), null, value, initControl);

        public static IFormFieldContainer AddList(this IFormFieldContainer source, string name, string title, string alias = "",
            LookupInfo info = null, object value = null, Action<IFormFieldControl> ivc = null) =>
            add(source, FormFieldType.List, name, title, new ConditionParam(alias), info, value, ivc);

        public static IFormFieldContainer AddList(this IFormFieldContainer source, string name, string title, Func<object, string> condition,
            LookupInfo info, object value = null, Action<IFormFieldControl> ivc = null) =>
            add(source, FormFieldType.List, name, title, new ConditionParam(condition), info, value, ivc);

        public static IFormFieldContainer AddList(this IFormFieldContainer source, string name, string title, ConditionParam condition,
            LookupInfo lookup, object value = null, Action<IFormFieldControl> ivc = null) =>
            add(source, FormFieldType.List, name, title, condition, lookup, value, ivc);

        /// <summary>
        /// The value of a check list is the array of the checked values.
        /// </summary>
        public static IFormFieldContainer AddCheckList(this IFormFieldContainer source, string name, string title, string alias,
            LookupInfo info, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.CheckList, name, title, new ConditionParam(alias), info, value, initControl);

        public static IFormFieldContainer AddCheckList(this IFormFieldContainer source, string name, string title, Func<object, string> condition,
            LookupInfo info, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.CheckList, name, title, new ConditionParam(condition), info, value, initControl);

        public static IFormFieldContainer AddCheckList(this IFormFieldContainer source, string name, string title, ConditionParam condition,
            LookupInfo info, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.CheckList, name, title, condition, info, value, initControl);

        /// <summary>
        /// The lookup's Factory supplies the tree the value is picked from.
        /// </summary>
        public static IFormFieldContainer AddTree(this IFormFieldContainer source, string name, string title, string alias,
            LookupInfo lookupInfo, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.Tree, name, title, new ConditionParam(alias), lookupInfo, value, initControl);

        public static IFormFieldContainer AddTree(this IFormFieldContainer source, string name, string title, Func<object, string> condition,
            LookupInfo lookupInfo, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.Tree, name, title, new ConditionParam(condition), lookupInfo, value, initControl);

        public static IFormFieldContainer AddTree(this IFormFieldContainer source, string name, string title, ConditionParam condition,
            LookupInfo lookupInfo, object value = null, Action<IFormFieldControl> initControl = null) =>
            add(source, FormFieldType.Tree, name, title, condition, lookupInfo, value, initControl);

        /// <summary>
        /// A list of the enum's values, each shown by its description and held as its int value; a
        /// multi-select field is a check list.
        /// </summary>
        public static IFormFieldContainer AddEnum<TEnum>(this IFormFieldContainer source, string name, string title, string alias,
            bool multiSelect = false, object value = null) =>
            source.AddEnum<TEnum>(name, title, alias, x => Tuple.Create(true, CalrenorOther.GetEnumDescription(typeof(TEnum), x)), multiSelect, value);

        /// <summary>
        /// Only the values that select accepts are offered.
        /// </summary>
        public static IFormFieldContainer AddEnum<TEnum>(this IFormFieldContainer source, string name, string title, string alias,
            Func<TEnum, bool> select, bool multiSelect = false, object value = null) =>
            source.AddEnum<TEnum>(name, title, alias, x => Tuple.Create(select(x), CalrenorOther.GetEnumDescription(typeof(TEnum), x)), multiSelect, value);

        /// <summary>
        /// convert tells for each value whether it is offered and the text it is shown with.
        /// </summary>
        public static IFormFieldContainer AddEnum<TEnum>(this IFormFieldContainer source, string name, string title, string alias,
            Func<TEnum, Tuple<bool, string>> convert, bool multiSelect = false, object value = null)
        {
            var items = Enum.GetValues(typeof(TEnum)).Cast<TEnum>()
                .Select(x => new { Value = Convert.ToInt32(x), Item = convert(x) })
                .Where(x => x.Item.Item1)
                .Select(x => new TextValue(x.Item.Item2, x.Value))
                .ToList();
            var lookup = new LookupInfo { ValueMember = nameof(TextValue.Value), DisplayMember = nameof(TextValue.Text), DataSource = items, MultiSelect = multiSelect };
            return add(source, multiSelect ? FormFieldType.CheckList : FormFieldType.List, name, title, new ConditionParam(alias), lookup, value, null);
        }
    }
}
