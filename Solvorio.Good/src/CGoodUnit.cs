// A unit of measure that goods and their document lines are counted in.
using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Good
{
    public class CGoodUnit : CPersistable
    {
        public string Name { get; set; }
        public static IList<CGoodUnit> GetList(QueryParam qp) => GetList<CGoodUnit>(qp);

        /// <summary>
        /// The tax authority's code of the unit, sent on tax invoices (0 not set yet, -1 none found).
        /// </summary>
        public long IranCode { get; set; }

        public static CGoodUnit GetByName(string xName)
            => xName.Empty() ? null : GetX<CGoodUnit>(Condition.Make("{0}.Name", xName));
    }
}
