// The purchase goods tree (CPurchaseMgr.GoodFactory), whose goods carry
// their purchase accounts (IPurchaseGood); Solvorio.SibGood's CPurchaseGoodFactory implements it.
using Solvorio.Good;

namespace Solvorio.Purchase
{
    public interface IPurchaseGoodFactory : IGoodFactory<IPurchaseGoodNode, IPurchaseGoodLeaf>
    {
    }
}
