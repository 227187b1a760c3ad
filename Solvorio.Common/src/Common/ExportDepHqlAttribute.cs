/*
 * Attaches a set of HQL strings to a class. The attribute only stores them; the list-fetching code
 * that reads Hqls decides how they run. AttributeUsage limits it to classes and allows one per
 * class, and with Inherited set to true a derived class sees its base's strings unless it declares
 * its own.
 */
using System;
using System.Linq;

namespace Solvorio.Common
{
    /// <summary>
    /// Standard Solvorio's <see cref="GetList(ISession, string)"/>'s static-overload 
    /// would automatically add left-joins to the result 
    /// in order to guarantee the query returns entire list of <see cref="ReferenceType.RelatedObject"/> reference properties 
    /// and, all collection-type properties (<see cref="ReferenceType.RelatedObjectArray"/>
    /// for containment relation (<see cref="RelationType.Inclusive"/>) but not 
    /// in thier implicative relation (<see cref="RelationType.Implicate"/>), when fetching each entity. 
    /// Then <c>ConvertTo</c> with <see cref="ConvertOption.Filter"/> flag would be capable to fill in
    /// properties which are marked by <see cref="ExportableAttribute"/>.
    /// However in some special cases we need to implement a temporary query to preload
    /// some dependent properties, by calling the Solvorio <see cref="GetList(ISession, string)"/> statically first. 
    /// In order to prevent repeated queries later when we want to <c>ConvertTo</c>
    /// using <see cref="ConvertOption.Filter"/> flag, we need to define this attribute
    /// to hint the other participant overloads of <see cref="GetList(ISession, string)"/> static method.
    /// This would save lots of unnessecary traffic overhead when fetching entites from server.
    /// <para></para>
    /// The query/hql string should return a single postponed property attribute 
    /// or a set (if HQL defines multiple columns) of them, 
    /// using <c>a.ColumnName.Id == b.ID</c> or, in case of using <c>a.[ColumnName.Id] == b.ID</c> form
    ///  to map columns to id of their respective postponed attributes, respectively.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class ExportDepHqlAttribute : Attribute
    {
        /// <summary>
        /// With no arguments Hqls is an empty array, not null. An explicit null argument is taken
        /// as the array itself and sets Hqls to null.
        /// </summary>
        public ExportDepHqlAttribute(params string[] hqls)
        {
            Hqls = hqls;
        }
        /// <summary>
        /// Settable, so a named argument, or code holding the instance, can replace the whole
        /// array.
        /// </summary>
        public string[] Hqls { get; set; }
    }
}
