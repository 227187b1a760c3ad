/*
 * Holds the parts of a query (select, from, join, condition, sort, paging values and a result
 * transformer) and produces changed copies: Merge and Replace each clone first, so the instance
 * they are called on stays unchanged.
 */
using NHibernate.Transform;
using System;

namespace Solvorio.Common
{
    public class QueryParam : ICloneable
    {
        public string Select { get; set; }
        public IResultTransformer ResultTransformer { get; set; }
        public string From { get; set; }
        public string ClassName { get; set; }
        public string Join { get; set; }
        public string Condition { get; set; }
        public int? Start { get; set; }
        public int? Limit { get; set; }
        public int? Length { get; set; }
        public string Sort { get; set; }
        public QueryParam Merge(string condition)
        {
            var result = Clone();
            result.Condition = Common.Condition.Merge(result.Condition, condition, true);
            return result;
        }
        public QueryParam Replace(string src, string dst)
        {
            var result = Clone();
            // Only the Select text is rewritten; From, Join and Condition keep src as they are,
            // and a null Select stays null.
            result.Select = Select?.Replace(src, dst);
            return result;
        }
        /// <summary>
        /// Shallow copy: the original and the clone share the same ResultTransformer instance.
        /// </summary>
        public QueryParam Clone()
        {
            // Every property is copied, so a clone or merged result keeps all of them.
            return new QueryParam
            {
                ClassName = ClassName,
                Select = Select,
                ResultTransformer = ResultTransformer,
                From = From,
                Length = Length,
                Join = Join,
                Start = Start,
                Limit = Limit, 
                Sort = Sort,
                Condition = Condition,
            };
        }
        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
