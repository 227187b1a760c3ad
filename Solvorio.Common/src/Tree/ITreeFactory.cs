/*
 * Declares the factory contract for tree-shaped data. It covers structure checks, switches for new
 * roots, children and moves, per-user root and default IDs and conditions, node and leaf creation
 * with code numbering, and a family of list queries for roots, subtrees, nodes, leaves, whole
 * trees, business objects and orphans. Each query comes as a synchronous and a Task-returning
 * pair, and many have overloads taking an explicit DBSession and a cache flag that defaults to
 * true. Two generic interfaces redeclare the creation and query members with new, so they return
 * TNode, TLeaf or TBiz lists instead of an untyped IList.
 */
using Solvorio.Common;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace Solvorio.Tree
{
    /// <summary>
    /// Implementers also supply IViewFactory.GetView, so one tree factory object acts as both data
    /// factory and view factory.
    /// </summary>
    public interface ITreeFactory : IFactory, IViewFactory
    {
        bool HasTag<T>();
        string RootName { get; set; }
        /// <summary>
        /// The three overloads run the structure check with no session argument, inside a caller's
        /// DBSession, or inside an NHibernate ISession; the only other member group taking ISession
        /// is the leaf list.
        /// </summary>
        void CheckTreeStructure();
        void CheckTreeStructure(DBSession dbs);
        void CheckTreeStructure(ISession s);
        /// <summary>
        /// New-root and move permission are single flags for the whole factory. The child
        /// permissions are predicates applied to a given ITreeNode, so a caller invokes them, as in
        /// AllowNewChildNode(node), and the answer can differ per node.
        /// </summary>
        bool AllowNewRoot { get; }
        Func<ITreeNode, bool> AllowNewChildNode { get; }
        Func<ITreeNode, bool> AllowNewChildBiz { get; }
        bool AllowMove { get; }
        string OrderParam { get; }
        /// <summary>
        /// Takes an alias parameter that, like the condition builders, defaults to the literal
        /// "{0}".
        /// </summary>
        string DefaultOrderBy(string alias = "{0}");
        /// <summary>
        /// User root and default IDs are each read and written as one string through matching Get
        /// and Set pairs. Every user-related member defaults usr to null, so a call without a user
        /// passes null to the implementation.
        /// </summary>
        string GetUserRootIDs(IUser usr = null);
        void SetUserRootIDs(string value, IUser usr = null);
        string GetUserDefaultID(IUser usr = null);
        void SetUserDefaultID(string value, IUser usr = null);
        bool CanLimitUsers(IUser usr = null);
        bool UserLimited(IUser usr = null);
        /// <summary>
        /// Each user condition builder comes as a plain form and a Sql-named form with identical
        /// parameters; biz and not default to false.
        /// </summary>
        string GetUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false);
        string GetSqlUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false);

        /// <summary>
        /// These report the node and leaf types as Type values for callers holding only the
        /// non-generic interface; the generic interfaces add TNode and TLeaf type parameters.
        /// </summary>
        Type NodeType { get; }
        Type LeafType { get; }
        string TableName { get; }
        ITreeNode RootNode { get; }
        string RootCondition { get; }
        string RootTitle { get; }
        string NodeTitle { get; }
        string NewRootTitle { get; }
        string NewNodeTitle { get; }
        Image NodeImage { get; }
        /// <summary>
        /// Code settings are two flags and an int maximum length, while GetNewCode returns a long
        /// for a given child and parent node pair.
        /// </summary>
        bool UseCode { get; }
        bool AssignNewCode { get; }
        int CodeMaxLen { get; }
        string JoinFetch { get; }
        /// <summary>
        /// Creation comes in pairs, with and without a DBSession; in this interface NewNode and
        /// NewLeaf both return ITreeNode.
        /// </summary>
        ITreeNode NewNode(object param);
        ITreeNode NewNode(object param, DBSession dbs);
        ITreeNode NewLeaf(object param);
        ITreeNode NewLeaf(object param, DBSession dbs);
        long GetNewCode(ITreeNode child, ITreeNode parent);
        long GetNewCode(ITreeNode child, ITreeNode parent, DBSession dbs);
        /// <summary>
        /// The access-control list has a sync and async pair but no DBSession or cache overload.
        /// </summary>
        IList GetAccessControlNodeList();
        Task<IList> GetAccessControlNodeListAsync();
        /// <summary>
        /// In the param-first overload both arguments are optional, while the DBSession overload
        /// requires param but still defaults cache to true. The node, leaf, tree, XTree, biz and
        /// orphan lists repeat this shape.
        /// </summary>
        IList GetRootList(object param = null, bool cache = true);
        Task<IList> GetRootListAsync(object param = null, bool cache = true);
        IList GetRootList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetRootListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// GetTree requires the parents condition while nodeCnd is optional; its conditions are
        /// typed as string, whereas the list methods take object.
        /// </summary>
        IList GetTree(string parentsCnd, string nodeCnd = null, bool cache = true);
        Task<IList> GetTreeAsync(string parentsCnd, string nodeCnd = null, bool cache = true);
        IList GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true);
        Task<IList> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true);
        IList GetTreeListForUser(IUser usr = null, string nodeCnd = null, bool cache = true);
        Task<IList> GetTreeListForUserAsync(IUser usr = null, string nodeCnd = null, bool cache = true);
        IList GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd = null, bool cache = true);
        Task<IList> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd = null, bool cache = true);
        /// <summary>
        /// Four user-tree shapes, with or without DBSession and with or without bizCnd. A call such
        /// as GetTreeListForUser(u, "x", true) binds to the nodeCnd-only overload, because true
        /// converts to bool but not to string, while (u, "x", "y") binds to the bizCnd overload.
        /// </summary>
        IList GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache = true);
        Task<IList> GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache = true);
        IList GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true);
        Task<IList> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true);
        IList GetNodeList(object param = null, bool cache = true);
        Task<IList> GetNodeListAsync(object param = null, bool cache = true);
        IList GetNodeList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetNodeListAsync(DBSession dbs, object param, bool cache = true);
        IList GetLeafList(object param = null, bool cache = true);
        Task<IList> GetLeafListAsync(object param = null, bool cache = true);
        IList GetLeafList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetLeafListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// Only the leaf list also accepts an NHibernate ISession directly, alongside DBSession.
        /// </summary>
        IList GetLeafList(ISession s, object param, bool cache = true);
        Task<IList> GetLeafListAsync(ISession s, object param, bool cache = true);
        IList GetTreeList(object param = null, bool cache = true);
        Task<IList> GetTreeListAsync(object param = null, bool cache = true);
        IList GetTreeList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetTreeListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// Two-condition tree list. GetTreeList(x, true) still picks the param overload, because
        /// bool matches the cache parameter exactly while the object parameter would need boxing,
        /// whereas GetTreeList("a", "b") lands here.
        /// </summary>
        IList GetTreeList(object nodeCnd, object bizCnd, bool cache = true);
        Task<IList> GetTreeListAsync(object nodeCnd, object bizCnd, bool cache = true);
        IList GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        Task<IList> GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        /// <summary>
        /// GetXTreeList repeats GetTreeList's four shapes and their async twins.
        /// </summary>
        IList GetXTreeList(object param = null, bool cache = true);
        Task<IList> GetXTreeListAsync(object param = null, bool cache = true);
        IList GetXTreeList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetXTreeListAsync(DBSession dbs, object param, bool cache = true);
        IList GetXTreeList(object nodeCnd, object bizCnd, bool cache = true);
        Task<IList> GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache = true);
        IList GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        Task<IList> GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        /// <summary>
        /// Business and orphan lists have only the single-param shape in this interface; the
        /// three-parameter generic version adds a two-condition GetBizList.
        /// </summary>
        IList GetBizList(object param = null, bool cache = true);
        Task<IList> GetBizListAsync(object param = null, bool cache = true);
        IList GetBizList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetBizListAsync(DBSession dbs, object param, bool cache = true);
        IList GetOrphanBizList(object param = null, bool cache = true);
        Task<IList> GetOrphanBizListAsync(object param = null, bool cache = true);
        IList GetOrphanBizList(DBSession dbs, object param, bool cache = true);
        Task<IList> GetOrphanBizListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// The proxy list takes one required string condition and has no session or cache
        /// parameter.
        /// </summary>
        IList GetTreeProxyList(string cnd);
        Task<IList> GetTreeProxyListAsync(string cnd);
        /// <summary>
        /// Unlike the IView and ITreeView condition methods, alias and nodeCnd have no defaults
        /// here and must be passed; biz still defaults to false.
        /// </summary>
        string GetTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false);
        string GetSqlTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false);
        /// <summary>
        /// Takes source and destination nodes in that order, with an optional untyped param.
        /// </summary>
        void Merge(ITreeNode src, ITreeNode dst, object param = null);
    }

    /// <summary>
    /// This variant uses TNode for NewNode, NewLeaf and IFactory&lt;TNode&gt;. Each new member
    /// hides the base member with the same signature, so an implementer must still provide the
    /// untyped ITreeNode or IList version too, for example as an explicit interface implementation.
    /// </summary>
    public interface ITreeFactory<TNode> : ITreeFactory, IFactory<TNode>
        where TNode : ITreeNode
    {
        new TNode NewNode(object param);
        new TNode NewNode(object param, DBSession dbs);
        new TNode NewLeaf(object param);
        new TNode NewLeaf(object param, DBSession dbs);
        new IList<TNode> GetRootList(object param = null, bool cache = true);
        new IList<TNode> GetRootList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetRootListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetRootListAsync(DBSession dbs, object param, bool cache = true);
        new IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, bool cache = true);
        new IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true);
        new Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true);
        new IList<TNode> GetTreeListForUser(IUser usr = null, string nodeCnd = null, bool cache = true);
        /// <summary>
        /// Unlike the base DBSession overload, nodeCnd here has no default value.
        /// </summary>
        new IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache = true);
        new Task<IList<TNode>> GetTreeListForUserAsync(IUser usr = null, string nodeCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache = true);
        new IList<TNode> GetNodeList(object param = null, bool cache = true);
        new IList<TNode> GetNodeList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetNodeListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetNodeListAsync(DBSession dbs, object param, bool cache = true);
        new IList<TNode> GetLeafList(object param = null, bool cache = true);
        new IList<TNode> GetLeafList(DBSession dbs, object param, bool cache = true);
        new IList<TNode> GetLeafList(ISession s, object param, bool cache = true);
        new Task<IList<TNode>> GetLeafListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetLeafListAsync(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetLeafListAsync(ISession s, object param, bool cache = true);
        /// <summary>
        /// Members not redeclared here keep returning untyped IList through this interface. These
        /// include the two-condition GetTreeList and GetXTreeList, the bizCnd forms of
        /// GetTreeListForUser, GetBizList, GetOrphanBizList, GetTreeProxyList and
        /// GetAccessControlNodeList.
        /// </summary>
        new IList<TNode> GetTreeList(object param = null, bool cache = true);
        new IList<TNode> GetTreeList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetTreeListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object param, bool cache = true);
        new IList<TNode> GetXTreeList(object param = null, bool cache = true);
        new IList<TNode> GetXTreeList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetXTreeListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object param, bool cache = true);
    }

    /// <summary>
    /// This variant separates node, leaf and business types: TNode and TLeaf must implement
    /// ITreeNode, TBiz has no constraint here, and IFactory is specialised on TBiz rather than on
    /// the node type.
    /// </summary>
    public interface ITreeFactory<TNode, TLeaf, TBiz> : ITreeFactory, IFactory<TBiz>
       where TNode : ITreeNode
       where TLeaf : ITreeNode
    {
        /// <summary>
        /// NewNode returns TNode and NewLeaf returns TLeaf, so leaves can have a different type
        /// from nodes.
        /// </summary>
        new TNode NewNode(object param);
        new TNode NewNode(object param, DBSession dbs);
        new TLeaf NewLeaf(object param);
        new TLeaf NewLeaf(object param, DBSession dbs);
        new IList<TNode> GetRootList(object param = null, bool cache = true);
        new IList<TNode> GetRootList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetRootListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetRootListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// GetTree has a bizCnd form and a form without it. GetTree(p, n, true) binds to the form
        /// without bizCnd, because true converts to bool but not to string, while GetTree(p, n, b)
        /// with a string b selects the bizCnd form.
        /// </summary>
        new IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true);
        new IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, string bizCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, string bizCnd = null, bool cache = true);
        new IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, bool cache = true);
        new IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true);
        new Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true);
        new IList<TNode> GetTreeListForUser(IUser usr = null, string nodeCnd = null, string bizCnd = null, bool cache = true);
        /// <summary>
        /// Here bizCnd is optional with a null default, and, as in the base DBSession form, nodeCnd
        /// has no default.
        /// </summary>
        new IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeListForUserAsync(IUser usr = null, string nodeCnd = null, string bizCnd = null, bool cache = true);
        new Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd = null, bool cache = true);
        new IList<TNode> GetNodeList(object param = null, bool cache = true);
        new IList<TNode> GetNodeList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetNodeListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetNodeListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// Leaf lists return TLeaf in every overload, including the NHibernate ISession ones.
        /// </summary>
        new IList<TLeaf> GetLeafList(object param = null, bool cache = true);
        new IList<TLeaf> GetLeafList(DBSession dbs, object param, bool cache = true);
        new IList<TLeaf> GetLeafList(ISession s, object param, bool cache = true);
        new Task<IList<TLeaf>> GetLeafListAsync(object param = null, bool cache = true);
        new Task<IList<TLeaf>> GetLeafListAsync(DBSession dbs, object param, bool cache = true);
        new Task<IList<TLeaf>> GetLeafListAsync(ISession s, object param, bool cache = true);
        new IList<TNode> GetTreeList(object param = null, bool cache = true);
        new IList<TNode> GetTreeList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetTreeListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object param, bool cache = true);
        /// <summary>
        /// The two-condition tree and XTree lists are redeclared here, so unlike in
        /// ITreeFactory&lt;TNode&gt; they return TNode lists.
        /// </summary>
        new IList<TNode> GetTreeList(object nodeCnd, object bizCnd, bool cache = true);
        new IList<TNode> GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        new Task<IList<TNode>> GetTreeListAsync(object nodeCnd, object bizCnd, bool cache = true);
        new Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        new IList<TNode> GetXTreeList(object param = null, bool cache = true);
        new IList<TNode> GetXTreeList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TNode>> GetXTreeListAsync(object param = null, bool cache = true);
        new Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object param, bool cache = true);
        new IList<TNode> GetXTreeList(object nodeCnd, object bizCnd, bool cache = true);
        new IList<TNode> GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        new Task<IList<TNode>> GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache = true);
        new Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        /// <summary>
        /// Business lists return TBiz. Besides the single-condition form that hides the base
        /// GetBizList, this two-condition form takes node and business conditions together.
        /// </summary>
        new IList<TBiz> GetBizList(object nodeCnd, object bizCnd, bool cache = true);
        new IList<TBiz> GetBizList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        new Task<IList<TBiz>> GetBizListAsync(object nodeCnd, object bizCnd, bool cache = true);
        new Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true);
        new IList<TBiz> GetBizList(object bizCnd = null, bool cache = true);
        new IList<TBiz> GetBizList(DBSession dbs, object bizCnd, bool cache = true);
        new Task<IList<TBiz>> GetBizListAsync(object bizCnd = null, bool cache = true);
        new Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object bizCnd, bool cache = true);
        /// <summary>
        /// The orphan lists keep the base parameter names and defaults and are now typed as TBiz.
        /// </summary>
        new IList<TBiz> GetOrphanBizList(object param = null, bool cache = true);
        new IList<TBiz> GetOrphanBizList(DBSession dbs, object param, bool cache = true);
        new Task<IList<TBiz>> GetOrphanBizListAsync(object param = null, bool cache = true);
        new Task<IList<TBiz>> GetOrphanBizListAsync(DBSession dbs, object param, bool cache = true);
    }
}
