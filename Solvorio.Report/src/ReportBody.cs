/*
 * Holds a report's layout and query definition: the column, group and order pickers as
 * DoubleLists, the catalog of condition fields with the chosen conditions, and page settings. New
 * calls InitNew to create empty parts, while Desrialize builds a body from JSON. Either way,
 * Initialize(parent) must then link the parent report and push this body into the columns,
 * condition fields and conditions. Serialize writes the JSON back, and only JsonProperty members
 * take part in it.
 */
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Xml.Serialization;

using Solvorio.Common;
using Solvorio.Resource;
using Solvorio.AccessControl;

namespace Solvorio.Report
{
    /// <summary>
    /// The XmlInclude entries make the concrete generic list types known to XmlSerializer; JSON
    /// instead follows the opt-in JsonProperty markers.
    /// </summary>
    [Newtonsoft.Json.JsonObject(Newtonsoft.Json.MemberSerialization.OptIn)]
    [
        XmlInclude(typeof(BindingList<ColumnField>)),
        XmlInclude(typeof(DoubleList<ColumnField>)),
        XmlInclude(typeof(BindingList<GroupField>)),
        XmlInclude(typeof(DoubleList<GroupField>)),
        XmlInclude(typeof(BindingList<OrderField>)),
        XmlInclude(typeof(DoubleList<OrderField>)),
        XmlInclude(typeof(BindingList<ConditionField>)),
        XmlInclude(typeof(ConditionList)),
    ]
    public sealed class ReportBody
    {
        private bool freezColumns = false;
        // Ordered Set of Selected Columns
        private DoubleList<ColumnField> columns;
        // List of Condition Fields
        private BindingList<ConditionField> conditionFields;
        private bool freezConditions = false;
        // List of Selected Conditions
        private ConditionList conditions;
        private bool freezGroups = false;
        // Ordered Set of Selected Groups
        private DoubleList<GroupField> groups;
        private bool freezOrders = false;
        // Ordered Set of Selected Orders
        private DoubleList<OrderField> orders;
        private bool landscape;
        private System.Drawing.Printing.PaperKind paperKind;
        private float fontSize;

        public static ReportBody New()
        {
            ReportBody newBody = new ReportBody();
            newBody.InitNew();
            return newBody;
        }

        /// <summary>
        /// Null or empty text yields null instead of an exception. The result has no Parent, and
        /// its condition list has no parent body, until Initialize is called.
        /// </summary>
        public static ReportBody Desrialize(string json)
        {
            if(string.IsNullOrEmpty(json))
            {
                return null;
            }
            return Newtonsoft.Json.JsonConvert.DeserializeObject<ReportBody>(json);
        }

        [Newtonsoft.Json.JsonProperty]
        public bool FreezColumns { get { return freezColumns; } set { freezColumns = value; } }
        [Newtonsoft.Json.JsonProperty]
        public DoubleList<ColumnField> Columns { get { return columns; } set { columns = value; } }
        [Newtonsoft.Json.JsonProperty]
        public BindingList<ConditionField> ConditionFields { get { return conditionFields; } set { conditionFields = value; } }
        [Newtonsoft.Json.JsonProperty]
        public bool FreezConditions { get { return freezConditions; } set { freezConditions = value; } }
        [Newtonsoft.Json.JsonProperty]
        public ConditionList Conditions { get { return conditions; } set { conditions = value; } }
        [Newtonsoft.Json.JsonProperty]
        public bool FreezGroups { get { return freezGroups; } set { freezGroups = value; } }
        [Newtonsoft.Json.JsonProperty]
        public DoubleList<GroupField> Groups { get { return groups; } set { groups = value; } }
        [Newtonsoft.Json.JsonProperty]
        public bool FreezOrders { get { return freezOrders; } set { freezOrders = value; } }
        [Newtonsoft.Json.JsonProperty]
        public DoubleList<OrderField> Orders { get { return orders; } set { orders = value; } }
        [Newtonsoft.Json.JsonProperty]
        public bool Landscape { get { return landscape; } set { landscape = value; } }
        /// <summary>
        /// Inverse view of Landscape. It has no JsonProperty, so it is not written separately.
        /// </summary>
        [XmlIgnore]
        public bool Portrate { get { return !landscape; } set { landscape = !value; } }
        [Newtonsoft.Json.JsonProperty]
        public System.Drawing.Printing.PaperKind PaperKind { get { return paperKind; } set { paperKind = value; } }
        [Newtonsoft.Json.JsonProperty]
        public float FontSize { get { return fontSize; } set { fontSize = value; } }

        /// <summary>
        /// Creates every part empty and sets A4 portrait, while FontSize keeps its default of 0.
        /// The condition list takes this body as its parent at once and reads ConditionFields
        /// through it, so the catalog created here is the one its Add overloads fill.
        /// </summary>
        public void InitNew()
        {
            conditionFields = new BindingList<ConditionField>();
            Conditions = ConditionList.New(this);
            Columns = DoubleList<ColumnField>.New();
            Groups = DoubleList<GroupField>.New();
            Orders = DoubleList<OrderField>.New();
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Landscape = false;
        }

        public AbstractReport Parent { get; private set; }
        /// <summary>
        /// Columns.All covers both selected and unselected columns, so pool items are linked too.
        /// Columns, ConditionFields and Conditions must all be non-null, as InitNew leaves them.
        /// </summary>
        public void Initialize(AbstractReport parent)
        {
            this.Parent = parent;
            foreach (ColumnField item in Columns.All)
            {
                item.Initialize(this);
            }
            foreach (ConditionField item in this.ConditionFields)
            {
                item.Initialize(this);
            }
            Conditions.Initialize(this);
        }

        /// <summary>
        /// Null members are left out. The Formatting argument passed to SerializeObject is applied
        /// on top of the settings, so the output is indented.
        /// </summary>
        public string Serialize()
        {
            Newtonsoft.Json.JsonSerializerSettings settings = new Newtonsoft.Json.JsonSerializerSettings();
            settings.NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore;
            settings.Formatting = Newtonsoft.Json.Formatting.None;
            return Newtonsoft.Json.JsonConvert.SerializeObject(this, Newtonsoft.Json.Formatting.Indented, settings);
        }

    }
}
