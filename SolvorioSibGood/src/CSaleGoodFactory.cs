// Missing class written from its callers: the sale's goods tree, which CSaleMgr.GoodFactory loads by name from this
// assembly (CSaleGoodFactory.Instance) and registers for the tag IGood beside 006's and the inventory's goods trees;
// CMarketMgr picks retail goods from it.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.Sale;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CSaleGoodFactory : CTreeFactory<ISaleGoodNode, ISaleGoodLeaf, IGood>, ISaleGoodFactory
    {
        private static CSaleGoodFactory instance;

        public static CSaleGoodFactory Instance() => instance ?? (instance = new CSaleGoodFactory());

        public override string System => "SALE";

        public override string BizTitle => "كالا".Translate();

        public override Type BizType => typeof(CSibGood);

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

        /// <summary>
        /// A good made for a leaf takes the leaf's code.
        /// </summary>
        public override IGood NewBiz(object param, DBSession dbs)
        {
            var result = CSibGood.New(param, dbs);
            result.Leaf = param as IGoodLeaf;
            result.Code = (param as IGoodLeaf)?.Code ?? 0;
            return result;
        }

        public IGood GetXGood(int xID) => CPersistable.GetX<IGood>(xID);

        public IGood GetXGood(DBSession dbs, int xID) => CPersistable.GetX<IGood>(dbs, xID);

        public ITreeNode GetXNode(int xID) => CPersistable.GetX<ISaleGoodNode>(xID);

        public ITreeNode GetXNode(DBSession dbs, int xID) => CPersistable.GetX<ISaleGoodNode>(dbs, xID);

        public override object GetView(object param, EViewAction action) => null;

        public override void Test()
        {
        }
    }
}
