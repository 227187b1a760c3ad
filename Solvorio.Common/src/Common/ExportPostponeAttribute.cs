/*
 * Marks a property with an optional HQL string, which stays null unless Hql is set.
 */
using System;

namespace Solvorio.Common
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ExportPostponeAttribute : Attribute
    {
        public string Hql { get; set; }
        public ExportPostponeAttribute()
        {
        }
    }

}
