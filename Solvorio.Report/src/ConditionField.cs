/*
 * Describes a field the user can filter a report on, with an optional lookup that supplies choices
 * and a format that shapes its SQL condition. The constructors keep the lookup consistent with the
 * type. Boolean fields get a default true/false lookup. Enum fields must be given a lookup or an
 * enum type, and the custom-control constructor accepts only Custom fields.
 */
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    [JsonObject(MemberSerialization.OptIn)]
    public class ConditionField : AbstractField
    {
        public ConditionField()
        {
        }

        public ConditionField(string name, string title, EFieldType type)
        {
            this.Name = name;
            this.Title = title;
            this.Type = type;

            // Enum fields cannot be created through this constructor because it has no lookup; use
            // a constructor that takes a ConditionLookup or an enum Type.
            if (type == EFieldType.Boolean)
                Lookup = new ConditionLookup() { TrueTitle = "بلي", FalseTitle = "خير" };
            if (type == EFieldType.Enum)
                throw new Exception("ConditionLookup is not specified");
        }

        public ConditionField(string name, string title, EFieldType type, ConditionLookup lookupInfo)
        {
            this.Name = name;
            this.Title = title;
            this.Type = type;
            Lookup = lookupInfo;
        }

        public ConditionField(string name, string title, Type lookupEnumType) : this()
        {
            this.Name = name;
            this.Title = title;
            this.Type = EFieldType.Enum;

            // Rejects non-enum types before any lookup is built from them.
            if (!lookupEnumType.IsEnum)
                throw new Exception("Invalid Enum Type");
            this.Lookup = new ConditionLookup(lookupEnumType);
        }

        public ConditionField(string Name, string title, EFieldType type, ConditionLookup lookupInfo, string conditionFormat) :
                    this(Name, title, type, lookupInfo)
        {
            ConditionFormat = conditionFormat;
        }

        public ConditionField(string name, string title, EFieldType type, ICustomCondition customConditionControl)
        {
            if(type != EFieldType.Custom)
                throw new Exception("Invalid FieldType, Use Custom field type");

            this.Name = name;
            this.Title = title;
            this.Type = type;
            this.customConditionControl = customConditionControl;
        }

        /// <summary>
        /// Derived from Type, so IsCustom is true exactly for Custom fields and cannot be set
        /// independently.
        /// </summary>
        public override bool IsCustom { get => Type == EFieldType.Custom; }
        

        private ConditionLookup lookup;
        /// <summary>
        /// The setter links the lookup back to this field. Assigning null leaves the previous
        /// lookup's link unchanged.
        /// </summary>
        [JsonProperty]
        public ConditionLookup Lookup { get => lookup; set { lookup = value; if (lookup != null) lookup.Field = this; } }

        private string conditionFormat;
        [JsonProperty]
        public string ConditionFormat
        {
            // When no format is set, the four tree field types default to an empty format and all
            // other types to "{0} {1} {2}".
            get => conditionFormat ?? ( Type == EFieldType.TreeNode || Type == EFieldType.TreeLeaf || Type == EFieldType.TreeBiz || Type == EFieldType.TreeBoth ? "" : "{0} {1} {2}");
            set => conditionFormat = value;
        }

        private ICustomCondition customConditionControl;
        [XmlIgnore]
        public ICustomCondition CustomConditionControl { get => customConditionControl; set => customConditionControl = value; }

        public virtual void Initialize()
        {
        }
    }
}
