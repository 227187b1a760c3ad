/*
 * Describes the parameter fields of a filter form and turns what the user entered into query
 * conditions and readable summaries. FormField carries a field's static setup, LookupInfo the list
 * it picks from, and ConditionParam either a column alias or a custom condition function.
 * FormFieldControlImpl holds the entered value as FromValue and ToValue and exposes them through
 * Value as one object or, for range fields, as a two-element array. ConditionTitle builds a
 * caption such as "Title: text", and GetCondition builds a condition string through the Condition
 * helpers; both read Field, so it must be assigned first.
 */
using Solvorio.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Drawing;
using Solvorio.Resource;
using System.Reflection;
using System.Windows.Forms;

namespace Solvorio.Common
{
    public class FormField
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public IFormFieldControl Control { get; set; }
        public Action<IFormFieldControl> InitControl = null;
        public Image Image { get; set; }
        public FormFieldType Type { get; set; }
        public ConditionParam Condition;
        public bool IsRange { get; set; }
        public object Value { get; set; }
        public object ValueTitle { get; set; }
        /// <summary>
        /// Reads the first element when Value is an object array and null otherwise; for example,
        /// Value = {5, 10} gives 5 here and 10 from ToValue, and a one-element array gives that
        /// same element to both.
        /// </summary>
        public object FromValue 
        {
            get
            {
                var v = Value as object[];
                if (v == null)
                    return null;
                return v.FirstOrDefault();
            }
        }
        public object ToValue
        {
            get
            {
                var v = Value as object[];
                if (v == null)
                    return null;
                return v.LastOrDefault();
            }
        }
        public LookupInfo Lookup { get; set; }

    }

    public class LookupInfo
    {
        public ViewColumnCollection Columns { get; set; } = new ViewColumnCollection();
        public string ValueMember { get; set; }
        public string DisplayMember { get; set; }
        public Func<object> GetList;
        public Task<Func<object>> GetListAsync;
        /// <summary>
        /// ConditionTitle reads DataSource as an IList whose items expose properties named by
        /// DisplayMember and ValueMember.
        /// </summary>
        public object DataSource { get; set; }
        public ESelectionMode SelectionMode { get; set; }
        public bool MultiSelect { get; set; }
        public Size? DropDownSize { get; set; } = null;
        public IFactory Factory { get; set; }
    }
    
    public class ConditionParam
    {
        public string Alias { get; set; }
        public ETreePart TreePart { get; set; }
        public bool Biz { get; set; }
        public Func<object, string> Condition { get; set; }

        /// <summary>
        /// The two short constructors forward to the full one and leave the other of alias and
        /// condition null; GetCondition calls the function when one is present and otherwise uses
        /// Alias as the column name.
        /// </summary>
        public ConditionParam(string alias, ETreePart treePart = ETreePart.Self, bool biz = false)
            : this(alias, null, treePart, biz)
        {

        }
        public ConditionParam(Func<object, string> condition, ETreePart treePart = ETreePart.Self, bool biz = false)
            : this(null, condition, treePart, biz)
        {
            
        }
        public ConditionParam(string alias, Func<object, string> condition, ETreePart treePart = ETreePart.Self, bool biz = false)
        {
            this.Alias = alias;
            this.Condition = condition;
            this.TreePart = treePart;
            this.Biz = biz;
        }
    }
    
    public class FormFieldControlImpl : IFormFieldControl, ICalrenorControl
    {
        public FormField Field { get; set; }
        public object FromValue { get; set; }
        public object ToValue { get; set; }
        public object Value
        {
            get
            {
                // A range is packed into a new two-element array on every read, so changing that
                // array does not change FromValue or ToValue; a missing field counts as not a
                // range.
                return Field?.IsRange ?? false ? new[]
                {
                    FromValue,
                    ToValue
                } : FromValue;
            }
            set
            {
                // For a range, a value that is not an object array clears both ends to null, and a
                // one-element array sets both ends to that element.
                if (Field?.IsRange ?? false)
                {
                    this.FromValue = (value as object[])?.FirstOrDefault();
                    this.ToValue = (value as object[])?.LastOrDefault();
                }
                else
                {
                    this.FromValue = value;
                }
            }
        }

        /// <summary>
        /// مقدار فعلی را به مقدار پیش فرض بر می گرداند
        /// </summary>
        public void Reset(object value = null)
        {
            // A null argument restores the field's default, so this cannot clear a control whose
            // field has a non-null Value.
            Value = value ?? Field?.Value;
        }

        public bool HasValue
        { 
            get 
            {
                var v = this.FromValue;
                // A string counts as a value only when Empty() does not report it empty; any other
                // non-null object counts.
                if (v is string vs)
                {
                    if (!vs.Empty()) return true;
                }
                else
                    if (v != null) return true;
                // The upper end is checked only for range fields, so a range with only ToValue
                // filled in still has a value.
                if (Field?.IsRange ?? false)
                {
                    v = this.ToValue;

                    if (v is string vs1)
                    {
                        if (!vs1.Empty()) return true;
                    }
                    else
                        if (v != null) return true;
                }

                return false;
            }
        }

        public bool AutoCheck { get; set; } = false;

        public string ConditionTitle
        {
            get
            {
                string t = null;
                // Each end appears only when its text is not empty and is prefixed by a translated
                // label; with only FromValue 3 filled in, the result is that label, then 3, then a
                // trailing space.
                if (this.Field.IsRange)
                {
                    t = (Convert.ToString(FromValue).Empty() ? "" : ("از ".Translate() + Convert.ToString(FromValue)))
                        + " "
                        + (Convert.ToString(ToValue).Empty() ? "" : ("تا ".Translate() + Convert.ToString(ToValue)));
                }
                else
                {
                    switch (this.Field.Type)
                    {
                        case FormFieldType.Text:
                        case FormFieldType.Number:
                        case FormFieldType.Currency:
                        case FormFieldType.Date:
                            t = Convert.ToString(Value);
                            break;

                        case FormFieldType.Check:
                            // An unchecked box gives empty text, which later makes the whole title
                            // null.
                            t = Convert.ToBoolean(Value) ? "بله".Translate() : "";
                            break;

                        case FormFieldType.CheckList:
                        case FormFieldType.List:
                        case FormFieldType.Tree:
                            // Items keep their data source order; each item whose value member
                            // equals a selected value contributes its display text, and the others
                            // contribute empty strings, which the trimming join drops. Example:
                            // items (1, A), (2, B), (3, C) with Value {3, 1} give "A C".
                            var vlist = (Field?.Lookup?.DataSource as System.Collections.IList)?.Cast<object>().ToList();
                            var vvals = (Value as System.Collections.IList)?.Cast<object>()?.ToList();

                            if (vlist?.Count > 0)
                            {
                                if (vvals?.Count > 0)
                                {

                                    // The property lookups use the first item's type, so every
                                    // item in the data source must have properties with these
                                    // names.
                                    var tp = vlist.First().GetType().GetProperty(this.Field.Lookup.DisplayMember);
                                    var vp = vlist.First().GetType().GetProperty(this.Field.Lookup.ValueMember);

                                    t = vlist.Select(x =>
                                    {
                                        if (!vvals.Any(y => y.Equals(vp.GetValue(x))))
                                        {
                                            return "";
                                        }
                                        return Convert.ToString(tp.GetValue(x));
                                    }).DefaultIfEmpty().Aggregate((a, b) => (a + " " + b).Trim());
                                }
                            }

                            break;
                    }
                }
                
                // Types not handled above, such as Combo, leave t null and give null. A check box
                // returns its text alone, and every other type is prefixed with the field title,
                // as in "Title: text".
                if (!t.Empty())
                {
                    if (this.Field.Type == FormFieldType.Check)
                        return t;
                    return Field.Title + ": " + t;
                }
                return null;
            }
        }

        public event EventHandler Changed;

        public Action<IFormFieldControl> OnValidated { get; set; }
        public Action<IFormFieldControl> OnChanged { get; set; }

        public string Text { get; set; }
        public Image Image { get; set; }

        public bool ReadOnly { get; set; }

        /// <summary>
        /// دریافت شرط از کنترل برای استفاده در کوئری
        /// </summary>
        public string GetCondition(string alias = null, bool ignoreCustom = false, bool sql = false)
        {
            // The field's own condition answers when no alias is named; a caller that names one
            // gets the condition built at that alias (the side views ask their row fields so).
            if (!ignoreCustom && alias == null)
            {
                if (this.Field.Condition != null && this.Field.Condition.Condition != null)
                {
                    return this.Field.Condition.Condition(this.Value);
                }
            }

            // Range ends are read back from Value rather than from FromValue and ToValue; for a
            // single value both stay null.
            var vfrom = this.Field.IsRange ? (this.Value as object[])?.FirstOrDefault() : (object)null;
            var vto = this.Field.IsRange ? (this.Value as object[])?.LastOrDefault() : (object)null;
            // Without an alias, the column is "{0}." followed by the field's Name, which leaves a
            // {0} placeholder for the caller to fill; a field named Amount gives "{0}.Amount".
            var valias = alias ?? Field.Condition?.Alias ?? "{0}." + this.Field.Name;
            switch (this.Field.Type)
            {
                // An amount and a document number's from/to boxes (TextFromTo) compare as numbers, a date's (DateFromTo) as text.
                case FormFieldType.Number:
                case FormFieldType.Amount:
                case FormFieldType.Currency:
                case FormFieldType.TextFromTo:
                    if (!this.Field.IsRange)
                        return Condition.MakeNumeric(valias, Convert.ToString(this.Value), true);
                    else
                        return Condition.MakeNumeric(valias, Convert.ToString(vfrom), Convert.ToString(vto), true);

                case FormFieldType.Text:
                case FormFieldType.Date:
                case FormFieldType.DateFromTo:
                    if (!this.Field.IsRange)
                        return Condition.Make(valias, Convert.ToString(this.Value));
                    else
                        return Condition.Make(valias, Convert.ToString(vfrom), Convert.ToString(vto));
                
                // The selected items are joined with commas into one text, so {1, 2, 5} becomes
                // "1,2,5"; no selection gives an empty string.
                case FormFieldType.CheckList:
                    var vcheck = this.Value as IList<object>;
                    if(vcheck != null && vcheck.Any())
                    {
                        return Condition.MakeIn(valias,
                            string.Join(",", (this.Value as IList<object>)
                            .Select(i => Convert.ToString(i))));
                    }
                    return "";
                    
                case FormFieldType.List:
                case FormFieldType.Tree:
                case FormFieldType.Combo:
                case FormFieldType.Document:
                case FormFieldType.Good:
                case FormFieldType.TreeLookup:
                case FormFieldType.Lookup:
                case FormFieldType.ListOfString:
                case FormFieldType.Bank:
                    var vlist = this.Value as object[];
                    if (vlist != null && vlist.Any())
                    {
                        // The first element decides the kind: when it is a string, every element
                        // must be a string, and otherwise every element must be a boxed Int32,
                        // since Cast only unboxes and does not convert.
                        if (vlist[0] is string)
                            return Condition.MakeIn(valias, vlist.Cast<string>(), true);
                        else
                            return Condition.MakeInNumeric(valias, vlist.Cast<Int32>());
                    }
                    else
                        if (this.Value?.GetType()?.IsArray ?? true)
                        return "";

                    var v = this.Value;
                    if (this.Value is string)
                    {
                        return Condition.MakeIn(valias, string.Format("{0}", v));
                    }
                    else
                    {
                        // A non-string scalar is turned into an int through its text, so 42L
                        // becomes 42 and yields a one-item numeric list.
                        return Condition.MakeInNumeric(valias, new int[] { Convert.ToInt32(string.Format("{0}", v)) });
                    }
                    
            }

            // Types with no case here, such as Check, give null instead of a condition.
            return null;
        }

        public string Title { get; set; } = "";

        public bool Visible { get; set; } = true;

        public bool Enabled { get; set; } = true;

        public void Refresh()
        {
            
        }

    }
}
