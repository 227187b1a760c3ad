// A good of a dated bill
// of materials (CBOM.EffectiveDate) and a part under it, with only the members that its query reads.
using Solvorio.Common;

namespace Solvorio.Good
{
    public class CBOMItem : CPersistable
    {
        public CBOM BOM { get; set; }
        public IGood Good { get; set; }
    }

    public class CBOMItemDetail : CPersistable
    {
        public CBOMItem BOMItem { get; set; }
    }
}
