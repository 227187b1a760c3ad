/*
 * Plain property bag with integer ID, Year and ObjVer, an EMonth Month value and an IsDiff flag.
 */
using Solvorio.Common;

namespace WebSolvorio.Infrastracture.SubscribeTableDependencies.Model
{
    public class WageDoc
    {
        public int ID { get; set; }
        public int Year { get; set; }
        public EMonth Month { get; set; }
        public bool IsDiff { get; set; }
        public int ObjVer { get; set; }
    }
}
