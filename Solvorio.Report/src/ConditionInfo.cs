/*
 * Holds one filter term of a report (a chosen field, a condition kind and its entered or
 * design-time values) and turns it into condition text and display titles. After deserialization
 * only the raw persisted name, kind and values are set; Initialize binds them to the report's
 * ConditionFields, which resolves Field, recomputes the allowed condition kinds through
 * OnFieldChanged and rebuilds Values and DesignValues. ValueType, derived from the condition kind
 * and the field type, drives both ValueText (the literal part of the condition) and getValueTitle
 * (the readable part). Condition and Title then join the field name, Operator or OperatorTitle,
 * and those texts; for range conditions Values keeps the minimum at index 0 and the maximum at
 * index 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    using Solvorio.Common;
    using Solvorio.AccessControl;
    using Solvorio.Tree;
    using Solvorio.Resource;

    using Newtonsoft.Json;


    /// <summary>
    /// ConditionInfo contains information about simple terms, filling conditions clauses. 
    /// Accessible via ReportBody class
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class ConditionInfo : AbstractField
    {
        // هدف از تعريف این کلاس اين است که مشخصات شرط يابي در گزارش را در يک کلاس جمع‌آوري نمايد
        // و همچنين بستر مناسبي براي کار با فيلدهاي گزارش شرطيابي فراهم نمايد
        //
        // نوع شرط يابي تعيين مي کند که شرط بايد به چه صورت محاسبه شود، به عنوان مثال در صورتي که تعيين شود
        // بين x , y بودن براي ستون مورد نظر مقدار تعيين شده است، بنابراين مشخص خواهد شد که دو مقدار ورود
        // شده باشند. و از اين مقادير در شرط استفاده خواهد شد

        // BindingList 
        private BindingList<ConditionField> fields;

        /// <summary>
        /// Raw field name read from JSON; it is applied to Field only when Initialize runs, because
        /// the list of candidate fields is not available earlier.
        /// </summary>
        private string persistFieldName;

        /// <summary>
        /// Backing store for Field; only the Field property writes it, so every change runs
        /// OnFieldChanged.
        /// </summary>
        private ConditionField field = null;      // نگهدارنده فيلد مورد استفاده
        private string key = null;				        // کليد

        #region Persist 

        // ذخيره نوع شرط
        private EConditionType persistConditionType;
        // ذخيره مقادير
        private object[] persistValues = null;
        /// <summary>
        /// Names of design values as read from JSON; Initialize resolves each one through
        /// DesignValues.Get and throws when a name is unknown.
        /// </summary>
        private string[] persistDesignValues = null;
        #endregion Persist

        // فيلدهاي خصوصي
        private ConditionType conditionType = null;  	// نگهدارنده نوع شرط يابي
        /// <summary>
        /// Entered values; for range conditions index 0 is the lower bound and index 1 the upper,
        /// and for In-style conditions each element is one member of the list.
        /// </summary>
        private List<object> values = null; 			// نگهدارنده مقادير ورودي
        /// <summary>
        /// Design-time values kept parallel to values by index; ExecDesignValues writes each
        /// executed result into the same position of values.
        /// </summary>
        private List<DesignValue> designValues = null;

        // فيلدهاي عمومي
        private List<ConditionType> conditionTypes = null; // نگهدارنده انواع شرطهاي قابل استفاده

        // سازنده 
        public ConditionInfo() : base()
        {
            // A capacity of two fits the single and range cases; In-style conditions grow the list
            // as needed.
            values = new List<object>(2);
            designValues = new List<DesignValue>(2);
        }

        #region Json Properties 
        /// <summary>
        /// نام فيلدي که شرط بايد روي آن تعريف گردد
        /// </summary>
        [JsonProperty("FieldName")]
        public string PersistFieldName
        {
            // Reading returns the name of the currently bound Field, not the stored string, so
            // before Initialize or when no field matched it serializes as null; writing only
            // stores the raw name for Initialize.
            get { return FieldName; }
            set { persistFieldName = value; }
        }

        [XmlIgnore]
        /// <summary>
        /// نام فيلدي که شرط بايد روي آن تعريف گردد
        /// </summary>
        public string FieldName
        {
            get { return Field?.Name; }
            set
            {
                // Takes the first candidate whose Name equals the given name with an ordinal,
                // case-sensitive comparison, treating null as an empty name; with no candidate
                // list yet, or no match, Field becomes null. Because this assigns Field,
                // OnFieldChanged runs in every case.
                Field = fields?.FirstOrDefault(x => x.Name?.Equals(value ?? "") ?? false);
            }
        }

        [XmlIgnore]
        /// <summary>
        /// فيلد متناظر با نام فيلد
        /// </summary>
        public ConditionField Field
        {
            get { return field; }
            set
            {
                // The field is stored before notifying, since OnFieldChanged reads it to choose
                // the allowed condition kinds.
                field = value;
                OnFieldChanged();
            }
        }
        /// <summary>
        /// Indicate to other parts of reports
        /// </summary>
        [JsonProperty]
        public string Key { get => key; set => key = value; }

        /// <summary>
        /// نوع شرط يابي
        /// </summary>
        [JsonProperty("ConditionType")]
        public EConditionType PesistConditionType
        {
            // Prefers the live condition kind so that saving reflects the current selection;
            // before a kind is bound it round-trips the stored value unchanged.
            get { return conditionType != null ? ConditionTypeType : persistConditionType; }
            set { persistConditionType = value; }
        }
        /// <summary>
        /// مقادير ورودي
        /// </summary>
        [JsonProperty("Values")]
        public object[] PersistValues 
        { 
            get
            {
                if (Field == null) return null;
                // Lookup-backed types hold entity objects in Values, so each one is reduced to its
                // key by reflecting on Lookup.ValueMember; Initialize later turns these keys back
                // into objects. Null entries are dropped here, while other types return the list
                // as it is, nulls included. Example: with a ValueMember of ID and two objects
                // whose IDs are 4 and 9, this returns {4, 9}.
                if (Field.Type == EFieldType.Enum ||
                    Field.Type == EFieldType.Object ||
                    Field.Type == EFieldType.TreeNode ||
                    Field.Type == EFieldType.TreeLeaf ||
                    Field.Type == EFieldType.TreeBoth ||
                    Field.Type == EFieldType.TreeBiz)
                {
                    List<Object> result = new List<Object>();
                    foreach (Object val in Values)
                        if (val != null)
                            result.Add(val.GetType().GetProperty(Field.Lookup.ValueMember).GetValue(val, null));
                    return result.ToArray();
                }
                else
                    return Values.ToArray();
            }
            set
            {
                persistValues = value;
            }
        }
        /// <summary>
        /// Resolve design values, when parent report is assigned.
        /// </summary>
        [JsonProperty("DesignValues")]
        public string[] PersistDesignValues 
        { 
            get 
            {
                // Only design values that have a name are saved, so unnamed entries are lost on
                // the next load and the later entries move to lower indexes.
                if (Field == null) return null;
                List<string> result = new List<string>();
                foreach(DesignValue val in DesignValues)
                    if (val != null && !string.IsNullOrEmpty(val.Name))
                    {
                        result.Add(val.Name);
                    }
                return result.ToArray();
            } 
            set 
            {
                persistDesignValues = value;
            }
        }

        #endregion Json Properties

        #region Gets and Sets

        [XmlIgnore]
        /// <summary>
        /// نوع شرط يابي بر اساس انتخاب اشاره گر به کلاس حاوي مشخصات شرط
        /// </summary>
        public ConditionType ConditionType
        {
            get { return conditionType; }
            set
            {
                // Changing the kind re-checks the stored values against the field type, so values
                // entered for another kind or field are not carried over. Each check is ORed into
                // f and f is never reset between values, so the list is cleared only when a value
                // fails before any value has passed; clearing ends the loop. Example: on a Numeric
                // field, "abc" clears Values while "12" keeps it. With an empty list the loop does
                // not run and Field is not read.
                conditionType = value;
                bool f = false;
                double v;
                foreach (Object d in Values)
                {
                    // Numeric and currency strings must parse as double in the current culture;
                    // text accepts any string; dates must be accepted by
                    // CalrenorDateTime.CorrectDate; enum and object values must be exactly of the
                    // lookup type; booleans must be bool. Tree types and null values have no rule
                    // that passes them here.
                    f = f || (d is string && (Field.Type == EFieldType.Numeric || Field.Type == EFieldType.Currency) && double.TryParse((string)d, out v));
                    f = f || (d is string && Field.Type == EFieldType.Text);
                    f = f || (Field.Type == EFieldType.Date && d is string && CalrenorDateTime.CorrectDate((string)d) != "");
                    f = f || ((Field.Type == EFieldType.Enum || Field.Type == EFieldType.Object) && (d != null && d.GetType().Equals(Field.Lookup.Type)));
                    f = f || (d is bool && Field.Type == EFieldType.Boolean);
                    if (!f)
                    {
                        Values.Clear(); // remove immature values
                        break;
                    }
                }
            }
        }
        [XmlIgnore]
        /// <summary>
        /// نوع شرط يابي
        /// </summary>
        public EConditionType ConditionTypeType
        {
            // Throws when no condition kind is bound yet, so read this only after OnFieldChanged
            // has run.
            get { return ConditionType.Type; }
            set
            {
                // Does nothing until a Field has supplied the allowed kinds, and a kind that is
                // not allowed for the field leaves the current selection unchanged. Assigning
                // through ConditionType re-runs the value check.
                if (ConditionTypes == null) return;
                foreach (ConditionType type in ConditionTypes)
                    if (type.Type == value)
                    {
                        ConditionType = type;
                        break;
                    }
            }
        }
        // [عملگر] يک متغير که شامل عملگر تعيين شده در ويژگي نوع شرطيابي مي باشد که در ايجاد شرط استفاده خواهد شد
        [XmlIgnore]
        public string Operator
        {
            get
            {
                // ایجاد شرط باز برای انتخاب واقعی
                // اگر نوع شرط بین دو حدي باشد بايد شرط را باز بگذاريم تا براي بقيه هم شرط تعيين شود
                // اگر بازه تعيين شده باشد
                if (!HasOnlyMinValue && !HasOnlyMaxValue)
                    return ConditionType.Operator;
                if (HasOnlyMinValue)
                    return ">=";
                if (HasOnlyMaxValue)
                    return "<=";
                return "";
            }
        }
        [XmlIgnore]
        /// <summary>
        /// پرنت عملگر مورد نظر جهت نمايش در کنترلهاي تحت ويندوز
        /// </summary>
        public string OperatorTitle
        {
            get
            {
                // Boolean fields always show a colon separator, whatever the kind; one-sided
                // ranges use the localized at-least and at-most titles, which mirrors Operator.
                if (Field.Type == EFieldType.Boolean) return ": ";
                if (!HasOnlyMinValue && !HasOnlyMaxValue) return ConditionType.Title;
                if (HasOnlyMinValue) return "بزرگتر\u200Cيا\u200Cمساوي";
                if (HasOnlyMaxValue) return "کوچکتر\u200Cيا\u200Cمساوي";
                return "";
            }
        }

        [XmlIgnore]
        /// <summary>
        /// وجود مقدار
        /// </summary>
        public bool HasValue
        {
            // True when either bound is present; for single and list conditions this comes down to
            // index 0 being set.
            get { return values != null && (HasMinValue || HasMaxValue); }
        }
        /// <summary>
        /// A null entry or an empty string counts as missing; any other object, including zero or
        /// false, counts as present.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// وجود حدپايين
        /// </summary>
        public bool HasMinValue
        {
            // ايا حدپايين تعريف شده
            get { return MinValue != null && (MinValue as string) != string.Empty; }
        }
        /// <summary>
        /// Same rule as HasMinValue applied to index 1, so a list with a single element never has a
        /// maximum.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// وجود حدبالا
        /// </summary>
        public bool HasMaxValue
        {
            // ايا حدبالا تعريف شده
            get { return MaxValue != null && (MaxValue as string) != string.Empty; }
        }
        /// <summary>
        /// Requires ValueType to share a bit with DoubleNumeric and then exactly one bound to be
        /// present, so HasOnlyMinValue and HasOnlyMaxValue are never true together.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// تنها حدپايين
        /// </summary>
        public bool HasOnlyMinValue
        {
            // همچنين بايد ظرفيت برابر دو باشد
            get { return (((ValueType & EValueType.DoubleNumeric)) > 0 && HasMinValue && !HasMaxValue); }
        }
        /// <summary>
        /// When only a maximum is set, index 0 holds null (see the MaxValue setter) and index 1
        /// holds the bound.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// تنها حدبالا
        /// </summary>
        public bool HasOnlyMaxValue
        {
            // همچنين بايد ظرفيت برابر دو باشد
            get { return (((ValueType & EValueType.DoubleNumeric)) > 0 && HasMaxValue && !HasMinValue); }
        }
        [XmlIgnore]
        /// <summary>
        /// مقادير
        /// </summary>
        public List<object> Values
        {
            get { return values; }
            set { values = value; }
        }
        /// <summary>
        /// Refers to index 0, the same slot as MinValue; the setter adds to an empty list rather
        /// than replacing an element.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// مقدار
        /// </summary>
        public object Value
        {
            // اگر شرط در بين اين دو بازه نباشد مقدار برگردانده نمي شود
            get { return Values.Count > 0 ? Values[0] : null; }
            set 
            {
                if (values.Count == 0)
                    values.Add(value);
                else
                    values[0] = value;
            }
        }
        [XmlIgnore]
        /// <summary>
        /// مقدار پايين بازه
        /// </summary>
        public object MinValue
        {
            get { return values.Count > 0 ? values[0] : null; }
            set 
            {
                if (values.Count == 0)
                    values.Add(value);
                else
                    values[0] = value;
            }
        }
        /// <summary>
        /// Writing pads index 0 with null when the list is empty, so the upper bound always sits at
        /// index 1. Example: on an empty list, setting MaxValue to 100 gives [null, 100], which
        /// makes HasMinValue false and HasMaxValue true.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// مقدار بالاي بازه
        /// </summary>
        public object MaxValue
        {
            get { return values.Count > 1 ? values[1] : null; }
            set 
            {
                if (values.Count == 0)
                {
                    values.Add(null);
                    values.Add(value);
                }
                else
                    if (values.Count == 1)
                        values.Add(value);
                    else
                        values[1] = value;
            }
        }
        [XmlIgnore]
        public List<DesignValue> DesignValues
        {
            get { return designValues; }
            set { designValues = value; }
        }
        /// <summary>
        /// Design values follow the same index layout as Values: DesignValue and MinDesignValue
        /// share index 0, and MaxDesignValue pads index 0 with null so that it lands at index 1.
        /// </summary>
        [XmlIgnore]
        public DesignValue DesignValue
        {
            get { return DesignValues.Count > 0 ? DesignValues[0] : null; }
            set 
            { 
                if (designValues.Count == 0)
                    designValues.Add(value);
                else
                    designValues[0] = value;
            }
        }
        [XmlIgnore]
        public DesignValue MinDesignValue
        {
            get { return designValues.Count > 0 ? designValues[0] : null; }
            set 
            {
                if (designValues.Count == 0)
                    designValues.Add(value);
                else
                    designValues[0] = value;
            }
        }
        [XmlIgnore]
        public DesignValue MaxDesignValue
        {
            get { return designValues.Count > 1 ? designValues[1] : null; }
            set 
            {
                if (designValues.Count == 0)
                {
                    designValues.Add(null);
                    designValues.Add(value);
                }
                else
                    if (designValues.Count == 1)
                    designValues.Add(value);
                else
                    designValues[1] = value;
            }
        }
        [XmlIgnore]
        public object LookupValue
        {
            // Reduces Value to its key through the lookup's ValueMember and returns null when
            // there is no value or no lookup; the setter goes the other way, resolving a key into
            // its object with Lookup.GetObject and storing it at index 0.
            get { return Value == null || Field.Lookup == null ? null : Value.GetType().GetProperty(Field.Lookup.ValueMember).GetValue(Value, null); }
            set { Value = Field.Lookup.GetObject(value); }
        }
        [XmlIgnore]
        public Type LookupType
        {
            get
            {
                // Picks the entity type that persisted keys refer to: cluster kinds always use the
                // tree node type, node and both-kind fields the node type, leaf fields the leaf
                // type, other factory fields the business type, and fields without a factory the
                // lookup's own Type. Initialize queries stored keys against this type.
                IFactory factory = Field.Lookup.Factory;
                if (factory != null)
                {
                    if (ConditionType.Type == EConditionType.ClusterOf || ConditionType.Type == EConditionType.InClusterOf)
                        return (factory as ITreeFactory).NodeType;
                    if (field.Type == EFieldType.TreeNode || field.Type == EFieldType.TreeBoth) return (factory as ITreeFactory).NodeType;
                    if (field.Type == EFieldType.TreeLeaf) return (factory as ITreeFactory).LeafType;
                    return factory.BizType;
                }
                else
                    return Field.Lookup.Type;
            }
        }
        [XmlIgnore]
        public string ValueText
        {
            get
            {
                // Builds the value part of the condition according to ValueType; with no bound
                // present it returns null, and a value type that is not listed in the switch
                // yields an empty string.
                if (!HasValue) return null;

                StringBuilder vv = new StringBuilder();
                EValueType ot = ValueType;
                // نحوه محاسبه شرط بر اساس نوع محاسبه آن انجام می شود
                switch (ot)
                {
                    case EValueType.SingleNumeric:
                    case EValueType.SingleCurrency:
                        // Single numeric values must already be strings; NumericText checks them
                        // and throws on text that is not a finite number.
                        vv.Append(NumericText((string)Value));
                        break;
                    case EValueType.SingleText:
                    case EValueType.SingleDate:
                        // Pattern kinds wrap the text in the % wildcard before quoting. Example:
                        // Includes with ab gives '%ab%', StartsWith gives 'ab%' and EndsWith gives
                        // '%ab'.
                        if (ConditionType.Type == EConditionType.Includes)
                            vv.Append(AddCotation("%" + (string)Value + "%"));
                        else if (ConditionType.Type == EConditionType.StartsWith)
                            vv.Append(AddCotation((string)Value + "%"));
                        else if (ConditionType.Type == EConditionType.EndsWith)
                            vv.Append(AddCotation("%" + (string)Value));
                        else
                            vv.Append(AddCotation((string)Value));
                        break;
                    case EValueType.SingleBoolean:
                        // Booleans are written as 1 or 0.
                        vv.Append(Convert.ToString(((bool)Value) ? 1 : 0));
                        break;
                    case EValueType.SingleEnum:
                        // Enum members are written as the integer held in their ValueMember.
                        vv.Append(Convert.ToString((int)Value.GetType().GetProperty(Field.Lookup.ValueMember).GetValue(Value, null)));
                        break;
                    case EValueType.SingleObject:
                    case EValueType.SingleTreeBiz:
                    case EValueType.SingleTreeNode:
                    case EValueType.SingleTreeLeaf:
                    case EValueType.SingleTreeBoth:
                        vv.Append(Convert.ToString(Value.GetType().GetProperty(Field.Lookup.ValueMember).GetValue(Value, null)));
                        break;
                    case EValueType.DoubleNumeric:
                    case EValueType.DoubleCurrency:
                        // Example: Between on Numeric with "10" and "20" gives "10 And 20"; with
                        // only "10" it gives "10", which matches the ">=" that Operator chooses.
                        vv.Append(
                            (HasOnlyMinValue) ? NumericText(MinValue) :
                            (HasOnlyMaxValue) ? NumericText(MaxValue) :
                            NumericText(MinValue) + " And " + NumericText(MaxValue));
                        break;
                    case EValueType.DoubleText:
                    case EValueType.DoubleDate:
                        vv.Append(Convert.ToString(
                            (HasOnlyMinValue) ? AddCotation((string)MinValue) :
                            (HasOnlyMaxValue) ? AddCotation((string)MaxValue) :
                            AddCotation((string)MinValue) + " And " + AddCotation((string)MaxValue)));
                        break;
                    case EValueType.MultipleNumeric:
                    case EValueType.MultipleText:
                    case EValueType.MultipleDate:
                    case EValueType.MultipleEnum:
                    case EValueType.MultipleObject:
                    case EValueType.MultipleTreeBiz:
                    case EValueType.MultipleTreeNode:
                    case EValueType.MultipleTreeLeaf:
                    case EValueType.MultipleTreeBoth:
                    case EValueType.MultipleCurrency:
                        // Produces a parenthesized, comma-separated list, with each element
                        // formatted by the field type. Example: a Numeric In with "1", "2" and "3"
                        // gives "(1, 2, 3)", and Text values are quoted one by one. HasValue has
                        // already ensured at least one element.
                        vv.Append("(");
                        for (int i = 0; i < values.Count; i++)
                        {
                            Object val = values[i];
                            if (i > 0)
                                vv.Append(", ");
                            if (Field.Type == EFieldType.Enum)
                                vv.Append(Convert.ToString((int)val.GetType().GetProperty(Field.Lookup.ValueMember).GetValue(val, null)));
                            else if (Field.Type == EFieldType.Object || Field.Type == EFieldType.TreeNode || Field.Type == EFieldType.TreeBoth || Field.Type == EFieldType.TreeLeaf || Field.Type == EFieldType.TreeBiz)
                            {
                                // When the lookup type is TextValue, each stored value is a JSON
                                // string, and its Value member is written instead of reflecting on
                                // ValueMember.
                                if( Field.Lookup.Type == typeof(TextValue) )
                                {
                                    vv.Append(JsonConvert.DeserializeObject<TextValue>(val.ToString()).Value);
                                }else vv.Append(Convert.ToString(val.GetType().GetProperty(Field.Lookup.ValueMember).GetValue(val, null)));
                            }
                            else
                                vv.Append((Field.Type == EFieldType.Text || Field.Type == EFieldType.Date) ? AddCotation((string)val) : NumericText(val));
                        }
                        if (vv.Length > 0) vv.Append(")");
                        break;
                }
                return vv.ToString();
            }
        }
        public string getValueTitle(int index, bool design = false)
        {            
            // When design titles are requested and the index exists, a design value that holds a
            // value supplies its title first.
            if (design && index < DesignValues.Count && DesignValues[index] != null && DesignValues[index].HasValue)
                return DesignValues[index].Title;
            // Numeric and date values show their stored text, currency gets group separators
            // through AddComma, text is quoted, booleans use the lookup's true and false titles,
            // and lookup-backed values show their DisplayMember or, for TextValue lookups, the
            // Text from the JSON. Other field types give null.
            switch (Field.Type)
            {
                case EFieldType.Numeric:
                case EFieldType.Date:
                    return (string)Values[index];
                case EFieldType.Currency:
                    return AddComma((string)Values[index]);
                case EFieldType.Text:
                    return AddCotation((string)Values[index]);
                case EFieldType.Boolean:
                    if (!(bool)Values[index]) return Field.Lookup.FalseTitle;
                    else return Field.Lookup.TrueTitle;
                case EFieldType.Object:
                case EFieldType.TreeBiz:
                case EFieldType.TreeNode:
                case EFieldType.TreeLeaf:
                case EFieldType.TreeBoth:
                case EFieldType.Enum:
                    if (Field.Lookup.Type == typeof(Common.TextValue) || Field.Lookup.Type == typeof(TextValue))
                    {
                        return JsonConvert.DeserializeObject<TextValue>(Values[index].ToString()).Text.ToString();
                    }
                    return Values[index].GetType().GetProperty(Field.Lookup.DisplayMember).GetValue(Values[index], null).ToString();
            }
            return null;
        }
        public string getValueTitle(bool design = false)
        {
            // A one-sided maximum keeps null at index 0, so that case is let through even though
            // Value is null.
            if (Value == null && !HasOnlyMaxValue) return null;
            // suffix is the localized joining word placed between titles.
            string suffix = ResourceMgr.Instance().GetString(" و ");
            StringBuilder vt = new StringBuilder();
            EValueType ot = ValueType;
            // نحوه محاسبه شرط بر اساس نوع محاسبه آن انجام می شود
            switch (ot)
            {
                case EValueType.SingleNumeric:
                case EValueType.SingleCurrency:
                case EValueType.SingleText:
                case EValueType.SingleDate:
                case EValueType.SingleBoolean:
                case EValueType.SingleEnum:
                case EValueType.SingleObject:
                case EValueType.SingleTreeBiz:
                case EValueType.SingleTreeNode:
                case EValueType.SingleTreeLeaf:
                case EValueType.SingleTreeBoth:
                    vt.Append(getValueTitle(0, design));
                    break;
                // Ranges read as the two titles joined by suffix inside brackets; a one-sided
                // range shows only its bound and uses index 1 when only the maximum is set.
                // Currency ranges and currency lists are not among these cases and give an empty
                // string.
                case EValueType.DoubleNumeric:
                case EValueType.DoubleText:
                case EValueType.DoubleDate:
                    //جهت رعايت ترتيب ساختار گزارش
                    if (HasOnlyMinValue)
                        vt.Append(getValueTitle(0, design));
                    else if (HasOnlyMaxValue)
                        vt.Append(getValueTitle(1, design));
                    else
                        vt.Append(string.Format("[{0}" + suffix + "{1}]",
                                                                getValueTitle(0, design), getValueTitle(1, design)));
                    break;
                case EValueType.MultipleNumeric:
                case EValueType.MultipleText:
                case EValueType.MultipleDate:
                case EValueType.MultipleEnum:
                case EValueType.MultipleObject:
                case EValueType.MultipleTreeBiz:
                case EValueType.MultipleTreeNode:
                case EValueType.MultipleTreeLeaf:
                case EValueType.MultipleTreeBoth:
                    // Example: list values a, b and c give a bracketed text with suffix between
                    // each pair of titles.
                    vt.Append("[");
                    for (int i = 0; i < Values.Count; i++)
                    {
                        if (i > 0)
                            vt.Append(suffix);
                        vt.Append(getValueTitle(i, design));
                    }
                    if (vt.Length > 0) vt.Append("]");
                    break;
            }
            return vt.ToString();
        }
        ////////////////////
        /// <summary>
        /// Format of the condition, {0} is replaced by the field name, {1} by the operator and {2} by the value text.
        /// It can also contain:
        /// {cnd(field_name, index, default value)}: select value from values collection (index start from 0) which correspond with field name, if it is empty or 
        ///                                    not exist then default value will be replaced 
        /// </summary>
        [JsonProperty("Expression")]
        public string Expression
        {
            // When it is not empty, Condition uses this template in place of the field's own
            // condition text.
            get;
            set;
        }

        public string GetExpressionValue(string exp)
        {
            // The pattern matches only cnd calls whose first argument is this condition's
            // FieldName, compared without regard to case, and braces in the name are escaped so
            // they stay literal. Group 1 captures the index or column name and group 2 the default
            // text.
            System.Text.RegularExpressions.Regex mReg = new System.Text.RegularExpressions.Regex(@"\{cnd\(\s*" + this.FieldName.Replace("{", "\\{").Replace("}", "\\}") + @"\s*,\s*([^,]+)\s*,\s*([^,]*)\s*\)\}", System.Text.RegularExpressions.RegexOptions.IgnoreCase); //{cnd(index, default value)}
            string mRes = exp;
            System.Text.RegularExpressions.Match mMatch;
            int index;
            // Each pass rewrites the first remaining match, so the loop ends once no cnd call for
            // this field is left.
            while ((mMatch = mReg.Match(mRes)).Success)
            {
                //Get value index
                string mInd = mMatch.Groups[1].Value;
                string mVal = mMatch.Groups[2].Value;
                //First Priority Parameter Value
                if (Int32.TryParse(mInd, out index) && index >= 0 && index < this.values.Count)
                {
                    mInd = Convert.ToString(this.values[index]);
                    if (!CalrenorOther.Empty(mInd)) mVal = mInd;
                }
                //2nd-Priority Field value
                else
                {
                    // Here the first argument is used as a column name: this condition's own text
                    // is built for that name, ignoring the field's ConditionFormat, and an empty
                    // result keeps the default.
                    mInd = this.getCalculatedCondition(mInd, false);
                    if (!CalrenorOther.Empty(mInd)) mVal = mInd;
                }
                mRes = mRes.Substring(0, mMatch.Index) + mVal + mRes.Substring(mMatch.Index + mMatch.Length);
            }
            return mRes;
        }
        /// <summary>
        /// Condition at SQL using when UsSql was set (default)
        /// </summary>
        /// <returns>condition</returns>
        public string Condition(string fldName = null, bool useFormat = true)
        {
            // Returns null until both a field and a condition kind are bound.
            if (Field == null || conditionType == null) return null;
            if (CalrenorOther.Empty(fldName)) fldName = Field.Name;
            // A custom Expression takes priority: its cnd calls are expanded first, and
            // string.Format then fills {0} with the column name, {1} with Operator and {2} with
            // ValueText.
            if (!CalrenorOther.Empty(Expression))
                return string.Format(GetExpressionValue(Expression),
                        fldName,
                        Operator,
                        ValueText
                );
            return getCalculatedCondition(fldName, useFormat);
        }
        /// <summary>
        /// Returns True when the condition is written in SQL
        /// </summary>
        public bool UseSql
        {
            get {
                // The flag is read from the field's parent's parent, so Field must be bound and
                // its parents set.
                return field.Parent.Parent.UseSql;
            }
        }

        ////////////////////
        private string getCalculatedCondition(string fldName = null, bool useFormat = true)
        {
            // Returns null until bound, and the column name defaults to Field.Name. Kinds other
            // than ClusterOf and InClusterOf end as the column, Operator and ValueText joined by
            // spaces, for example "Price >= 10".
            if (Field == null || conditionType == null) return null;
            if (CalrenorOther.Empty(fldName)) fldName = Field.Name;
            // A field's ConditionFormat, when useFormat allows it, replaces the built text and
            // uses the same three placeholders as Expression; GetExpressionValue passes false, so
            // it always gets the plain built text.
            if (useFormat && !CalrenorOther.Empty(Field.ConditionFormat))
                return string.Format(Field.ConditionFormat,
                            fldName,
                            Operator,
                            ValueText
                        );
            //2013-03-09      ClusterOf, InClusterOf
            if (ConditionType.Type == EConditionType.ClusterOf)
            {
                // For ClusterOf, the single Value must be a tree node, which builds its own
                // condition for the column in SQL or non-SQL form; node, leaf and both-kind fields
                // pass false as the extra argument, and other fields use the node's default.
                if (Field.Type == EFieldType.TreeNode || Field.Type == EFieldType.TreeLeaf || Field.Type == EFieldType.TreeBoth)
                    return  !UseSql ?
                            (Value as ITreeNode).GetClusterCondition(fldName, false) :
                            (Value as ITreeNode).GetSqlClusterCondition(fldName, false);
                else
                    return  !UseSql ? 
                            (Value as ITreeNode).GetClusterCondition(fldName) :
                            (Value as ITreeNode).GetSqlClusterCondition(fldName);
            }
            else if (ConditionType.Type == EConditionType.InClusterOf)
            {
                // For InClusterOf, the IDs of all values become one IN condition, and in SQL mode
                // the column placeholder is written as "{0}.ID"; the tree factory then wraps that
                // condition for the node part of the tree.
                string s = Solvorio.Common.Condition.MakeInNumeric(UseSql?"{0}.ID":"{0}", Values.Select(o => ((IBizObject)o).ID));
                if (Field.Type == EFieldType.TreeNode || Field.Type == EFieldType.TreeLeaf || Field.Type == EFieldType.TreeBoth)
                    return  !UseSql ? 
                            (Field.Lookup.Factory as ITreeFactory).GetTreeCondition(ETreePart.Node, fldName, s, false) :
                            (Field.Lookup.Factory as ITreeFactory).GetSqlTreeCondition(ETreePart.Node, fldName, s, false);
                else
                    return  !UseSql ? 
                            (Field.Lookup.Factory as ITreeFactory).GetTreeCondition(ETreePart.Node, fldName, s) :
                            (Field.Lookup.Factory as ITreeFactory).GetSqlTreeCondition(ETreePart.Node, fldName, s);
            }
            else
                return fldName + " " + Operator + " " + ValueText;
        }

        [XmlIgnore]
        public List<ConditionType> ConditionTypes
        {
            // Filled only by OnFieldChanged and null until a Field is bound.
            get { return conditionTypes; }
        }
        [XmlIgnore]
        public string Title
        {
            get
            {
                // Produces a readable sentence in the report's language rather than condition
                // text. Between and the one-sided kinds use a from/to phrasing with the raw bound
                // values; the other kinds use the field title, an operator title and the value
                // titles.
                if (Field == null || conditionType == null) return null;
                if (ConditionType.Type == EConditionType.Between && !HasOnlyMinValue && !HasOnlyMaxValue)
                    return "از " + Field.Title + " " + MinValue?.ToString() + " تا " + MaxValue?.ToString();
                if ((ConditionType.Type == EConditionType.Between && HasOnlyMinValue) || ConditionType.Type == EConditionType.GreaterThanOrEqual)
                    return "از " + Field.Title + " " + MinValue?.ToString();
                else if ((ConditionType.Type == EConditionType.Between && HasOnlyMaxValue) || ConditionType.Type == EConditionType.LessThanOrEqual)
                    return "تا " + Field.Title + " " + MaxValue?.ToString();

                string opr = OperatorTitle;
                // Equals reads as a plain colon. For InClusterOf a single value shows a colon when
                // it is a leaf and a sub-branch label when it is a node; several values show an
                // includes label only when every value is a leaf, and otherwise OperatorTitle
                // stays. The values must be tree nodes here.
                if (conditionType.Type == EConditionType.Equals)
                    opr = ":";
                else if (ConditionType.Type == EConditionType.InClusterOf)
                {
                    if (values.Count == 1)
                    {
                        opr = (this.Value as ITreeNode).IsLeaf ? ":" : "زيرشاخه";
                    }
                    else
                    {
                        bool within = true;
                        foreach (ITreeNode n in this.values)
                        {
                            if (!n.IsLeaf)
                            {
                                within = false;
                                break;
                            }
                        }
                        if (within)
                        {
                            opr = "شامل";
                        }

                    }
                }
                return Field.Title + " " + opr + " " + getValueTitle();
            }
        }

        [XmlIgnore]
        public string DesignTitle
        {
            get
            {
                if (Field == null || conditionType == null) return null;
                // Same shape as the final part of Title, but design titles are used wherever
                // design values exist.
                return Field.Title + " " + OperatorTitle + " " + getValueTitle(true);
            }
        }

        [XmlIgnore]
        public EValueType ValueType
        {
            get
            {
                // Combines the condition kind with the field type: comparison and pattern kinds
                // give a Single type, Between a Double type, and In or InClusterOf a Multiple
                // type. Pairs not listed, such as Between on a Boolean field, stay None, which
                // makes ValueText and getValueTitle produce empty text. Throws when no
                // ConditionType is bound.
                EValueType ret = EValueType.None;
                switch (ConditionType.Type)
                {
                    case EConditionType.Equals:
                    case EConditionType.NotEquals:
                    case EConditionType.GreaterThan:
                    case EConditionType.LessThan:
                    case EConditionType.GreaterThanOrEqual:
                    case EConditionType.LessThanOrEqual:
                    case EConditionType.ClusterOf:
                    case EConditionType.Includes:
                    case EConditionType.StartsWith:
                    case EConditionType.EndsWith:
                        switch (Field.Type)
                        {
                            case EFieldType.Boolean: ret = EValueType.SingleBoolean; break;
                            case EFieldType.Enum: ret = EValueType.SingleEnum; break;
                            case EFieldType.Object: ret = EValueType.SingleObject; break;
                            case EFieldType.TreeNode: ret = EValueType.SingleTreeNode; break;
                            case EFieldType.TreeBoth: ret = EValueType.SingleTreeBoth; break;
                            case EFieldType.TreeLeaf: ret = EValueType.SingleTreeLeaf; break;
                            case EFieldType.TreeBiz: ret = EValueType.SingleTreeBiz; break;
                            case EFieldType.Date: ret = EValueType.SingleDate; break;
                            case EFieldType.Text: ret = EValueType.SingleText; break;
                            case EFieldType.Numeric: ret = EValueType.SingleNumeric; break;
                            case EFieldType.Currency: ret = EValueType.SingleCurrency; break;
                        }
                        break;
                    case EConditionType.Between:
                        switch (Field.Type)
                        {
                            case EFieldType.Enum: ret = EValueType.DoubleEnum; break;
                            case EFieldType.Object: ret = EValueType.DoubleObject; break;
                            case EFieldType.Date: ret = EValueType.DoubleDate; break;
                            case EFieldType.Text: ret = EValueType.DoubleText; break;
                            case EFieldType.Numeric: ret = EValueType.DoubleNumeric; break;
                            case EFieldType.Currency: ret = EValueType.DoubleCurrency; break;
                        }
                        break;
                    case EConditionType.In:
                    case EConditionType.InClusterOf:
                        switch (Field.Type)
                        {
                            case EFieldType.Enum: ret = EValueType.MultipleEnum; break;
                            case EFieldType.Object: ret = EValueType.MultipleObject; break;
                            case EFieldType.TreeNode: ret = EValueType.MultipleTreeNode; break;
                            case EFieldType.TreeBoth: ret = EValueType.MultipleTreeBoth; break;
                            case EFieldType.TreeLeaf: ret = EValueType.MultipleTreeLeaf; break;
                            case EFieldType.TreeBiz: ret = EValueType.MultipleTreeBiz; break;
                            case EFieldType.Date: ret = EValueType.MultipleDate; break;
                            case EFieldType.Text: ret = EValueType.MultipleText; break;
                            case EFieldType.Numeric: ret = EValueType.MultipleNumeric; break;
                            case EFieldType.Currency: ret = EValueType.MultipleCurrency; break;
                        }
                        break;
                }
                return ret;
            }
        }

        /// <summary>
        /// Loads the kinds allowed for the new field type. If the current kind is still allowed it
        /// is assigned again, which only re-runs the value check in the ConditionType setter;
        /// otherwise the first allowed kind is chosen, so an empty list of kinds would throw at
        /// ConditionTypes[0].
        /// </summary>
        public virtual void OnFieldChanged()
        {
            //If it is not class member, do nothing
            if (field == null) return;
            this.conditionTypes = ConditionType.GetConditionTypes(field.Type);
            foreach (ConditionType condtype in ConditionTypes)
            {
                if (ConditionType != null && ConditionType.Type == condtype.Type)
                {
                    ConditionType = ConditionType;
                    return;
                }
            }
            ConditionType = ConditionTypes[0];
        }

        public void AddValue(object xValue)
        {
            // A value whose type differs from the lookup type is treated as a key and resolved to
            // its object through Lookup.GetObject, and an unresolved key throws. Values already of
            // the lookup type, and any value on a field without a lookup, are added as given.
            if (Field.Lookup != null && !xValue.GetType().Equals(Field.Lookup.Type))
            {
                object met = Field.Lookup.GetObject(xValue);
                if (met != null)
                {
                    Values.Add(met);
                }
                else throw new Exception("Invalid value " + xValue.ToString());
            }
            else Values.Add(xValue);
        }

        public void ExecDesignValues()
        {
            try
            {
                // Runs every design value that has a statement and stores its result at the same
                // index in values, appending when that index is past the end. Any exception from
                // Execute ends the loop and is discarded, and results stored before it are kept.
                for (int i = 0; i < designValues.Count; i++)
                {
                    DesignValue dValue = designValues[i];
                    if (dValue != null && !string.IsNullOrEmpty(dValue.Statement))
                    {
                        if (i >= values.Count)
                            values.Add(dValue.Execute());
                        else values[i] = dValue.Execute();
                    }
                }
            }
            catch (Exception ex) { }
        }
        #endregion
        #region Private Methods

        /// <summary>
        /// Removes every occurrence of the current culture's currency group separator so that
        /// AddComma can regroup input that already has separators. Example in a culture that groups
        /// with a comma: "1,234" becomes "1234".
        /// </summary>
        private string OmitComma(string inStr)
        {
            string ret = "";
            string str = inStr;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                if (c != System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator[0])
                    ret += c.ToString();
            }
            return ret;
        }

        private string AddComma(string inStr)
        {
            inStr = OmitComma(inStr);
            // The sign is set aside so that it is not counted as a digit while grouping.
            bool neg = inStr.Length > 0 && inStr[0] == '-';
            if (neg)
                inStr = inStr.Remove(0, 1);
            string ret = "";
            // A dot is looked for first, and the culture's currency decimal separator only when
            // there is no dot; the fractional part is appended unchanged after grouping.
            int decPos = inStr.IndexOf('.');     // Operating system should be supported
            if (decPos == -1)
                decPos = inStr.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyDecimalSeparator[0]);
            string str = decPos != -1 ? inStr.Substring(0, decPos) : inStr;
            for (int i = 0; i < str.Length; i++)
            {
                // Inserts a separator before each position whose count of remaining digits is a
                // multiple of three. Example with a comma separator: "-1234567.5" gives digits
                // "1234567" with separators before the 2nd and 5th digits, so the result is
                // "-1,234,567.5".
                if (i > 0 && (str.Length - i) % 3 == 0)
                    ret += System.Globalization.NumberFormatInfo.CurrentInfo.CurrencyGroupSeparator[0].ToString();
                ret += str[i].ToString();
            }
            if (neg)
                ret = "-" + ret;
            if (decPos != -1)
                ret += inStr.Substring(decPos, inStr.Length - decPos);
            return ret;
        }

        private string OmitCotation(string inStr)
        {
            // null passes through unchanged.
            if (inStr == null)
                return null;
            string ret = "";
            string str = inStr;
            for (int i = 0; i < str.Length; i++)
            {
                char c = str[i];
                // Every single and double quote is dropped rather than escaped. Example: O'Neil
                // becomes ONeil, so AddCotation returns 'ONeil'.
                if (c != '\'' &&
                    c != '\"')
                    ret += c.ToString();
            }
            return ret;
        }

        private string AddCotation(string inStr)
        {
            return "'" + OmitCotation(inStr) + "'";
        }

        private string NumericText(object inValue)
        {
            // Parsing uses the invariant culture with float style, so "1e3" and " -2.5 " pass,
            // while NaN, infinity and non-numeric text throw. The trimmed original text is
            // returned, not the parsed number, so "1e3" stays "1e3".
            string str = Convert.ToString(inValue, CultureInfo.InvariantCulture);
            double num;
            if (!double.TryParse(str, NumberStyles.Float, CultureInfo.InvariantCulture, out num) ||
                double.IsNaN(num) || double.IsInfinity(num))
                throw new Exception("Invalid value " + str);
            return str.Trim();
        }
        #endregion

        #region overrites
        public override void Initialize(ReportBody parent)
		{
            // The order below matters: the candidate fields must be set before FieldName, and
            // FieldName before ConditionTypeType, because resolving the field through
            // OnFieldChanged is what fills the allowed kinds. Values are cleared first so that the
            // list is rebuilt only from persisted data.
            base.Initialize(parent);
            fields = parent.ConditionFields;
            values.Clear();
            FieldName = persistFieldName;
            ConditionTypeType = persistConditionType;
            // With no matching field, or no persisted values, nothing more is restored, and design
            // values are skipped as well.
            if (Field == null) return;
            //تخصيص مقادير در صورت تعريف شده باشد
            if (persistValues == null) return;
            //در صورتي که فيلد انوم باشد بايد با توجه به ويژگي مقدار مقدار گير انوم مورد نظر را جستجو نماييم
            if (Field.Type == EFieldType.Enum)
            {
                // Enum keys are mapped back to their members one by one through the lookup.
                foreach (object val in persistValues)
                {
                    Values.Add(Field.Lookup.GetObject(val));
                }
            }
            //در صورتي که فيلد از نوع شئ باشد بايد با توجه به ويژگي مقدار شئ مورد نظر را جستجو نماييم
            else if (Field.Type == EFieldType.Object ||
                    Field.Type == EFieldType.TreeNode ||
                    Field.Type == EFieldType.TreeBoth ||
                    Field.Type == EFieldType.TreeLeaf ||
                    Field.Type == EFieldType.TreeBiz)
            {
                // Object and tree keys are loaded with a single query against LookupType that
                // matches the lookup's ValueMember against all persisted keys, and the session is
                // closed right after; keys with no matching row add nothing.
                if (persistValues.Length > 0)
                {
                    DBSession session = new DBSession(false, true);
                    System.Collections.IList objects = session.Session.CreateQuery(
                                                    "Select o From " + LookupType.ToString() + " o Where o." +
                                                    Field.Lookup.ValueMember + " In (:values)")
                                                    .SetParameterList("values", persistValues).List();
                    session.Close();
                    foreach (object _val in objects)
                    {
                        Values.Add(_val);
                    }
                }
            }
            else if (persistValues != null)
                Values.AddRange(persistValues);
            //Design values
            if (persistDesignValues == null) return;
            // Each persisted name must resolve to a registered design value, or loading stops with
            // an exception; once all are attached, executing them overwrites the matching entries
            // of Values.
            foreach (string _val in persistDesignValues)
            {
                DesignValue des = global::Solvorio.Report.DesignValues.Get(_val);
                if (des == null) throw new Exception("Design value " + _val + " Not found");
                DesignValues.Add(des);
            }
            ExecDesignValues();
        }

        public void Validate()
        {
            // Checked only for Between with both bounds present. Date and text bounds use a
            // culture-sensitive string comparison and the others are converted to double, and an
            // upper bound below the lower bound throws with a localized message. Example: numeric
            // bounds 20 to 10 throw, and text bounds "b" to "a" throw as well.
            if (MinValue != null && MaxValue != null && ConditionType.Type == EConditionType.Between)
            {
                if (
                    // در صورتي که فيلد تاريخ باشد بايد از تابع استرينگ کامپيرتو استفاده گردد
                    (Field.Type == EFieldType.Date || Field.Type == EFieldType.Text) ?
                        Convert.ToString(MaxValue).CompareTo(Convert.ToString(MinValue)) < 0 :
                        Convert.ToDouble(MaxValue) < Convert.ToDouble(MinValue)
                   )
                {
                    throw new Exception(ResourceMgr.Instance().GetString("شروع محدوده از مقدار پايان بيشتر است"));
                }
            }
        }
        #endregion
    }
}
