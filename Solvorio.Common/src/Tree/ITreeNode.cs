namespace Solvorio.Tree
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections;
    using Solvorio.Common;
    using System;

    /// <summary>
    /// The general non-generic TreeNode interface. All tree speific code is defined at this level.
    /// </summary>
    public interface ITreeNode : IPersistable, IBizObject
    {
        /// <summary>
        /// The tags on the node are combined with the tags on BizRef.
        /// This is to be used for root nodes only.
        /// </summary>
        string Tags { get; set; }

        /// <summary>
        /// The root node is the highest grandparent that is found in Session.
        /// </summary>
        ITreeNode Root { get; }

        /// <summary>
        /// An accumulative set of tags used for constriction a tree of nodes to a specific sub-tree.
        /// </summary>
        string RootTags { get; }

        /// <summary>
        /// An accumulative sql provided for constriction a tree of nodes to a specific sub-tree.
        /// </summary>
        string RootCondition { get; }

        /// <summary>
        /// The direct parent of the treenode also known as a node
        /// </summary>
        ITreeNode Parent { get; set; }

        /// <summary>
        /// List of this node's parents on all level, starting with root.
        /// </summary>
        IList<ITreeNode> Parents { get; }

        /// <summary>
        /// The Biz on which we have the tree. It is practically a Root, although only 
        /// when node is biz-specific.
        /// </summary>
        ITreeBiz BizRef { get; set; }

        /// <summary>
        ///  A unique number for each node within a tree.
        ///  Startings from 0 or 100, going up by 10
        ///  Maximum code value is 8 digits wide, i.e. 99999999
        /// </summary>
        long Code { get; set; }

        /// <summary>
        /// The displayed title on the node. Shoud be unique within Parent's childs.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// A value to be used for checking the uniqueness of the code for new nodes.
        /// </summary>
        string CodeName { get; }
        /// <summary>
        /// This and Description are read-only on the contract, unlike Name.
        /// </summary>
        string DisplayName { get; }
        string Description { get; }

        /// <summary>
        ///  The name path to the node consisting of Node.Name values at all levels, starting from root.
        /// eg "/MyOrganization/Mycompany/Dept1/RnD"
        /// </summary>
        string Path { get; set; }

        /// <summary>
        /// Path is generated from names of a node and its parents.
        /// </summary>
        string PathName { get; }
        /// <summary>
        /// Pairs with PathName and is read-only, like DisplayName.
        /// </summary>
        string PathDisplayName { get; }

        /// <summary>
        /// A property indicating if the node is in the highest level i.e. level 0
        /// Such nodes have no parent (they are orphans). They may however have child(s).
        /// </summary>
        bool IsRoot { get; }

        /// <summary>
        /// Programmatically set to true when the node is a leaf.
        /// If derived from references, then it is false.
        /// </summary>
        bool IsLeaf { get; set; }

        /// <summary>
        /// Programmatically set to false when the node is a leaf.
        /// If derived from references, then it is true.
        /// </summary>
        bool IsNode { get; }

        /// <summary>
        /// The depth of the node. Root has depth 0.
        /// </summary>
        int Depth { get; }

        /// <summary>
        /// An indicator about whether the node can be moved.
        /// </summary>
        bool UnMoveable { get; set; }

        /// <summary>
        /// An indicator about whether the node can be deleted.
        /// </summary>
        bool UnDeletable { get; set; }


        /// <summary>
        /// An indicator about the editability of the Name of the node.
        /// </summary>
        bool UnRenameable { get; set; }

        /// <summary>
        /// An indicator about the editability of the Code of the node.
        /// </summary>
        bool UnRecodeable { get; set; }

        /// <summary>
        /// Explanation sting for the user to describe clarify the purpose of the node.
        /// </summary>
        string Comments { get; set; }

        /// <summary>
        /// The not-known-but-desired polymorphic List of child nodes.
        /// </summary>
        IEnumerable Childs { get; set; }

        /// <summary>
        /// Return 000000000 if no entry exists in the table. Otherwise return max(Code)+10.
        /// Return -1 if max(Code) exceeds 99999999.
        /// </summary>
        /// <returns>Return the next available code greater than the max existing code.</returns>
        long GetNewCode();
        /// <summary>
        /// Each Init, NewNode and NewLeaf comes both with and without a DBSession. Implementers
        /// should keep the two overloads of a pair consistent.
        /// </summary>
        void Init(ITreeNode parent);
        /// <summary>
        /// The overload that takes an explicit DBSession.
        /// </summary>
        void Init(ITreeNode parent, DBSession dbs);

        /// <summary>
        /// The default of biz is compiled into each calling assembly, so changing it here does not
        /// reach callers until they are rebuilt.
        /// </summary>
        string GetClusterCondition(string alias, bool biz = false);
        /// <summary>
        /// Pairs with GetClusterCondition and shares its alias and biz parameters.
        /// </summary>
        string GetSqlClusterCondition(string alias, bool biz = false);
        /// <summary>
        /// Takes the same optional biz flag as the cluster conditions and also selects a part of
        /// the tree through ETreePart.
        /// </summary>
        string GetTreeCondition(ETreePart treePart, string alias, bool biz = false);
        /// <summary>
        /// Pairs with GetTreeCondition and shares its treePart, alias and biz parameters.
        /// </summary>
        string GetSqlTreeCondition(ETreePart treePart, string alias, bool biz = false);
        bool IsChildOf(ITreeNode parent);
        /// <summary>
        /// The parameter keeps the name parent here as well, although this call asks the reverse
        /// question of IsChildOf.
        /// </summary>
        bool IsParentOf(ITreeNode parent);
        /// <summary>
        /// The overload without a DBSession or a list of existing codes.
        /// </summary>
        void ChangeCode(long newCode, int base10);
        /// <summary>
        /// The overload that also takes a DBSession and a list of existing codes.
        /// </summary>
        void ChangeCode(DBSession dbs, long newCode, int base10, IList<long> existCodes);
        /// <summary>
        /// If the node only has a grouping task (i.e. it is just a node)
        /// it should be simply Move()-ed. This function is to be used when
        /// the node has a dependent node - this function is to break the
        /// dependency between the node and its present parent, thus reducing
        /// its reference count before making it a leaf of its new parent.
        /// </summary>
        void ChangeParent(DBSession dbs, ITreeNode newParent, long newCode);
        /// <summary>
        /// The overload of ChangeParent without a DBSession. The summary above on breaking the
        /// dependency to the present parent applies to both overloads.
        /// </summary>
        void ChangeParent(ITreeNode newParent, long newCode);

        /// <summary>
        /// Returns the error text for a node that is not a leaf. When dependancy is omitted it is
        /// null.
        /// </summary>
        string IsNotLeafErrorText(string dependancy = null);
        /// <summary>
        /// Returns the error text for a node that is not a node. When dependancy is omitted it is
        /// null.
        /// </summary>
        string IsNotNodeErrorText(string dependancy = null);
    }

    /// <summary>
    /// The general generic TreeNode interface. Generic-specific code is defined at this level.
    /// It only deals with nodes (not the leaves). For leaf-specific derivatives uses ITreeNode
    /// </summary>
    public interface ITreeNode<TNode> : ITreeNode, IPersistable, IBizObject
        where TNode : IPersistable
    {
        /// <summary>
        /// The root node is the highest grandparent that is found in Session.
        /// </summary>
        new TNode Root { get; }

        /// <summary>
        /// ITreeNode.Parent of type Node.
        /// </summary>
        new TNode Parent { get; set; }
        /// <summary>
        /// Get all the parents of a node given an extra condition.
        /// </summary>
        IList<TNode> GetAllParent(string cnd);
        /// <summary>
        /// Get all the childs of a node given an extra condition.
        /// </summary>
        IList<TNode> GetAllChild(string cnd);
        /// <summary>
        /// GetNewCode() of a nide created per parent.
        /// </summary>
        TNode NewNode(object param);
        /// <summary>
        /// The overload that takes an explicit DBSession.
        /// </summary>
        TNode NewNode(object param, DBSession dbs);
        TNode NewLeaf(object param);
        /// <summary>
        /// The overload that takes an explicit DBSession.
        /// </summary>
        TNode NewLeaf(object param, DBSession dbs);
    }

    /// <summary>
    /// The general gegeneric node type, TLeaf, TBiz. Generic types-specific code is defined at this level.
    /// This interface is to be used when we know the type of Node, Leaf, and Biz. For an example see ERP.
    /// For derivatives that do not have a special Leaf type, use the parent (non-leaf) interface: 
    /// ITreeNode<TNode>. i.e where TLeaf : TreeNode.
    /// </summary>
    public interface ITreeNode<TNode, TLeaf, TBiz> : ITreeNode<TNode>, ITreeNode, IPersistable, IBizObject
        where TNode : IPersistable
        where TLeaf : IPersistable
        where TBiz : ITreeBiz
    {
        /// <summary>
        /// This hides the NewLeaf of ITreeNode&lt;TNode&gt;, so a caller holding the node only as
        /// ITreeNode&lt;TNode&gt; gets the version returning TNode, not this one returning TLeaf.
        /// </summary>
        new TLeaf NewLeaf(object param);
    }

    /// <summary>
    /// A proxy object which delegates the method calls to the one of its 3 types of nodes: 
    /// node, XTNode, and PTree.
    /// </summary>
    public interface ITreeProxy : ITreeNode, IPersistable, IBizObject
    {
        /// <summary>
        /// The concrete type of the object the proxy delegates to.
        /// </summary>
        Type NodeType { get; }
        /// <summary>
        /// The object the proxy delegates to. It is typed as object, so callers cast it according
        /// to NodeType.
        /// </summary>
        object GetObject();
    }
}
