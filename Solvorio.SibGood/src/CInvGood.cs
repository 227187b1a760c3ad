// Whether a good is kept by the inventory, that is, stands as a
// good on the inventory's goods tree.
using Solvorio.Common;
using Solvorio.Good;

namespace Solvorio.SibGood
{
    public static class CInvGood
    {
        public static bool IsInvGood(DBSession dbs, IGood good)
            => good != null && CPersistable.Exist<CInvGoodLeaf>(dbs, "{0}.BizRef.ID=" + good.ID);
    }
}
