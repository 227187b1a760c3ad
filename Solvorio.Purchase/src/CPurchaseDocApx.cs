/*
 * Concrete purchase document appendix that adds nothing to its abstract base.
 */
using Solvorio.Resource;
using Solvorio.Kernel;

namespace Solvorio.Purchase
{
    public class CPurchaseDocApx : CAbstractPurchaseDocApx
    {
        public CPurchaseDocApx()
            : base()
        { }
    }
}
