// What the inventory's, the purchase part's and the sale's goods trees (CInvGoodFactory, CPurchaseGoodFactory,
// CSaleGoodFactory) share: their goods are CSibGood, each made for a leaf takes the leaf's code, and goods and groups
// are read by ID. Each is also the goods tree of 006 (IGoodFactory), as the goods import and the market take it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NHibernate;
using Solvorio.Common;
using Solvorio.Good;
using Solvorio.Resource;
using Solvorio.Tree;
using GoodTree = Solvorio.Tree.ITreeFactory<Solvorio.Good.IGoodNode, Solvorio.Good.IGoodLeaf, Solvorio.Good.IGood>;

namespace Solvorio.SibGood
{
    public abstract class CSibGoodFactory<TNode, TLeaf> : CTreeFactory<TNode, TLeaf, IGood>, IGoodFactory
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

        #region IGoodFactory
        private static IList<IGoodNode> Nodes(IList<TNode> list) => list?.Cast<IGoodNode>().ToList();
        private static async Task<IList<IGoodNode>> Nodes(Task<IList<TNode>> list) => Nodes(await list);
        private static IList<IGoodLeaf> Leaves(IList<TLeaf> list) => list?.Cast<IGoodLeaf>().ToList();
        private static async Task<IList<IGoodLeaf>> Leaves(Task<IList<TLeaf>> list) => Leaves(await list);
        IGoodNode GoodTree.NewNode(object param) => (IGoodNode)NewNode(param);
        IGoodNode GoodTree.NewNode(object param, DBSession dbs) => (IGoodNode)NewNode(param, dbs);
        IGoodLeaf GoodTree.NewLeaf(object param) => (IGoodLeaf)NewLeaf(param);
        IGoodLeaf GoodTree.NewLeaf(object param, DBSession dbs) => (IGoodLeaf)NewLeaf(param, dbs);
        IList<IGoodNode> GoodTree.GetRootList(object param, bool cache) => Nodes(GetRootList(param, cache));
        IList<IGoodNode> GoodTree.GetRootList(DBSession dbs, object param, bool cache) => Nodes(GetRootList(dbs, param, cache));
        Task<IList<IGoodNode>> GoodTree.GetRootListAsync(object param, bool cache) => Nodes(GetRootListAsync(param, cache));
        Task<IList<IGoodNode>> GoodTree.GetRootListAsync(DBSession dbs, object param, bool cache) => Nodes(GetRootListAsync(dbs, param, cache));
        IList<IGoodNode> GoodTree.GetTree(string parentsCnd, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTree(parentsCnd, nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTree(dbs, parentsCnd, nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeAsync(string parentsCnd, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTreeAsync(parentsCnd, nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTreeAsync(dbs, parentsCnd, nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetTree(string parentsCnd, string nodeCnd, bool cache) => Nodes(GetTree(parentsCnd, nodeCnd, cache));
        IList<IGoodNode> GoodTree.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => Nodes(GetTree(dbs, parentsCnd, nodeCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) => Nodes(GetTreeAsync(parentsCnd, nodeCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => Nodes(GetTreeAsync(dbs, parentsCnd, nodeCnd, cache));
        IList<IGoodNode> GoodTree.GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTreeListForUser(usr, nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => Nodes(GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetNodeList(object param, bool cache) => Nodes(GetNodeList(param, cache));
        IList<IGoodNode> GoodTree.GetNodeList(DBSession dbs, object param, bool cache) => Nodes(GetNodeList(dbs, param, cache));
        Task<IList<IGoodNode>> GoodTree.GetNodeListAsync(object param, bool cache) => Nodes(GetNodeListAsync(param, cache));
        Task<IList<IGoodNode>> GoodTree.GetNodeListAsync(DBSession dbs, object param, bool cache) => Nodes(GetNodeListAsync(dbs, param, cache));
        IList<IGoodLeaf> GoodTree.GetLeafList(object param, bool cache) => Leaves(GetLeafList(param, cache));
        IList<IGoodLeaf> GoodTree.GetLeafList(DBSession dbs, object param, bool cache) => Leaves(GetLeafList(dbs, param, cache));
        IList<IGoodLeaf> GoodTree.GetLeafList(ISession s, object param, bool cache) => Leaves(GetLeafList(s, param, cache));
        Task<IList<IGoodLeaf>> GoodTree.GetLeafListAsync(object param, bool cache) => Leaves(GetLeafListAsync(param, cache));
        Task<IList<IGoodLeaf>> GoodTree.GetLeafListAsync(DBSession dbs, object param, bool cache) => Leaves(GetLeafListAsync(dbs, param, cache));
        Task<IList<IGoodLeaf>> GoodTree.GetLeafListAsync(ISession s, object param, bool cache) => Leaves(GetLeafListAsync(s, param, cache));
        IList<IGoodNode> GoodTree.GetTreeList(object param, bool cache) => Nodes(GetTreeList(param, cache));
        IList<IGoodNode> GoodTree.GetTreeList(DBSession dbs, object param, bool cache) => Nodes(GetTreeList(dbs, param, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeListAsync(object param, bool cache) => Nodes(GetTreeListAsync(param, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeListAsync(DBSession dbs, object param, bool cache) => Nodes(GetTreeListAsync(dbs, param, cache));
        IList<IGoodNode> GoodTree.GetTreeList(object nodeCnd, object bizCnd, bool cache) => Nodes(GetTreeList(nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Nodes(GetTreeList(dbs, nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeListAsync(object nodeCnd, object bizCnd, bool cache) => Nodes(GetTreeListAsync(nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Nodes(GetTreeListAsync(dbs, nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetXTreeList(object param, bool cache) => Nodes(GetXTreeList(param, cache));
        IList<IGoodNode> GoodTree.GetXTreeList(DBSession dbs, object param, bool cache) => Nodes(GetXTreeList(dbs, param, cache));
        Task<IList<IGoodNode>> GoodTree.GetXTreeListAsync(object param, bool cache) => Nodes(GetXTreeListAsync(param, cache));
        Task<IList<IGoodNode>> GoodTree.GetXTreeListAsync(DBSession dbs, object param, bool cache) => Nodes(GetXTreeListAsync(dbs, param, cache));
        IList<IGoodNode> GoodTree.GetXTreeList(object nodeCnd, object bizCnd, bool cache) => Nodes(GetXTreeList(nodeCnd, bizCnd, cache));
        IList<IGoodNode> GoodTree.GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Nodes(GetXTreeList(dbs, nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache) => Nodes(GetXTreeListAsync(nodeCnd, bizCnd, cache));
        Task<IList<IGoodNode>> GoodTree.GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Nodes(GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache));
        #endregion
    }
}
