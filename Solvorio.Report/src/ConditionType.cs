/*
 * Gives each EConditionType a localized Title and an operator string, and lists which condition
 * types each field type may use. Type is the only setter, and it fills the cached title at the
 * same time, so the two stay in step. The field-type lists feed the condition defaults used
 * elsewhere, where the first entry becomes the default choice. Operator is worked out again from
 * type on every read, so only Type needs to be stored.
 */
using System;
using System.Collections.Generic;
using Solvorio.Resource;
using System.Xml.Serialization;

namespace Solvorio.Report
{
    /// <summary>
    /// Pairs an EConditionType with a localized title and an SQL-style operator.
    /// </summary>
    public class ConditionType
    {
        /// <summary>
        /// Operator reads this field directly. It is only written through the Type setter, so the
        /// title is always recomputed with it.
        /// </summary>
        EConditionType type;
        /// <summary>
        /// Set once for each Type assignment from the resource lookup at that moment. A later
        /// culture change does not reach an existing instance until Type is assigned again.
        /// </summary>
        string title;

        /// <summary>
        /// Builds one entry for every enum member, in the order Enum.GetValues returns them, which
        /// is by underlying value. Unlike the overload below, this one also offers NotEquals,
        /// GreaterThan, LessThan, the OrEqual forms, ClusterOf, StartsWith and EndsWith.
        /// </summary>
        public static List<ConditionType> GetConditionTypes()
        {
            List<ConditionType> cts = new List<ConditionType>();
            foreach (EConditionType cndType in Enum.GetValues(typeof(EConditionType)))
            {
                // Going through the constructor means each entry already has its Title.
                cts.Add(new ConditionType(cndType));
            }
            return cts;
        }

        /// <summary>
        /// The order of each list is kept, so a caller taking the first entry gets Between for
        /// numeric, currency and date fields and Includes for text. A field type not listed yields
        /// an empty list.
        /// </summary>
        public static List<ConditionType> GetConditionTypes(EFieldType FieldType)
        {
            // A fresh list is built on every call, so callers may change it without affecting
            // later calls.
            List<ConditionType> cts = new List<ConditionType>();
            switch (FieldType)
            {
                case EFieldType.Numeric:
                case EFieldType.Currency:
                case EFieldType.Date:
                    cts.Add(new ConditionType(EConditionType.Between));
                    cts.Add(new ConditionType(EConditionType.Equals));
                    break;
                case EFieldType.Text:
                    cts.Add(new ConditionType(EConditionType.Includes));
                    cts.Add(new ConditionType(EConditionType.Equals));
                    break;
                // Boolean and Custom both offer only Equals, so a condition on such a field has a
                // single choice.
                case EFieldType.Boolean:
                    cts.Add(new ConditionType(EConditionType.Equals));
                    break;
                case EFieldType.Enum:
                case EFieldType.Object:
                    cts.Add(new ConditionType(EConditionType.In));
                    break;
                // All three tree kinds offer the same two types, with InClusterOf first. For
                // example, TreeLeaf gives [InClusterOf, In], and its first Operator is null.
                case EFieldType.TreeBiz:
                case EFieldType.TreeNode:
                case EFieldType.TreeLeaf:
                    cts.Add(new ConditionType(EConditionType.InClusterOf));
                    cts.Add(new ConditionType(EConditionType.In));
                    break;
                case EFieldType.Custom:
                    cts.Add(new ConditionType(EConditionType.Equals));
                    break;
            }
            return cts;
        }

        /// <summary>
        /// Needed by XmlSerializer. On load, the serializer assigns Type through its setter, and
        /// that rebuilds the Title. Until Type is assigned, title stays null.
        /// </summary>
        public ConditionType() { }

        public ConditionType(EConditionType ConditionType)
        {
            // Assigning the property rather than the field is what fills the title.
            this.Type = ConditionType;
        }

        /// <summary>
        /// Setting Type also sets Title, which is never stored and is rebuilt on load. A type with
        /// no case here keeps the previous title, or null.
        /// </summary>
        public EConditionType Type
        {
            get { return type; }
            set
            {
                type = value;
                switch (type)
                {
                    case EConditionType.Equals:
                        title = ResourceMgr.Instance().GetString("برابر\u200Cبا"); break;
                    case EConditionType.NotEquals:
                        title = ResourceMgr.Instance().GetString("مخالف\u200Cبا"); break;
                    case EConditionType.GreaterThan:
                        title = ResourceMgr.Instance().GetString("بزرگتر\u200Cاز"); break;
                    case EConditionType.LessThan:
                        title = ResourceMgr.Instance().GetString("کوچکتر\u200Cاز"); break;
                    case EConditionType.LessThanOrEqual:
                        title = ResourceMgr.Instance().GetString("تا"); break;
                    case EConditionType.GreaterThanOrEqual:
                        title = ResourceMgr.Instance().GetString("از"); break;
                    case EConditionType.Between:
                        title = ResourceMgr.Instance().GetString("درمحدوده"); break;
                    case EConditionType.In:
                        // In and Includes pass the same resource key, so their Titles are
                        // identical, while their Operators differ ("In" vs "Like").
                        title = ResourceMgr.Instance().GetString("شامل"); break;
                    case EConditionType.ClusterOf:
                        title = ResourceMgr.Instance().GetString("زيرشاخه"); break;
                    case EConditionType.InClusterOf:
                        title = ResourceMgr.Instance().GetString("زيرشاخه\u200Cهاي"); break;
                    case EConditionType.Includes:
                        title = ResourceMgr.Instance().GetString("شامل"); break;
                    case EConditionType.StartsWith:
                        title = ResourceMgr.Instance().GetString("شروع\u200Cشود\u200Cبا"); break;
                    case EConditionType.EndsWith:
                        title = ResourceMgr.Instance().GetString("خاتمه\u200Cيابد\u200Cبا"); break;
                }
            }
        }

        /// <summary>
        /// Includes, StartsWith and EndsWith all map to Like, so only Type tells them apart.
        /// ClusterOf and InClusterOf return null.
        /// </summary>
        public string Operator
        {
            get
            {
                // Stays null for any type without a case below, so callers building an expression
                // must handle null.
                string result = null;
                switch (type)
                {
                    case EConditionType.Equals:
                        result = "="; break;
                    case EConditionType.NotEquals:
                        result = "<>"; break;
                    case EConditionType.GreaterThan:
                        result = ">"; break;
                    case EConditionType.LessThan:
                        result = "<"; break;
                    case EConditionType.LessThanOrEqual:
                        result = "<="; break;
                    case EConditionType.GreaterThanOrEqual:
                        result = ">="; break;
                    case EConditionType.Between:
                        result = "Between"; break;
                    case EConditionType.In:
                        result = "In"; break;
                    case EConditionType.Includes:
                        result = "Like"; break;
                    case EConditionType.StartsWith:
                        result = "Like"; break;
                    case EConditionType.EndsWith:
                        result = "Like"; break;
                }
                return result;
            }
        }

        [XmlIgnore]
        public string Title { get { return title; } }
    }

}
