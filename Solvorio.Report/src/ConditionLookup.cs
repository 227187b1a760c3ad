/*
 * Describes where a condition's selectable values come from and maps a stored value back to its
 * item. A lookup is built from one of four sources: an explicit list with display and value member
 * names, a bool or enum type, a factory name resolved through DesignValue.Execute, or a pair of
 * true/false titles. Only members marked JsonProperty are persisted. After loading, Initialize
 * rebuilds DataSource from Values or from the type and re-resolves the factory, and it also runs
 * whenever Field is assigned. GetObject then searches DataSource by the ValueMember property.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;

using Solvorio.Common;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    public class ConditionLookup
    {
        #region " Constructors "

        public ConditionLookup()
        {
        }

        /// <summary>
        /// When type is given, both member names must be properties of it, checked through
        /// TypeDescriptor, or construction throws; a null type skips the check. values becomes both
        /// the persisted Values and the current DataSource.
        /// </summary>
        public ConditionLookup(Type type, IList values, string displayMember, string valueMember, ViewColumnCollection viewColumns = null)
        {
            this.Type = type;
            if (type != null)
            {
                if (System.ComponentModel.TypeDescriptor.GetProperties(Type)[valueMember] == null)
                {
                    throw new Exception("ValueMember is not a property of Type " + Type.ToString());
                }
                if (System.ComponentModel.TypeDescriptor.GetProperties(Type)[displayMember] == null)
                {
                    throw new Exception("DisplayMember is not a property of Type " + Type.ToString());
                }
            }
            this.DataSource = this.values = values;
            ValueMember = valueMember;
            DisplayMember = displayMember;
            if (viewColumns != null)
            {
                ViewColumns = viewColumns;
            }
        }

        /// <summary>
        /// Accepts only bool or an enum type; anything else, including null, throws. DataSource
        /// stays null until Initialize builds the text/value list.
        /// </summary>
        public ConditionLookup(Type type)
        {
            if (type == null || !(typeof(bool).IsAssignableFrom(type) || type.IsEnum))
            {
                throw new Exception("Invalid Type");
            }
            this.Type = type;
        }

        /// <summary>
        /// A name that resolves through Type.GetType is kept as a type and must be bool or an enum.
        /// Any other name is stored as a factory name but not resolved, so Factory stays null until
        /// Initialize runs. A call with a single string binds here rather than to the factory
        /// overload, which would need its default parameters.
        /// </summary>
        public ConditionLookup(string typeName)
        {
            if (Type.GetType(typeName) != null)
            {
                this.PersistType = typeName;
                this.Type = Type.GetType(persistType);
                if (!(typeof(bool).IsAssignableFrom(type) || type.IsEnum))
                {
                    throw new Exception("Invalid Type");
                }
            }
            else
            {
                this.PersistFactory = typeName;
            }

        }

        /// <summary>
        /// Chains to the list constructor with a null type, so the member names are not validated.
        /// The factory must then resolve right away, or construction throws.
        /// </summary>
        public ConditionLookup(string factoryName, string displayMember = "Name", string valueMember = "ID") : this(null, null, displayMember, valueMember)
        {
            this.PersistFactory = factoryName;
            this.factory = getFactory();
            if (this.factory == null)
            {
                throw new Exception("Invalid Factory");
            }
        }

        /// <summary>
        /// Stores only the two titles; Type, DataSource and Factory stay null. A call with exactly
        /// two strings binds here rather than to the factory overload.
        /// </summary>
        public ConditionLookup(string TrueTitle, string FalseTitle)
        {
            this.TrueTitle = TrueTitle;
            this.FalseTitle = FalseTitle;
        }

        #endregion

        #region " private fields "

        ConditionField field;
        string persistType;
        Type type;
        string persistFactory;
        Solvorio.Common.IFactory factory;
        object dataSource;
        ViewColumnCollection viewColumns;
        string valueMember;
        string displayMember;
        object values;
        string trueTitle;
        string falseTitle;

        #endregion

        /// <summary>
        /// Not persisted; each assignment runs Initialize, so DataSource and Factory are rebuilt
        /// every time.
        /// </summary>
        [XmlIgnore]
        public ConditionField Field { get { return field; } set { field = value; Initialize(); } }

        /// <summary>
        /// Persisted under the JSON name "Type". Setting it re-resolves the type, which becomes
        /// null when the name does not resolve; either setter keeps both fields in step.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Type")]
        public string PersistType { get { return persistType; }
            set
            {
                persistType = value;
                type = persistType == null ? null : Type.GetType(persistType);
            }
        }

        /// <summary>
        /// Stores the assembly-qualified name so the type can be resolved again after a JSON round
        /// trip.
        /// </summary>
        [XmlIgnore]
        public Type Type { get { return type; }
            set
            {
                this.type = value;
                persistType = type == null ? null : type.AssemblyQualifiedName;
            }
        }

        [Newtonsoft.Json.JsonProperty("Factory")]
        [DebuggerHidden()]
        public string PersistFactory { get { return persistFactory; } set { persistFactory = value; } }

        /// <summary>
        /// Evaluates the persisted factory name with DesignValue.Execute; a result that is not an
        /// IFactory becomes null.
        /// </summary>
        [DebuggerHidden()]
        Solvorio.Common.IFactory getFactory()
        {
            return DesignValue.Execute(persistFactory) as Solvorio.Common.IFactory;
        }

        [XmlIgnore]
        public Solvorio.Common.IFactory Factory
        {
            get
            {
                return factory;
            }
        }

        [XmlIgnore]
        public object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; }
        }

        [XmlIgnore]
        public ViewColumnCollection ViewColumns
        {
            get { return viewColumns; }
            set { viewColumns = value; }
        }

        [Newtonsoft.Json.JsonProperty]
        public string ValueMember
        {
            get { return valueMember; }
            set { valueMember = value; }
        }

        [Newtonsoft.Json.JsonProperty]
        public string DisplayMember { get { return displayMember; } set { displayMember = value; } }

        /// <summary>
        /// Persisted as a plain object; Initialize copies it into DataSource when it is not null.
        /// </summary>
        [Newtonsoft.Json.JsonProperty]
        public object Values { get { return values; } set { values = value; } }
        [Newtonsoft.Json.JsonProperty]
        public string TrueTitle { get { return trueTitle; } set { trueTitle = value; } }
        [Newtonsoft.Json.JsonProperty]
        public string FalseTitle { get { return falseTitle; } set { falseTitle = value; } }

        /// <summary>
        /// Returns the first DataSource item whose ValueMember property equals value, or null when
        /// there is no source or no match. The property is found by reflection on each item's
        /// runtime type. For enum properties, value is parsed from its string form, so a name and a
        /// number both match: for an enum with Red = 2, both "Red" and 2 find the item holding Red.
        /// </summary>
        public object GetObject(object value)
        {
            if (DataSource == null)
            {
                return null;
            }
            foreach (object item in (IEnumerable)DataSource)
            {
                object pValue = item.GetType().GetProperty(ValueMember).GetValue(item, null);
                if (pValue is Enum)
                {
                    if (pValue.Equals(Enum.Parse(pValue.GetType(), value.ToString())))
                    {
                        return item;
                    }
                }
                else
                {
                    if (pValue.Equals(value))
                    {
                        return item;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Builds display/value pairs. For bool there are exactly two entries, true then false,
        /// with fixed labels. For an enum there is one entry per value in Enum.GetValues order,
        /// with text from CalrenorOther.GetEnumDescription. Any other type throws.
        /// </summary>
        List<TextValue> getTypeValueList(Type type)
        {
            List<TextValue> textValues = new List<TextValue>();
            if (typeof(bool).IsAssignableFrom(type))
            {
                textValues.Add(new TextValue("بلي", true));
                textValues.Add(new TextValue("خير", false));
                return textValues;
            }
            if (type.IsEnum)
            {
                foreach (object value in Enum.GetValues(type))
                {
                    textValues.Add(new TextValue(CalrenorOther.GetEnumDescription(type, value), value));
                }
            }
            else
            {
                throw new Exception("Invalid Type");
            }

            return textValues;
        }

        /// <summary>
        /// Order matters: Values is copied in first, and a bool or enum type then replaces it with
        /// the generated list and fixes the members to "Value" and "Text", so a typed lookup
        /// ignores Values. The factory is re-resolved last and may end up null.
        /// </summary>
        public void Initialize()
        {
            if (values != null)
            {
                this.dataSource = values;
            }
            if (type != null)
            {
                if (typeof(bool).IsAssignableFrom(type) || type.IsEnum)
                {
                    this.DataSource = getTypeValueList(type);
                    this.ValueMember = "Value";
                    this.DisplayMember = "Text";
                }
            }
            this.factory = getFactory();
        }
    }
}
