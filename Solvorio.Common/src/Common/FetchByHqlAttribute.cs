/*
 * Holds one HQL string. With no AttributeUsage, it may mark any kind of element.
 */
using System;

namespace Solvorio.Common
{
    public class FetchByHqlAttribute : Attribute
    {
        public FetchByHqlAttribute(string hql)
        {
            Hql = hql;
        }
        public string Hql { get; set; }
    }
}
