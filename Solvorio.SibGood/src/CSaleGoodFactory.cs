// The sale's goods tree, which CSaleMgr.GoodFactory loads by name from this
// assembly (CSaleGoodFactory.Instance) and registers for the tag IGood beside 006's and the inventory's goods trees;
// CMarketMgr picks retail goods from it.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Sale;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CSaleGoodFactory : CSibGoodFactory<ISaleGoodNode, ISaleGoodLeaf>, ISaleGoodFactory
    {
        private static CSaleGoodFactory instance;

        public static CSaleGoodFactory Instance() => instance ?? (instance = new CSaleGoodFactory());

        public override string System => "SALE";

        public override Type NodeType => typeof(CSaleGoodNode);

        public override Type LeafType => typeof(CSaleGoodLeaf);

        public override ISaleGoodNode NewRoot(object param, DBSession dbs) => CSaleGoodNode.New(null, dbs);

        public override ISaleGoodNode NewNode(object param, DBSession dbs)
            => CSaleGoodNode.New((ISaleGoodNode)(param ?? RootNode), dbs);

        public override ISaleGoodLeaf NewLeaf(object param, DBSession dbs)
        {
            var result = CSaleGoodLeaf.New((ISaleGoodNode)(param ?? RootNode), dbs);
            result.BizRef = NewBiz(result, dbs);
            return result;
        }
    }
}
