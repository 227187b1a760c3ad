/*
 * Provides an abstract tree factory for trees whose nodes and leaves share one type, TNode, so
 * that a single table holds the whole tree. Almost every query method builds a condition string,
 * narrows it with RootCondition or RootNode, and hands it to the static CTree or CPersistable
 * helpers. Each query comes in sync and async forms, and with or without a DBSession or ISession;
 * the forms without a session open one through CalrenorOther. The explicit ITreeFactory members
 * cast the generic results to non-generic IList for callers that don't know TNode. A subclass must
 * supply NewLeaf(param, dbs), and DefaultOrderBy caches its result in _defaultOrderBy on the first
 * call.
 */
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Tree
{
    /// <summary>
    /// An implementation of <see cref="ITreeFactory"/> that its concrete nodes are also <see cref="CTree{T}"/>.
    /// </summary>
    public abstract class CTreeFactory<TNode> : AbstractTreeFactory<TNode, TNode>, ITreeFactory<TNode>, IFactory<TNode>, IFactory, IViewFactory, ITreeFactory where TNode : ITreeNode
    {
        /// <summary>
        /// The key is "orderBy:" followed by NodeType's text, and DefaultOrderBy reads its setting
        /// under this key. When NodeType is null the key is just "orderBy:", because concatenating
        /// a null string adds nothing.
        /// </summary>
        public virtual string OrderParam => "orderBy:" + NodeType?.ToString();
        /// <summary>
        /// Holds the order clause once DefaultOrderBy has built it; null means it isn't built yet.
        /// After the first call the cached text is returned whatever alias is passed, so a later
        /// setting change only takes effect in a new factory instance.
        /// </summary>
        private string _defaultOrderBy = null;
        public virtual string DefaultOrderBy(string alias = "{0}")
        {
            if (_defaultOrderBy == null)
            {
                // Reads the ordering setting for this node type, which may be a keyword or a raw
                // ordering fragment.
                var orderBy = Param.GetParam(OrderParam, true);
                // When UseCode is false the switch tests "", so no case matches and the configured
                // text is used as it stands. When UseCode is true, "name" or "code" in any letter
                // case becomes a template, and any other value is used as written. Example:
                // UseCode true with the setting "Code" gives "ltrim({0}.Code), {0}.Name".
                if (!string.IsNullOrEmpty(orderBy))
                    switch (UseCode ? orderBy.ToLower() : "")
                    {
                        case "name":
                            orderBy = "{0}.Name, ltrim({0}.Code)";
                            break;
                        case "code":
                            orderBy = "ltrim({0}.Code), {0}.Name";
                            break;
                    }
                else orderBy = UseCode ? "ltrim({0}.Code), {0}.Name" : "{0}.Name";
                // The result keeps {0} as the alias placeholder for Condition.Merge to fill in.
                // ltrim makes codes with leading blanks sort by their visible characters. Example:
                // with no setting and UseCode false, the result is "Order By {0}.Name".
                _defaultOrderBy = "Order By " + orderBy;
            }
            return _defaultOrderBy;
        }

        /// <summary>
        /// The icon is looked up through ResourceMgr each time the property is read, not stored.
        /// </summary>
        public virtual System.Drawing.Image NodeImage => Resource.ResourceMgr.Instance().GetIcon("node");
        //No need to be override, proper to be overriden
        public virtual bool AssignNewCode => true;
        public virtual int CodeMaxLen => 9;

        /// Inherited from <see cref="ITreeFactory"/>

        #region IFactory<TNode> Members

        /// <summary>
        /// Creates a new leaf of the factory.
        /// </summary>
        public TNode NewLeaf(object param) => CalrenorOther.RunWithDBSession(dbs => NewLeaf(param, dbs));
        /// <summary>
        /// Subclasses build the new leaf inside the caller's session. NewLeaf(param) wraps this
        /// call in its own session, and NewBiz routes here too, because in this tree a biz object
        /// is a leaf.
        /// </summary>
        public abstract TNode NewLeaf(object param, DBSession dbs);
        /// <summary>
        /// The business object of a one-type tree is its leaf.
        /// </summary>
        public override TNode NewBiz(object param, DBSession dbs) => NewLeaf(param, dbs);
        /// <summary>
        /// Code numbering is left to CTree; the overload below does the same inside a given
        /// session.
        /// </summary>
        public virtual long GetNewCode(ITreeNode child, ITreeNode parent)
            => CTree<TNode>.GetNewCode(child, parent);
        public virtual long GetNewCode(ITreeNode child, ITreeNode parent, DBSession dbs)
            => CTree<TNode>.GetNewCode(child, parent, dbs);

        #endregion IFactory<TNode> Members

        #region ITreeFactory<TNode> Members

        /// <summary>
        /// When RootNode is null, a root is any node with no parent; otherwise the roots are the
        /// direct children of RootNode. For example, RootNode.ID 42 gives "{0}.Parent=42", and the
        /// caller's param text is merged into that. This overload and the async one below are not
        /// virtual, so overriding only the session overloads leaves them unchanged.
        /// </summary>
        public IList<TNode> GetRootList(object param = null, bool cache = true)
            => CPersistable.GetList<TNode>(NodeType,
                Condition.Merge(
                    RootNode == null ? "{0}.Parent is Null" : ("{0}.Parent=" + RootNode.ID.ToString()), param?.ToString(), true), cache);
        public async Task<IList<TNode>> GetRootListAsync(object param = null, bool cache = true)
            => await CPersistable.GetListAsync<TNode>(NodeType,
                Condition.Merge(
                    RootNode == null ? "{0}.Parent is Null" : ("{0}.Parent=" + RootNode.ID.ToString()), param?.ToString(), true), cache);
        /// <summary>
        /// Applies the same root condition as the overload without a session, but runs it in the
        /// caller's session.
        /// </summary>
        public virtual IList<TNode> GetRootList(DBSession dbs, object param, bool cache = true)
            => CPersistable.GetList<TNode>(dbs, NodeType, 
                Condition.Merge(
                    RootNode == null ? "{0}.Parent is Null" : ("{0}.Parent=" + RootNode.ID.ToString()), param?.ToString(), true), cache);
        public virtual async Task<IList<TNode>> GetRootListAsync(DBSession dbs, object param, bool cache = true)
            => await CPersistable.GetListAsync<TNode>(dbs, NodeType,
                Condition.Merge(
                    RootNode == null ? "{0}.Parent is Null" : ("{0}.Parent=" + RootNode.ID.ToString()), param?.ToString(), true), cache);

        /// <summary>
        /// GetUserRootIDs supplies the IDs of the roots this user may see. MakeIn turns them into
        /// an IN condition on {0}, and GetTree uses that as the parent condition alongside nodeCnd.
        /// </summary>
        public virtual IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache = true)
        {
            return GetTree(dbs, Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }
        public virtual async Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache = true)
        {
            return await GetTreeAsync(dbs, Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }

        /// <summary>
        /// Only the user's root IDs and nodeCnd reach GetTree; the bizCnd argument is accepted and
        /// not forwarded. The three overloads below follow the same pattern.
        /// </summary>
        public virtual IList<TNode> GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache = true)
        {
            return GetTree(Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }
        public virtual async Task<IList<TNode>> GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache = true)
        {
            return await GetTreeAsync(Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }
        public virtual IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true)
        {
            return GetTree(dbs, Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }
        public virtual async Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true)
        {
            return await GetTreeAsync(dbs, Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }

        /// <summary>
        /// RootCondition limits the nodes to this factory's subtree before the caller's param is
        /// merged in. The leaf and X-list methods below use the same merge.
        /// </summary>
        public IList<TNode> GetNodeList(object param = null, bool cache = true)
                    => CTree<TNode>.GetNodeList(NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        public async Task<IList<TNode>> GetNodeListAsync(object param = null, bool cache = true)
                    => await CTree<TNode>.GetNodeListAsync(NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        public virtual IList<TNode> GetNodeList(DBSession dbs, object param, bool cache = true)
                    => CTree<TNode>.GetNodeList(dbs, NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        public virtual async Task<IList<TNode>> GetNodeListAsync(DBSession dbs, object param, bool cache = true)
                    => await CTree<TNode>.GetNodeListAsync(dbs, NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);

        public IList<TNode> GetLeafList(object param = null, bool cache = true)
                    => CTree<TNode>.GetLeafList(NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        public async Task<IList<TNode>> GetLeafListAsync(object param = null, bool cache = true)
                    => await CTree<TNode>.GetLeafListAsync(NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        /// <summary>
        /// Unwraps dbs.Session and forwards to the ISession overload, so dbs must not be null. An
        /// override of the ISession overload also changes this path.
        /// </summary>
        public virtual IList<TNode> GetLeafList(DBSession dbs, object param, bool cache = true)
                            => GetLeafList(dbs.Session, param, cache);
        public virtual async Task<IList<TNode>> GetLeafListAsync(DBSession dbs, object param, bool cache = true)
                    => await GetLeafListAsync(dbs.Session, param, cache);
        public virtual IList<TNode> GetLeafList(ISession s, object param, bool cache = true)
                    => CTree<TNode>.GetLeafList(s, NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        public virtual async Task<IList<TNode>> GetLeafListAsync(ISession s, object param, bool cache = true)
                    => await CTree<TNode>.GetLeafListAsync(s, NodeType,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);

        /// <summary>
        /// Passes JoinFetch so that the related data it names is loaded with the nodes in the same
        /// query.
        /// </summary>
        public IList<TNode> GetXTreeList(object param = null, bool cache = true)
                    => CTree<TNode>.GetXTreeList(NodeType, JoinFetch,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        public async Task<IList<TNode>> GetXTreeListAsync(object param = null, bool cache = true)
                    => await CTree<TNode>.GetXTreeListAsync(NodeType, JoinFetch,
            Condition.Merge(RootCondition, param?.ToString(), true), cache);
        /// <summary>
        /// Loads the nodes through CTree.GetTreeList with JoinFetch and then runs OnGetX on each
        /// node itself. This has to happen while dbs.Session is still open, so an override must
        /// keep the loop.
        /// </summary>
        public virtual IList<TNode> GetXTreeList(DBSession dbs, object param, bool cache = true)
        {
            var result = CTree<TNode>.GetTreeList(dbs, NodeType, JoinFetch,
                Condition.Merge(RootCondition, param?.ToString(), true), cache);
            //OnGetX is a must for ITreeNode because it performs lazy initializations (e.g. multi valued attributes) on nodes.
            foreach (TNode n in result)
                n.OnGetX(dbs.Session);
            return result;
        }
        public virtual async Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object param, bool cache = true)
        {
            var result = await CTree<TNode>.GetTreeListAsync(dbs, NodeType, JoinFetch,
                Condition.Merge(RootCondition, param?.ToString(), true), cache);
            //OnGetX is a must for ITreeNode because it performs lazy initializations (e.g. multi valued attributes) on nodes.
            foreach (TNode n in result)
                n.OnGetX(dbs.Session);
            return result;
        }

        /// <summary>
        /// Only node conditions are built here, so passing biz as true always throws. The caller's
        /// nodeCnd is merged with RootCondition first, which keeps the condition inside this
        /// factory's subtree.
        /// </summary>
        public string GetTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false)
        {
            if (biz) throw new Exception("Invalid method call");
            return CTree<TNode>.GetTreeCondition(NodeType,
                treePart, alias, Condition.Merge(RootCondition, nodeCnd, true));
        }

        /// <summary>
        /// Same rule and merge as GetTreeCondition, but the SQL form comes from the non-generic
        /// CTree.
        /// </summary>
        public string GetSqlTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false)
        {
            if (biz) throw new Exception("Invalid method call");
            return CTree.GetSqlTreeCondition(NodeType,
                treePart, alias, Condition.Merge(RootCondition, nodeCnd, true));
        }

        /// <summary>
        /// Passes LeafType next to NodeType so that CTree can build the proxy entries, scoped by
        /// RootCondition and cnd.
        /// </summary>
        public IList GetTreeProxyList(string cnd)
                    => CTree.GetTreeProxyList(NodeType, LeafType,
            Condition.Merge(RootCondition, cnd, true));
        public async Task<IList> GetTreeProxyListAsync(string cnd)
                    => await CTree.GetTreeProxyListAsync(NodeType, LeafType,
                        Condition.Merge(RootCondition, cnd, true));

        /// <summary>
        /// Opens an ISession for the check. The DBSession overload below passes dbs?.Session, so a
        /// null dbs reaches CTree as a null session.
        /// </summary>
        public virtual void CheckTreeStructure() => CalrenorOther.RunWithDBISession(s =>
        {
            CheckTreeStructure(s);
        });
        public virtual void CheckTreeStructure(DBSession dbs)
        {
            CheckTreeStructure(dbs?.Session);
        }
        public virtual void CheckTreeStructure(ISession s)
        {
            CTree.CheckTreeStructure(s, NodeType);
        }

        /// <summary>
        /// These defaults permit every action; subclasses narrow them. Each read of the Func
        /// properties returns a new delegate.
        /// </summary>
        public virtual bool AllowNewRoot => true;
        public virtual Func<ITreeNode, bool> AllowNewChildNode => (ITreeNode n) => true;
        public virtual Func<ITreeNode, bool> AllowNewChildBiz => (ITreeNode n) => true;
        public virtual bool AllowMove => true;

        /// <summary>
        /// The explicit members below adapt the generic methods for callers that only know
        /// ITreeFactory. A direct (IList) cast throws InvalidCastException if a result isn't an
        /// IList, while the async forms use "as" and return null in that case.
        /// </summary>
        ITreeNode ITreeFactory.NewNode(object param) => (ITreeNode)NewNode(param);
        ITreeNode ITreeFactory.NewNode(object param, DBSession dbs) => (ITreeNode)NewNode(param, dbs);
        ITreeNode ITreeFactory.NewLeaf(object param) => (ITreeNode)NewLeaf(param);
        ITreeNode ITreeFactory.NewLeaf(object param, DBSession dbs) => (ITreeNode)NewLeaf(param, dbs);
        IList ITreeFactory.GetRootList(object param, bool cache) => (IList)GetRootList(param, cache);
        async Task<IList> ITreeFactory.GetRootListAsync(object param, bool cache) => await GetRootListAsync(param, cache) as IList;
        IList ITreeFactory.GetRootList(DBSession dbs, object param, bool cache) => (IList)GetRootList(dbs, param, cache);
        async Task<IList> ITreeFactory.GetRootListAsync(DBSession dbs, object param, bool cache) => await GetRootListAsync(dbs, param, cache) as IList;
        IList ITreeFactory.GetTree(string parentsCnd, string nodeCnd, bool cache) => (IList)GetTree(parentsCnd, nodeCnd, cache);
        async Task<IList> ITreeFactory.GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) => await GetTreeAsync(parentsCnd, nodeCnd, cache) as IList;
        IList ITreeFactory.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => (IList)GetTree(dbs, parentsCnd, nodeCnd, cache);
        async Task<IList> ITreeFactory.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => await GetTreeAsync(dbs, parentsCnd, nodeCnd, cache) as IList;
        /// <summary>
        /// Binds to a three-argument GetTreeListForUser; the four-argument ones below drop bizCnd
        /// and call it too.
        /// </summary>
        IList ITreeFactory.GetTreeListForUser(IUser usr, string nodeCnd, bool cache) => (IList)GetTreeListForUser(usr, nodeCnd, cache);
        async Task<IList> ITreeFactory.GetTreeListForUserAsync(IUser usr, string nodeCnd, bool cache) => await GetTreeListForUserAsync(usr, nodeCnd, cache) as IList;
        IList ITreeFactory.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache) => (IList)GetTreeListForUser(dbs, usr, nodeCnd, cache);
        async Task<IList> ITreeFactory.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache) => await GetTreeListForUserAsync(dbs, usr, nodeCnd, cache) as IList;
        IList ITreeFactory.GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache) => (IList)GetTreeListForUser(usr, nodeCnd, cache);
        async Task<IList> ITreeFactory.GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache) => await GetTreeListForUserAsync(usr, nodeCnd, cache) as IList;
        IList ITreeFactory.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => (IList)GetTreeListForUser(dbs, usr, nodeCnd, cache);
        async Task<IList> ITreeFactory.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => await GetTreeListForUserAsync(dbs, usr, nodeCnd, cache) as IList;
        IList ITreeFactory.GetNodeList(object param, bool cache) => (IList)GetNodeList(param, cache);
        async Task<IList> ITreeFactory.GetNodeListAsync(object param, bool cache) => await GetNodeListAsync(param, cache) as IList;
        IList ITreeFactory.GetNodeList(DBSession dbs, object param, bool cache) => (IList)GetNodeList(dbs, param, cache);
        async Task<IList> ITreeFactory.GetNodeListAsync(DBSession dbs, object param, bool cache) => await GetNodeListAsync(dbs, param, cache) as IList;
        IList ITreeFactory.GetLeafList(object param, bool cache) => (IList)GetLeafList(param, cache);
        async Task<IList> ITreeFactory.GetLeafListAsync(object param, bool cache) => await GetLeafListAsync(param, cache) as IList;
        IList ITreeFactory.GetLeafList(DBSession dbs, object param, bool cache) => (IList)GetLeafList(dbs, param, cache);
        async Task<IList> ITreeFactory.GetLeafListAsync(DBSession dbs, object param, bool cache) => await GetLeafListAsync(dbs, param, cache) as IList;
        IList ITreeFactory.GetLeafList(ISession s, object param, bool cache) => (IList)GetLeafList(s, param, cache);
        async Task<IList> ITreeFactory.GetLeafListAsync(ISession s, object param, bool cache) => await GetLeafListAsync(s, param, cache) as IList;
        IList ITreeFactory.GetTreeList(object param, bool cache) => (IList)GetTreeList(param, cache);
        async Task<IList> ITreeFactory.GetTreeListAsync(object param, bool cache) => await GetTreeListAsync(param, cache) as IList;
        IList ITreeFactory.GetTreeList(DBSession dbs, object param, bool cache) => (IList)GetTreeList(dbs, param, cache);
        async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object param, bool cache) => await GetTreeListAsync(dbs, param, cache) as IList;
        /// <summary>
        /// Turns bizCnd into an AllParent tree condition through GetTreeCondition, so the result is
        /// limited to the tree part that bizCnd selects. That condition is merged into nodeCnd. A
        /// nodeCnd or bizCnd that isn't a string becomes null through "as string". The three
        /// overloads below repeat this.
        /// </summary>
        IList ITreeFactory.GetTreeList(object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return (IList)GetTreeList(nodeCnd, cache);
        }
        async Task<IList> ITreeFactory.GetTreeListAsync(object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return await GetTreeListAsync(nodeCnd, cache) as IList;
        }
        IList ITreeFactory.GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return (IList)GetTreeList(dbs, nodeCnd, cache);
        }
        async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return await GetTreeListAsync(dbs, nodeCnd, cache) as IList;
        }
        IList ITreeFactory.GetXTreeList(object param, bool cache) => (IList)GetXTreeList(param, cache);
        async Task<IList> ITreeFactory.GetXTreeListAsync(object param, bool cache) => await GetXTreeListAsync(param, cache) as IList;
        IList ITreeFactory.GetXTreeList(DBSession dbs, object param, bool cache) => (IList)GetXTreeList(dbs, param, cache);
        async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object param, bool cache) => await GetXTreeListAsync(dbs, param, cache) as IList;
        /// <summary>
        /// Uses the same bizCnd merge as GetTreeList but ends in GetXTreeList. Only the dbs
        /// overload reaches the OnGetX loop in GetXTreeList(DBSession, ...).
        /// </summary>
        IList ITreeFactory.GetXTreeList(object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return (IList)GetXTreeList(nodeCnd, cache);
        }
        async Task<IList> ITreeFactory.GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return await GetXTreeListAsync(nodeCnd, cache) as IList;
        }
        IList ITreeFactory.GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return (IList)GetXTreeList(dbs, nodeCnd, cache);
        }
        async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache)
        {
            nodeCnd = Condition.Merge(nodeCnd as string, GetTreeCondition(ETreePart.AllParent, "{0}", bizCnd as string), true);
            return await GetXTreeListAsync(dbs, nodeCnd, cache) as IList;
        }
        /// <summary>
        /// The forms without a session open a DBSession, and GetBizList runs inside it.
        /// </summary>
        IList ITreeFactory.GetBizList(object param, bool cache) => (IList)CalrenorOther.RunWithDBSession(dbs => GetBizList(dbs, param, cache));
        async Task<IList> ITreeFactory.GetBizListAsync(object param, bool cache) => await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetBizListAsync(dbs, param, cache)) as IList;
        IList ITreeFactory.GetBizList(DBSession dbs, object param, bool cache) => (IList)GetBizList(dbs, param, cache);
        async Task<IList> ITreeFactory.GetBizListAsync(DBSession dbs, object param, bool cache) => await GetBizListAsync(dbs, param, cache) as IList;
        /// <summary>
        /// CTree fetches the leaves of NodeType and LeafType under RootCondition and bizCnd.
        /// Cast&lt;TNode&gt; throws InvalidCastException if any returned item isn't a TNode.
        /// </summary>
        public override IList<TNode> GetBizList(DBSession dbs, object bizCnd, bool cache = true)
            => CTree.GetLeafList(dbs, NodeType, LeafType,
                Condition.Merge(RootCondition, bizCnd), cache).Cast<TNode>().ToList();
        public async override Task<IList<TNode>> GetBizListAsync(DBSession dbs, object bizCnd, bool cache = true)
            => (await CTree.GetLeafListAsync(dbs, NodeType, LeafType,
                Condition.Merge(RootCondition, bizCnd), cache)).Cast<TNode>().ToList();
        // Each biz of a one-class tree is a row of the tree itself, so none is without a place in it.
        IList ITreeFactory.GetOrphanBizList(object param, bool cache) => new List<TNode>();
        /// <summary>
        /// Each call returns a new empty list, already completed through Task.FromResult, so
        /// callers can change it without affecting other calls.
        /// </summary>
        Task<IList> ITreeFactory.GetOrphanBizListAsync(object param, bool cache) => Task.FromResult<IList>(new List<TNode>());
        IList ITreeFactory.GetOrphanBizList(DBSession dbs, object param, bool cache) => new List<TNode>();
        Task<IList> ITreeFactory.GetOrphanBizListAsync(DBSession dbs, object param, bool cache) => Task.FromResult<IList>(new List<TNode>());
        /// <summary>
        /// Repoints src's key to dst in the table mapped to src's runtime type, using the same
        /// table for both IDs. The log entry is written only after MergeKeys returns. Its text goes
        /// through Translate, with BizTitle and the two codes as format arguments, and dst.ID is
        /// recorded.
        /// </summary>
        public virtual void Merge(ITreeNode src, ITreeNode dst, object param = null)
        {
            DBOpr.MergeKeys(HBFactory.Instance().GetTableName(src.GetType()), src.ID, dst.ID);
            Log.AddLog(System, BizTitle, null, null,
                ("تلفيق {0} {1} در {2}").Translate(BizTitle, src.Code, dst.Code),
                ("تلفيق دو {0}").Translate(BizTitle),
                dst.ID);
        }

        #endregion ITreeFactory<TNode> Members

        /// inherited from IViewFactory

        #region IViewFactory Members

        public override string GetViewDataConditionMaker(IView view, object param)
            => Condition.Merge(param?.ToString(), DefaultOrderBy("{0}"), true);

        /// <summary>
        /// The condition is the caller's param plus DefaultOrderBy's clause. The user is passed as
        /// null, so GetUserRootIDs decides which roots a null user gets.
        /// </summary>
        public override object GetViewData(IView view, object param)
        {
            string cnd = GetViewDataConditionMaker(view, param);
            return GetTreeListForUser(null, cnd);
        }
        public override async Task<object> GetViewDataAsync(IView view, object param)
        {
            string cnd = GetViewDataConditionMaker(view, param);
            return await GetTreeListForUserAsync(null, cnd);
        }

        #endregion IViewFactory Members

        /// <summary>
        /// Runs the async version through CalrenorOther.RunSync, so both forms return the same nodes.
        /// </summary>
        public virtual IList GetAccessControlNodeList() => CalrenorOther.RunSync(()=>GetAccessControlNodeListAsync());
        /// <summary>
        /// The access-control nodes are the root list with the default param and cache. The "as
        /// IList" gives null if that list isn't an IList, and GetAccessControlNodeList gets the
        /// same nodes by running this synchronously.
        /// </summary>
        public virtual async Task<IList> GetAccessControlNodeListAsync() => await GetRootListAsync() as IList;
    }

}
