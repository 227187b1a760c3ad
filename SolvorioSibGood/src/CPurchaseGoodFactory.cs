// Missing class written from its callers: the purchase part's goods tree, which CPurchaseMgr.GoodFactory loads by name
// from this assembly; its groups and goods (table PurchaseGoodTree) name the accounts a purchase of them posts to.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Purchase;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CPurchaseGoodFactory : CTreeFactory<IPurchaseGoodNode, IPurchaseGoodLeaf, IGood>, IPurchaseGoodFactory
    {
        private static CPurchaseGoodFactory instance;

        public static CPurchaseGoodFactory Instance() => instance ?? (instance = new CPurchaseGoodFactory());

        public override string System => CPurchaseMgr.SUBSYSTEM;

        public override string BizTitle => "كالا".Translate();

        public override Type BizType => typeof(CSibGood);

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

        public ITreeNode GetXNode(int xID) => CPersistable.GetX<IPurchaseGoodNode>(xID);

        public ITreeNode GetXNode(DBSession dbs, int xID) => CPersistable.GetX<IPurchaseGoodNode>(dbs, xID);

        public override object GetView(object param, EViewAction action) => null;

        public override void Test()
        {
        }
    }
}
