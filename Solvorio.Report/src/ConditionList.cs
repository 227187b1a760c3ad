/*
 * Keeps a report's chosen conditions as a bindable list of ConditionInfo items tied to a parent
 * ReportBody, and builds new conditions with defaults and a generated key. Every Add overload
 * funnels into a NewCondition overload, and the base BindingList Add then stores the result.
 * NewCondition chains from the no-argument version (defaults and key) through field name and
 * condition type to values or design values. The ConditionField overloads also register the field
 * in the parent's ConditionFields when it is not there yet. Parent must be set through New or
 * Initialize before fields are read or conditions are made.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using Solvorio.Common;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    public class ConditionList : BindingList<ConditionInfo>
    {
        public ConditionList()
        {

        }

        /// <summary>
        /// Returns an empty list already bound to parent; the public parameterless constructor
        /// leaves Parent null until Initialize is called.
        /// </summary>
        public static ConditionList New(ReportBody parent)
        {
            ConditionList newLabel = new ConditionList();
            newLabel.Initialize(parent);
            return newLabel;
        }

        public ReportBody Parent { get; private set; }

        /// <summary>
        /// Read from the parent on every access, so it is null while Parent is null, and a later
        /// replacement of ReportBody.ConditionFields is seen at once.
        /// </summary>
        private BindingList<ConditionField> fields
        {
            get
            {
                return Parent?.ConditionFields;
            }
        }
        [XmlIgnore, Newtonsoft.Json.JsonIgnore]
        public BindingList<ConditionField> Fields { get { return fields; } }
        /// <summary>
        /// The null is cast to DesignValue[] so the call resolves to the design-value overload; a
        /// null array leaves the new condition's DesignValues untouched.
        /// </summary>
        public void Add(ConditionField field, EConditionType type)
        {
            Add(field, type, (DesignValue[])null);
        }

        public void Add(ConditionField field, EConditionType type, object[] values)
        {
            // Registers the field in the shared parent catalog before NewCondition looks it up by
            // name; a field already present is not added twice.
            if (!fields.Contains(field))
            {
                fields.Add(field);
            }
            Add(NewCondition(field.Name, type, values));
        }

        /// <summary>
        /// Always builds a two-element array, so Values ends up with two entries even when value2
        /// is omitted: Add(f, t, 5) gives Values [5, null].
        /// </summary>
        public void Add(ConditionField field, EConditionType type, object value1, object value2 = null)
        {
            Add(field, type, new object[] { value1, value2 });
        }

        public void Add(ConditionField field, EConditionType type, DesignValue[] designValues)
        {
            if (!fields.Contains(field))
            {
                fields.Add(field);
            }
            Add(NewCondition(field.Name, type, designValues));
        }

        public void Add(ConditionField field, EConditionType type, DesignValue designValue1, DesignValue designValue2 = null)
        {
            Add(field, type, new DesignValue[] { designValue1, designValue2 });
        }

        /// <summary>
        /// Unlike the ConditionField overloads, nothing is added to Fields here, so the name has to
        /// resolve through the existing catalog; NewCondition throws when no field gets attached.
        /// </summary>
        public void Add(string fieldName, EConditionType type)
        {
            Add(fieldName, type, (DesignValue[])null);
        }

        public void Add(string fieldName, EConditionType type, object value1, object value2 = null)
        {
            Add(fieldName, type, new object[] { value1, value2 });
        }

        public void Add(string fieldName, EConditionType type, DesignValue designValue1, DesignValue designValue2 = null)
        {
            Add(fieldName, type, new DesignValue[] { designValue1, designValue2 });
        }

        public void Add(string fieldName, EConditionType type, object[] values)
        {
            Add(NewCondition(fieldName, type, values));
        }

        public void Add(string fieldName, EConditionType type, DesignValue[] designValues)
        {
            Add(NewCondition(fieldName, type, designValues));
        }

        /// <summary>
        /// Linear search by Key with ordinal string equality; an empty list gives false.
        /// </summary>
        public bool Contains(string Key)
        {
            foreach (ConditionInfo item in this)
            {
                if (item.Key == Key)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Get returns the first item whose Key matches, or null. Set replaces that item in place;
        /// a key not present gives IndexOf(null) = -1, and the base indexer then throws.
        /// </summary>
        public ConditionInfo this[string Key]
        {
            get
            {
                foreach (ConditionInfo item in this)
                {
                    if (item.Key == Key)
                        return item;
                }

                return null;
            }
            set
            {
                this[this.IndexOf(this[Key])] = value;
            }
        }

        public string Serialize()
        {
            return Serializer.Serialize(this);
        }

        public static ConditionList Deserialize(string xml)
        {
            return (ConditionList)Serializer.Deserialize(typeof(ConditionList), xml);
        }

        /// <summary>
        /// Returns the first free key in a fixed sequence: single letters A to Z, then the prefix
        /// grows by one letter per round ("A", then "AB", then "ABC"), giving AA..AZ, then ABA..ABZ
        /// and so on. Example: with A..Z and AA taken the result is AB; if B is later removed, B is
        /// handed out again, since gaps are filled first. When all 676 candidates of the 26 rounds
        /// are taken it throws with a resource message.
        /// </summary>
        [XmlIgnore, Newtonsoft.Json.JsonIgnore]
        public string NextKey
        {
            get
            {
                string title = "";
                for (char c = 'A'; c <= 'Z'; c++)
                {
                    for (char d = 'A'; d <= 'Z'; d++)
                    {
                        bool found = false;
                        foreach (ConditionInfo item in this)
                        {
                            if (title + d.ToString() == item.Key)
                                found = true;
                        }
                        if (!found)
                            return title + d.ToString();
                    }
                    title += c.ToString();
                }
                throw new Exception(Solvorio.Resource.ResourceMgr.Instance().GetString("تعداد شرطها بيشتر از حد مجاز است"));
            }
        }

        /// <summary>
        /// Sets Parent and pushes it into every existing item; items that did not come through
        /// NewCondition, such as those from Deserialize, are linked only by this call.
        /// </summary>
        public void Initialize(ReportBody parent)
        {
            this.Parent = parent;
            foreach (ConditionInfo item in this)
            {
                item.Initialize(parent);
            }
        }

        /// <summary>
        /// Builds but does not add a condition: parent-linked, with the first field and the first
        /// condition type as defaults, and a key from NextKey. The key is computed against the
        /// current list, so each new condition has to be added before the next one is created or
        /// both get the same key.
        /// </summary>
        public ConditionInfo NewCondition()
        {
            ConditionInfo newCondition = new ConditionInfo();
            newCondition.Initialize(this.Parent);
            if (Fields != null && Fields.Count > 0)
            {
                newCondition.Field = Fields[0];
            }
            if (newCondition.ConditionTypes != null && newCondition.ConditionTypes.Count > 0)
            {
                newCondition.ConditionType = newCondition.ConditionTypes[0];
            }
            newCondition.Key = NextKey;

            return newCondition;
        }

        public ConditionInfo NewCondition(string fieldName)
        {
            ConditionInfo newCondition = NewCondition();
            newCondition.FieldName = fieldName;
            // Throws "Invalid FieldInfo" when no field is attached after FieldName is assigned,
            // for example when Fields was empty.
            if (newCondition.Field == null)
            {
                throw new Exception("Invalid FieldInfo");
            }

            return newCondition;
        }

        public ConditionInfo NewCondition(string fieldName, EConditionType cndType)
        {
            ConditionInfo newCondition = NewCondition(fieldName);
            // Scans every type the chosen field offers, and when several match, the last one wins.
            // When none matches, ConditionType keeps its default and the check below fails.
            foreach (ConditionType item in newCondition.ConditionTypes)
            {
                if (item.Type == cndType)
                {
                    newCondition.ConditionType = item;
                }
            }
            if (newCondition.ConditionType.Type != cndType)
            {
                throw new Exception("Invalid ConditionType");
            }

            return newCondition;
        }

        public ConditionInfo NewCondition(string fieldName, EConditionType cndType, object[] values)
        {
            ConditionInfo newCondition = NewCondition(fieldName, cndType);
            // A null array keeps the condition's existing Values; otherwise the array's items are
            // copied into a new List.
            if (values != null)
            {
                newCondition.Values = new List<object>(values);
            }

            return newCondition;
        }

        public ConditionInfo NewCondition(string fieldName, EConditionType cndType, DesignValue[] designValues)
        {
            ConditionInfo newCondition = NewCondition(fieldName, cndType);
            if (designValues != null)
            {
                newCondition.DesignValues = new List<DesignValue>(designValues);
            }

            return newCondition;
        }

    }
}
