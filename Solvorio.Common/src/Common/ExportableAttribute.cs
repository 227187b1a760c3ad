/*
 * Holds one flag per property, read through Exportable, which defaults to true when a property
 * carries the attribute without an argument.
 */
using System;

namespace Solvorio.Common
{
    /// <summary>
    /// Marks which properties can be exported to excel as columns.
    /// Default is <c>true</c> for any <see cref="System.Reflection.PropertyInfo.PropertyType"/> 
    /// whether this attribute is defined for it or not.
    /// If not exportable, onle supporting for reading properties (e.g. to use in ConvertTo)
    /// without supporting for export to excel, mark it as <c>false</c>.
    /// <para></para>
    /// This class and properties which this class is decared on should be defined to 
    /// be public. 
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportableAttribute: Attribute
    {
        private bool exportable = true;
        public ExportableAttribute()
        {
           
        }
        
        /// <summary>
        /// [Exportable] with no arguments binds to the parameterless constructor and keeps true.
        /// [Exportable(false)] or the named argument Exportable = false clears the flag.
        /// </summary>
        public ExportableAttribute(bool exportable = true)
        {
            this.exportable = exportable;
        }

        public bool Exportable
        {
            get { return exportable; }
            set { exportable = value; }
        }
    }
}
