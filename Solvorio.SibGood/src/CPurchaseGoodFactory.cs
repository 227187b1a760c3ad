// The purchase part's goods tree, which CPurchaseMgr.GoodFactory loads by name
// from this assembly; its groups and goods (table PurchaseGoodTree) name the accounts a purchase of them posts to.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Purchase;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CPurchaseGoodFactory : CSibGoodFactory<IPurchaseGoodNode, IPurchaseGoodLeaf>, IPurchaseGoodFactory
    {
        private static CPurchaseGoodFactory instance;

        public static CPurchaseGoodFactory Instance() => instance ?? (instance = new CPurchaseGoodFactory());

        public override string System => CPurchaseMgr.SUBSYSTEM;

        public override Type NodeType => typeof(CPurchaseGoodNode);

        public override Type LeafType => typeof(CPurchaseGoodLeaf);

        public override IPurchaseGoodNode NewRoot(object param, DBSession dbs) => CPurchaseGoodNode.New(null, dbs);

        public override IPurchaseGoodNode NewNode(object param, DBSession dbs) => CPurchaseGoodNode.New((IPurchaseGoodNode)(param ?? RootNode), dbs);

        public override IPurchaseGoodLeaf NewLeaf(object param, DBSession dbs)
        {
            var result = CPurchaseGoodLeaf.New((IPurchaseGoodNode)(param ?? RootNode), dbs);
            result.BizRef = NewBiz(result, dbs);
            return result;
        }
    }
}
