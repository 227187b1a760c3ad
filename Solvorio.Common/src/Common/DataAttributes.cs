// Attributes that describe an entity and its fields for data-entry forms and exports (display names, order, binding).
using System;

namespace Solvorio.Common
{
    /// <summary>Singular and plural display names of an entity.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class DataElementAttribute : Attribute
    {
        public string Singular { get; set; }
        public string Plural { get; set; }
    }

    /// <summary>How a property is shown and entered on a form.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataFieldAttribute : Attribute
    {
        public string Display { get; set; }
        public int Order { get; set; }
        public bool Required { get; set; }
        public bool Visible { get; set; } = true;
        public string BindTo { get; set; }
        public string FormatString { get; set; }
        public string TableType { get; set; }
    }

    /// <summary>A property given out with the entity's exported data, in the given order.</summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportedAttribute : Attribute
    {
        public ExportedAttribute(int order, bool visible = true)
        {
            Order = order;
            Visible = visible;
        }

        public int Order { get; }
        public bool Visible { get; }
    }
}
