// A named packing that goods can be sold and counted in beside their unit.
using System.Collections.Generic;
using Solvorio.Common;

namespace Solvorio.Good
{
    public class CPacking : CPersistable
    {
        public string Name { get; set; }
        /// <summary>
        /// Units of the good in one pack, and in one of the pack's inner boxes.
        /// </summary>
        public double Qty { get; set; }
        public double QtyInVase { get; set; }
        /// <summary>
        /// Inner boxes in one pack (022's baskets), and the good that the pack itself is (a crate or basket that goes out
        /// and comes back), if any.
        /// </summary>
        public double VaseInPack { get; set; }
        public IGood PackingGood { get; set; }

        public static IList<CPacking> GetList(QueryParam qp) => GetList<CPacking>(qp);

        public static IList<CPacking> GetList()
        {
            return GetList<CPacking>("Order by {0}.Name");
        }
    }
}
