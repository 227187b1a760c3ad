// What the inventory's, the purchase part's and the sale's goods trees (CInvGoodFactory, CPurchaseGoodFactory,
// CSaleGoodFactory) share: their goods are CSibGood, each made for a leaf takes the leaf's code, and goods and groups
// are read by ID.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public abstract class CSibGoodFactory<TNode, TLeaf> : CTreeFactory<TNode, TLeaf, IGood>
        where TNode : ITreeNode where TLeaf : ITreeNode
    {
        public override string BizTitle => "كالا".Translate();

        public override Type BizType => typeof(CSibGood);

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

        public ITreeNode GetXNode(int xID) => CPersistable.GetX<TNode>(xID);

        public ITreeNode GetXNode(DBSession dbs, int xID) => CPersistable.GetX<TNode>(dbs, xID);

        public override object GetView(object param, EViewAction action) => null;

        public override void Test()
        {
        }
    }
}
