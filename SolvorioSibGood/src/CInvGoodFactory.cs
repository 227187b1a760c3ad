// Missing class written from its callers: the inventory's goods tree, which CInventoryMgr.GoodFactory loads by
// name from this assembly and registers for the tag IGood beside 006's goods tree.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Resource;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CInvGoodFactory : CTreeFactory<IInvGoodNode, IInvGoodLeaf, IGood>, IInvGoodFactory
    {
        private static CInvGoodFactory instance;

        public static CInvGoodFactory Instance() => instance ?? (instance = new CInvGoodFactory());

        public override string System => CInvDoc.LOG_SYSTEM;

        public override string BizTitle => "كالا".Translate();

        public override Type BizType => typeof(CSibGood);

        public override Type NodeType => typeof(CInvGoodNode);

        public override Type LeafType => typeof(CInvGoodLeaf);

        /// <summary>
        /// A group's stocks come with the tree, which is kept beyond its session (the InvGoodTree query task).
        /// </summary>
        public override string JoinFetch => base.JoinFetch + " left join fetch {0}.Stocks";

        public override IInvGoodNode NewRoot(object param, DBSession dbs) => CInvGoodNode.New(null, dbs);

        public override IInvGoodNode NewNode(object param, DBSession dbs)
            => CInvGoodNode.New((IInvGoodNode)(param ?? RootNode), dbs);

        public override IInvGoodLeaf NewLeaf(object param, DBSession dbs)
        {
            var result = CInvGoodLeaf.New((IInvGoodNode)(param ?? RootNode), dbs);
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

        public ITreeNode GetXNode(int xID) => CPersistable.GetX<IInvGoodNode>(xID);

        public ITreeNode GetXNode(DBSession dbs, int xID) => CPersistable.GetX<IInvGoodNode>(dbs, xID);

        public override object GetView(object param, EViewAction action) => null;

        public override void Test()
        {
        }
    }
}
