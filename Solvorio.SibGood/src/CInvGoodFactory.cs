// The inventory's goods tree, which CInventoryMgr.GoodFactory loads by
// name from this assembly and registers for the tag IGood beside 006's goods tree.
using System;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Inventory;
using Solvorio.Tree;

namespace Solvorio.SibGood
{
    public class CInvGoodFactory : CSibGoodFactory<IInvGoodNode, IInvGoodLeaf>, IInvGoodFactory
    {
        private static CInvGoodFactory instance;

        public static CInvGoodFactory Instance() => instance ?? (instance = new CInvGoodFactory());

        public override string System => CInvDoc.LOG_SYSTEM;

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
    }
}
