/*
 * Models persistent tree nodes that each hold a Parent reference, a numeric Code and a Path string
 * built from the IDs on the way down, each ID followed by '/'; CheckTreeStructure enforces that
 * Path shape. Static finders work over in-memory lists, walking Parent links or matching Path
 * prefixes against sorted ID or path lists. Condition builders turn one node, or a node condition,
 * into HQL or SQL WHERE fragments with a "{0}" alias slot that uses Path LIKE prefix matches. List
 * helpers wrap CPersistable queries and open a session themselves when the caller passes none.
 * GetNewCode derives a free code for a new child from its siblings' codes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Solvorio.Common;
using Solvorio.Resource;
using Newtonsoft.Json;
using NHibernate;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Tree
{
    /// <summary>
    /// Default import matching uses RootTags, Code and Name; GetOrNewAttribute below narrows this
    /// to Code whenever the incoming data carries a nonzero Code.
    /// </summary>
    [GetOrNew("RootTags,Code,Name", EGetOrNewMatchOptions.NewIfNotMatch)]
    public abstract class CTree : CPersistable, ITreeNode
    {
        public abstract long GetNewCode();

        public abstract void Init(ITreeNode parent, DBSession dbs);
        public abstract void ChangeCode(long newCode, int base10);
        public abstract void ChangeCode(DBSession dbs, long newCode, int base10, IList<long> existCodes);
        /// <summary>
        /// The public ChangeParent(newParent, newCode) wrapper calls this inside its own session
        /// and commits afterwards, so implementations should not commit themselves.
        /// </summary>
        public abstract void ChangeParent(DBSession dbs, ITreeNode newParent, long newCode);

        /// <summary>
        /// A leaf bound to a business object is described by that object; otherwise LogDescription
        /// is used, which here is DisplayName. The translated ID label is appended in both cases.
        /// </summary>
        public override string ToString()
        {
            if (BizRef != null)
                return BizRef + " شناسه درخت {0}".Translate(ID);
            return LogDescription + " شناسه {0}".Translate(ID);
        }

        /// <summary>
        /// After the base load, a leaf also loads its BizRef. A group only obtains an enumerator
        /// over Childs and resets it, and the null-conditional skips a null Childs.
        /// </summary>
        public override void OnGetX(ISession dbs)
        {
            base.OnGetX(dbs);
            if (IsLeaf)
                BizRef?.OnGetX(dbs);
            else
                Childs?.GetEnumerator().Reset();
        }
        /// <summary>
        /// Builds a translated message from LogDocTitle and LogDescription; a second template that
        /// also names the dependency is used when one is given, and a null dependency takes the
        /// first template.
        /// </summary>
        public string IsNotLeafErrorText(string dependancy = null)
        {
            return dependancy.Empty() ? "{0} \"{1}\" به صورت گروه تعريف شده است!".Translate(LogDocTitle, LogDescription)
                : "{0} \"{1}\" مرتبط با \"{2}\" به صورت گروه تعريف شده است!".Translate(LogDocTitle, LogDescription, dependancy);
        }
        /// <summary>
        /// Same shape as IsNotLeafErrorText, with a different pair of templates.
        /// </summary>
        public string IsNotNodeErrorText(string dependancy = null)
        {
            return (dependancy.Empty()) ? "{0} \"{1}\" به صورت گروه تعريف نشده است!".Translate(LogDocTitle, LogDescription)
                : "{0} \"{1}\" مرتبط با \"{2}\" به صورت گروه تعريف نشده است!".Translate(LogDocTitle, LogDescription, dependancy);
        }

        #region Loggable Support
        public virtual string LogSystem => "TREE";
        public virtual string LogDocTitle => GetType().ToString();
        public override string LogDescription => DisplayName;
        /// <summary>
        /// With Code 0 this calls the base class's LogDescription, not the DisplayName override
        /// above, so nodes without a code get the inherited description.
        /// </summary>
        public override string FullLogDescription => (Code != 0) ? CodeName : base.LogDescription;
        public virtual string LogDocDate => null;
        public virtual long LogDocNo => 0;
        #endregion

        #region Static Tree Finders
        /// <summary>
        /// IDs are sorted so BinarySearch can test membership. An element counts as a root of the
        /// list when it has no Parent, or its Parent's ID is absent from the list. Example: list
        /// IDs {3, 7, 9} and node 9 whose parent is 4: the search for 4 is negative, so 9 is
        /// returned as a root. Every element must be both IPersistable and ITreeNode, or the casts
        /// throw.
        /// </summary>
        public static IEnumerable<T> FindRoots<T>(IEnumerable<T> list)
        {
            var ids = (from n in list select ((IPersistable)n).ID).OrderBy(i => i).ToList();
            return
                (from nd in list
                 where ((ITreeNode)nd).Parent == null || 0 > ids.BinarySearch(((ITreeNode)nd).Parent.ID)
                 select nd).ToList();
        }
        /// <summary>
        /// Matches by reference: the interface == compares object identity, so a parent loaded as a
        /// separate instance with the same ID does not match.
        /// </summary>
        public static IEnumerable<T> FindChilds<T>(IEnumerable<T> list, T node)
        {
            return (from nd in list where ((ITreeNode)nd).Parent == (ITreeNode)node select nd).ToList();
        }
        /// <summary>
        /// Returns the elements that are the same object as node's Parent, so at most the one
        /// immediate parent (plus any duplicate references to it).
        /// </summary>
        public static IEnumerable<T> FindParents<T>(IEnumerable<T> list, T node)
        {
            return (from nd in list where (ITreeNode)nd == ((ITreeNode)node).Parent select nd).ToList();
        }
        /// <summary>
        /// Descendants are found by Path prefix, and the strict length check excludes node itself.
        /// Because each ID in a Path ends with '/', node path "5/" matches "5/12/" but not "51/". A
        /// node with an empty Path, or a null list, yields an empty list.
        /// </summary>
        public static IEnumerable<T> FindAllChild<T>(IEnumerable<T> list, T node)
        {
            var path = node is ITreeNode me ? me.Path : null;
            if (path.Empty() || list == null) return new List<T>();
            return (from nd in list
                    let path2 = nd is ITreeNode node2 ? node2.Path : null
                    where path2?.StartsWith(path) == true && path2?.Length > path.Length
                    select nd).ToList();
        }
        /// <summary>
        /// Same prefix test as FindAllChild, but elements that are not ITreeLeaf get a null path
        /// and drop out, so only leaf descendants remain.
        /// </summary>
        public static IEnumerable<T> FindAllLeaf<T>(IEnumerable<T> list, T node)
        {
            var path = node is ITreeNode me ? me.Path : null;
            if (path.Empty() || list == null) return new List<T>();
            return (from nd in list
                    let path2 = nd is ITreeLeaf node2 ? node2.Path : null
                    where path2?.StartsWith(path) == true && path2?.Length > path.Length
                    select nd).ToList();
        }
        /// <summary>
        /// Climbs Parent links and inserts each ancestor at the front, so the result runs
        /// root-first. The walk stops at the first ancestor missing from list, so ancestors above
        /// such a gap are not returned even when they are in the list.
        /// </summary>
        public static IEnumerable<T> FindAllParent<T>(IEnumerable<T> list, T node)
        {
            var retVal = new List<T>();

            var me = node is ITreeNode ? node as ITreeNode : null;
            while (me != null)
            {
                me = me.Parent;
                if (!list.Contains((T)me)) break;
                if (me != null) retVal.Insert(0, (T)me);
            }

            return retVal;
        }
        public static IEnumerable<T> FindNodes<T>(IEnumerable<T> list)
        {
            // The type check lets elements that are not tree nodes through the cast safely; they
            // are simply excluded.
            return (from nd in list where nd is ITreeNode && !((ITreeNode)nd).IsLeaf select nd).ToList();
        }
        /// <summary>
        /// Unlike FindNodes, every element is cast, so a non-ITreeNode element throws.
        /// </summary>
        public static IEnumerable<T> FindLeafs<T>(IEnumerable<T> list)
        {
            return (from nd in list where ((ITreeNode)nd).IsLeaf select nd).ToList();
        }
        /// <summary>
        /// Selects the leaves of list that are covered by the selection. A leaf is covered when its
        /// own ID was selected, its BizRef's ID was selected, or it lies under a selected group's
        /// Path. An empty or null selection gives an empty result, and non-leaf list items are
        /// never returned.
        /// </summary>
        public static IList<T> FindLeafs<T>(IList<T> list, IList<object> selectedBizOrNodeList)
        {
            if (selectedBizOrNodeList == null || !selectedBizOrNodeList.Any())
                return new List<T>();

            var bizIDs = new List<int>();
            var leafIDs = new List<int>();
            var nodePaths = new List<string>();

            // ITreeLeaf is tested first, so an item that matches both ITreeLeaf and ITreeNode is
            // counted as a leaf; anything else that is IPersistable is treated as a business
            // object ID.
            foreach (var itm in selectedBizOrNodeList)
                if (itm is ITreeLeaf itmAsLeaf)
                    leafIDs.Add(itmAsLeaf.ID);
                else if (itm is ITreeNode itmAsNode)
                    nodePaths.Add(itmAsNode.Path);
                else if (itm is IPersistable itmAsObj)
                    bizIDs.Add(itmAsObj.ID);

            // Sorting is required by the BinarySearch calls below. For paths, it also places each
            // descendant right after its ancestor.
            bizIDs.Sort();
            leafIDs.Sort();
            nodePaths.Sort();

            // Drops paths that lie under an earlier selected path, since the ancestor already
            // covers them. Example: ["5/", "5/12/", "7/"] becomes ["5/", "7/"]. After this, no
            // remaining path is a prefix of another.
            for (var i = 0; i < nodePaths.Count - 1; i++)
                while (i < nodePaths.Count - 1 && nodePaths[i + 1].StartsWith(nodePaths[i]))
                    nodePaths.RemoveAt(i + 1);

            var retVal = new List<T>();
            foreach (var obj in list)
                if (obj is ITreeLeaf objAsLeaf)
                {
                    // objAsLeaf.BizRef must be non-null here, or reading its ID throws.
                    if (0 <= bizIDs.BinarySearch(objAsLeaf.BizRef.ID) ||
                        0 <= leafIDs.BinarySearch(objAsLeaf.ID))
                        retVal.Add(obj);
                    else
                    {
                        // A negative BinarySearch result encodes the insertion point as its
                        // complement, so ~i - 1 indexes the selected path that sorts just before
                        // the leaf's path. Example: nodePaths ["5/", "7/"] and leaf "5/12/30/":
                        // the search returns ~1, ~i - 1 is 0, and "5/" is a prefix, so the leaf is
                        // added. An exact hit gives a negative index and adds nothing.
                        var i = nodePaths.BinarySearch(objAsLeaf.Path);
                        i = ~i - 1;
                        if (i >= 0 && objAsLeaf.Path.StartsWith(nodePaths[i]))
                            retVal.Add(obj);
                    }
                }

            return retVal;
        }

        /// <summary>
        /// Keeps list items whose ID appears among the IDs of nodes; items that are not ITreeNode
        /// are dropped. Every entry of nodes must be IPersistable.
        /// </summary>
        public static IEnumerable<T> FindAll<T>(IEnumerable<T> list, IEnumerable<object> nodes)
        {
            var ids = (from o in nodes select ((IPersistable)o).ID).OrderBy(i => i).ToList();

            return (from node in list where (node as ITreeNode != null ? 0 <= ids.BinarySearch((node as ITreeNode).ID) : false) select node).ToList();
        }

        /// <summary>
        /// Compares BizRef to biz by reference and returns the first matching leaf. It returns
        /// default(T) when biz is not IPersistable or list is null.
        /// </summary>
        public static T FindLeaf<T>(IEnumerable<T> list, object biz)
        {
            return (!(biz is IPersistable) || list == null) ? default(T) :
                    list.FirstOrDefault(nd => nd is ITreeLeaf && (nd as ITreeLeaf).BizRef == biz);
        }
        /// <summary>
        /// Returns the element that is the very same object as node, or default(T).
        /// </summary>
        public static T FindNode<T>(IEnumerable<T> list, object node)
        {
            return (!(node is IPersistable) || list == null) ? default(T) :
                    list.FirstOrDefault(nd => nd is ITreeNode && (object)nd == node);
        }

        /// <summary>
        /// Reduces a selection to its top-most covering nodes: a group whose whole subtree in
        /// datasource is kept replaces its descendants. It walks datasource backwards in Path
        /// order, using j as a cursor into the sorted selection. Example: datasource "5/", "5/1/",
        /// "5/2/" with both children selected gives ["5/"]. If "5/2/" is an unselected leaf, it is
        /// deleted, "5/" is blocked, and the result is ["5/1/"].
        /// </summary>
        public static IList<T> FindTopNodes<T>(IEnumerable<T> datasource, IEnumerable<T> selected, ESelectionMode selectionMode, bool autoCheck)
        {
            if (datasource == null || selected == null) return new List<T>();

            selected = selected.ToList();
            // An empty selection, or one with no tree nodes, is returned as the list ToList
            // produced, without consulting datasource.
            if (!selected.Any() || selected.All(x => !(x is ITreeNode))) return selected as IList<T>;

            // sorted treenode
            var datasourceSorted = (from x in datasource.Cast<ITreeNode>()
                                    where !x.Path.Empty(false)
                                    orderby x.Path
                                    select x).ToList();
            // sorted selecetd treenode
            var selectedSorted = (from x in selected.Cast<ITreeNode>()
                                  where !x.Path.Empty(false)
                                  orderby x.Path
                                  select x).ToList();
            // The sentinels "_X_", "_Y_" and "_Z_" contain no digit or '/', so they neither equal
            // nor prefix real ID paths. "_Y_" stands in once the selection is exhausted, and "_Z_"
            // makes the removal loop below match nothing when no ancestor was kept.
            var i = datasourceSorted.Count - 1;
            var j = selectedSorted.Count - 1;
            var lastDeletedNodePath = "_X_";
            for (; i >= 0; i--)
            {
                var nodePath = datasourceSorted[i].Path;
                var selectedPath = j >= 0 ? selectedSorted[j].Path : "_Y_";
                // A node is kept when it is the current selected path, or, with autoCheck, when it
                // lies under that path. Only an exact match advances the selection cursor.
                if (nodePath.Equals(selectedPath) || autoCheck && nodePath.StartsWith(selectedPath))
                {
                    if (nodePath.Equals(selectedPath))
                        j--;
                }
                else if (selectionMode == ESelectionMode.Node || (datasourceSorted[i].IsLeaf))
                {
                    lastDeletedNodePath = nodePath;
                    datasourceSorted.RemoveAt(i);
                }
                else
                {
                    // An unselected group in a non-Node mode is dropped without being recorded, so
                    // it does not block its ancestors. The ancestor step is skipped for it.
                    datasourceSorted.RemoveAt(i);
                    continue;
                }

                var lastKeptNodePath = "_Z_";
                // Walks back over immediate ancestors of the current node while they do not
                // contain the last deleted path, keeping them and consuming their selection
                // entries. Then every following entry under the highest kept ancestor is removed.
                while (i > 0 && !lastDeletedNodePath.StartsWith(datasourceSorted[i - 1].Path) &&
                    nodePath.StartsWith(datasourceSorted[i - 1].Path))
                {
                    lastKeptNodePath = datasourceSorted[i - 1].Path;
                    if (j >= 0 && selectedSorted[j].Path.Equals(lastKeptNodePath)) j--;
                    i--;
                }
                while (i + 1 < datasourceSorted.Count && datasourceSorted[i + 1].Path.StartsWith(lastKeptNodePath))
                    datasourceSorted.RemoveAt(i + 1);
            }

            return datasourceSorted.Cast<T>().ToList();
        }

        /// <summary>
        /// Collects the selected IDs, plus every ID on the selected nodes' Paths (split on '/'), so
        /// the ancestors are included. It then takes the list members on those paths, deepest
        /// first. For each parent, either its children fold into it, or the parent itself is
        /// removed when the selection under it is partial and it was not selected directly.
        /// </summary>
        public static IList<T> FindTopNodesOld<T>(IEnumerable<T> list, IEnumerable<T> nodes, ESelectionMode selectionMode = ESelectionMode.Both)
        {
            var selectedIDs = (from n in nodes select ((IPersistable)n).ID).OrderBy(i => i).ToList();
            // Path segments must be numeric IDs; Convert.ToInt32 throws on anything else.
            var selectedWithParentIDs = (from id in nodes.SelectMany(n => ((ITreeNode)n).Path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries)).Distinct()
                                         select Convert.ToInt32(id)).OrderBy(i => i).ToList();
            var retVal = (from n in list where 0 <= selectedWithParentIDs.BinarySearch(((IPersistable)n).ID) select n).OrderByDescending(n => ((ITreeNode)n).Depth).ToList();

            // Iterates a snapshot of the distinct parents, because retVal is replaced and shrunk
            // inside the loop.
            foreach (var parent in (from n in retVal select ((ITreeNode)n).Parent).Distinct().ToList())
            {
                var chs = (from n in retVal where object.Equals(((ITreeNode)n).Parent, parent) select n).ToList();

                // Removing a null parent has no effect, so root-level groups only drop out when
                // they have no children left in retVal.
                if (chs.Count == 0 || parent == null)
                    retVal.Remove((T)parent);
                else if ((0 > selectedIDs.BinarySearch(parent.ID)) &&
                    (from n in list where object.Equals(((ITreeNode)n).Parent, parent) select n).Except(chs).Any(n => {
                    // For a sibling that is not in retVal, the lambda returns false only when that
                    // sibling is a leaf and the mode is Node. A group sibling in Leaf mode, or any
                    // other sibling, counts as unselected and causes the parent to be removed.
                    if ((!((ITreeNode)n).IsLeaf || selectionMode == ESelectionMode.Node) &&
                        (((ITreeNode)n).IsLeaf || selectionMode == ESelectionMode.Leaf))
                        return !((ITreeNode)n).IsLeaf && list.Any(m => object.Equals(((ITreeNode)m).Parent, parent));
                    return true;
                }))
                    retVal.Remove((T)parent);
                else
                    retVal = (retVal.Except(chs)).ToList();
            }

            return retVal.ToList();
        }
        #endregion

        #region Static Helper Method
        /// <summary>
        /// Follows Parent links to the top; a node without a parent is its own root.
        /// </summary>
        ITreeNode ITreeNode.Root
        {
            get
            {
                ITreeNode pa = this;
                while (pa.Parent != null)
                    pa = pa.Parent;
                return pa;
            }
        }
        public string RootTags => ((ITreeNode)this).Root?.Tags;
        /// <summary>
        /// When the root has tags, yields a condition on all descendants of the root, with the
        /// alias left as "{0}" for the caller to format; otherwise it is null.
        /// </summary>
        public string RootCondition => (((ITreeNode)this).Root?.Tags).Empty() ? null : ((ITreeNode)this).Root?.GetTreeCondition(ETreePart.AllChild, "{0}");

        /// <summary>
        /// Backing store for the explicit ITreeNode.Parent; the Path-based helpers assume it is
        /// consistent with Path.
        /// </summary>
        ITreeNode parent;
        [Exportable(false)]
        ITreeNode ITreeNode.Parent { get => parent; set => parent = value; }

        /// <summary>
        /// Ancestors from the root down to the direct parent, excluding this node; a root gets an
        /// empty list.
        /// </summary>
        IList<ITreeNode> ITreeNode.Parents
        {
            get
            {
                var retVal = new List<ITreeNode>();
                ITreeNode pa = parent;
                while (pa != null)
                {
                    retVal.Insert(0, pa);
                    pa = pa.Parent;
                }
                return retVal;
            }
        }

        public virtual ITreeBiz BizRef { get; set; }

        public virtual long Code { get; set; }

        public virtual string Name { get; set; }
        public virtual string Description => Comments;
        public virtual string Comments { get; set; }
        public virtual string Tags { get; set; }

        /// <summary>
        /// Example: Code 12 and Name "Cash" give "12 - Cash"; a zero or negative Code gives just
        /// the Name.
        /// </summary>
        public virtual string CodeName => (Code > 0) ? Code + " - " + Name : Name;
        public virtual string DisplayName => Name;

        /// <summary>
        /// Prefixes ten spaces per ancestor, so a node at depth 2 is indented by 20 spaces.
        /// </summary>
        public string BlankedName
        {
            get
            {
                var tabs = "";
                ITreeNode pa = parent;
                while (pa != null)
                {
                    pa = pa.Parent;
                    tabs += "          ";
                }
                return tabs + Name;
            }
        }

        /// <summary>
        /// Builds the ancestor trail recursively. Root R has a null PathName; R's child A gives
        /// "&gt; R" (taken from R's PathDisplayName "&gt;" plus R's Name); A's child B gives "&gt;
        /// R &gt; A".
        /// </summary>
        public virtual string PathName => (parent == null) ? null :
                                            (parent.Parent == null) ? parent.PathDisplayName + " " + parent.Name :
                                            parent.PathName + " " + PathSeperator + " " + parent.Name;
        /// <summary>
        /// A root yields the bare separator; deeper nodes append each ancestor's DisplayName, so a
        /// child of root R gives "&gt; R".
        /// </summary>
        public virtual string PathDisplayName => (parent == null) ? PathSeperator :
                                                    (parent.Parent == null) ? parent.PathDisplayName + " " + parent.DisplayName :
                                                    parent.PathDisplayName + " " + PathSeperator + " " + parent.DisplayName;
        public virtual string PathSeperator => ">";

        /// <summary>
        /// Holds the parent's Path followed by this node's ID and '/', e.g. "5/12/" for node 12
        /// under root 5. The prefix queries and finders depend on this shape.
        /// </summary>
        [Exportable(false)]
        public string Path { get; set; }

        /// <summary>
        /// Counts ancestors by walking Parent links, so a root has depth 0.
        /// </summary>
        public int Depth
        {
            get
            {
                int retVal = 0;
                ITreeNode pa = parent;
                while (pa != null)
                {
                    pa = pa.Parent;
                    retVal++;
                }
                return retVal;
            }
        }

        public bool UnMoveable { get; set; }
        public bool UnDeletable { get; set; }
        public bool UnRenameable { get; set; }
        public bool UnRecodeable { get; set; }

        public bool IsRoot => parent == null;
        /// <summary>
        /// The setter discards assignments, so unless a subclass overrides it the value follows
        /// solely from whether the object implements ITreeLeaf.
        /// </summary>
        public virtual bool IsLeaf { get => (this is ITreeLeaf); set { } }
        public bool IsNode => !IsLeaf;

        /// <summary>
        /// A non-root group all of whose children are leaves; a group with no children also
        /// qualifies, since All is true on an empty sequence. Childs must be non-null, or Cast
        /// throws.
        /// </summary>
        [JsonIgnore]
        public bool IsFinalNode => !IsRoot && !IsLeaf && (Childs.Cast<ITreeNode>().All(child => child.IsLeaf));
        [JsonIgnore]
        public bool HasSubNode => Childs.Cast<ITreeNode>().Any(child => !child.IsLeaf);
        [JsonIgnore]
        public bool HasSubChild => Childs.Cast<ITreeNode>().Any(child => child.IsLeaf);
        
        [Exportable(false), Loggable(false, false)] 
        public IEnumerable Childs { get; set; }
        #endregion

        #region Public Methods
        /// <summary>
        /// When the source data has a nonzero Code, matching switches to Code alone, with Name set
        /// as the conflict field and ErrorOnConflicts as the option. Missing or zero codes keep the
        /// base attribute.
        /// </summary>
        public override GetOrNewAttribute GetOrNewAttribute(IDictionary<string, object> sourceData)
        {
            var retVal = base.GetOrNewAttribute(sourceData);
            if (!sourceData.TryGetValue("Code", out var codVal) || Convert.ToInt64(codVal) == 0)
                return retVal;
            retVal.IndexFields = "Code";
            retVal.ConflictFields = "Name";
            retVal.ConflictOptions = EGetOrNewConflictOptions.ErrorOnConflicts;
            return retVal;
        }

        /// <summary>
        /// Convenience overload that opens its own session for the abstract Init and closes it
        /// afterwards.
        /// </summary>
        public void Init(ITreeNode parent)
        {
            var dbs = new DBSession(false, true);
            Init(parent, dbs);
            dbs.Close();
        }

        /// <summary>
        /// ltrim turns the numeric Code into text, so the order is textual: codes 9, 10 and 101
        /// come back as 10, 101, 9. The entity name is the runtime type, and the positional
        /// parameter is bound to this node as Parent.
        /// </summary>
        public virtual IList GetCodeSortedChilds()
        {
            var dbs = new DBSession(false, true);
            string sql = " Order By ltrim(d.Code)";

            // The entity name comes from GetType(), so this query uses the mapped class of the
            // object.
            var retVal = dbs.Session.CreateQuery("from " + GetType() + " d where d.Parent=? " + sql)
                .SetEntity(0, this)
                .List();
            dbs.Close();

            return retVal;
        }
        public virtual IList GetNameSortedChilds()
        {
            var dbs = new DBSession(false, true);
            string sql = " Order By d.Name";
            var retVal = dbs.Session.CreateQuery("from " + GetType() + " d where d.Parent=? " + sql)
                .SetEntity(0, this)
                .List();
            dbs.Close();

            return retVal;
        }

        /// <summary>
        /// Returns an HQL fragment with "{0}" replaced by alias. For Path "5/12/": Cluster matches
        /// "5/12/%" and includes the node itself; AllChild matches "5/12/_%", which needs at least
        /// one more character and so excludes the node; AllParent tests this Path against each
        /// row's Path plus '%', excluding the node's own ID. With biz, the fragment becomes a
        /// subquery over BizRef of matching nodes of the runtime type.
        /// </summary>
        public virtual string GetTreeCondition(ETreePart treePart, string alias, bool biz = false)
        {
            string retVal = null;
            switch (treePart)
            {
                case ETreePart.Child:
                    retVal = "{0}.Parent.ID = " + ID;
                    break;
                case ETreePart.Cluster:
                    retVal = "{0}.Path Like '" + Path + "%'";
                    break;
                case ETreePart.AllChild:
                    retVal = "{0}.Path Like '" + Path + "_%'";
                    break;
                case ETreePart.AllParent:
                    retVal = "'" + Path + "' Like {0}.Path+'%' And " + ID + "<>{0}.ID";
                    break;
                default:
                    throw new Exception("Not Implemented");
            }

            return (!biz) ? string.Format(retVal, alias) :
                alias + " In (Select NODE_ALIAS.BizRef From " + GetType() + " NODE_ALIAS Where " + string.Format(retVal, "NODE_ALIAS") + ")";
        }
        public string GetClusterCondition(string alias, bool biz = false)
        {
            return GetTreeCondition(ETreePart.Cluster, alias, biz);
        }
        public string GetSqlClusterCondition(string alias, bool biz = false)
        {
            return GetSqlTreeCondition(ETreePart.Cluster, alias, biz);
        }
        /// <summary>
        /// SQL counterpart of GetTreeCondition, using column names ParentID and BizRefID. The biz
        /// form takes the table name from the NHibernate class mapping of the runtime type.
        /// </summary>
        public virtual string GetSqlTreeCondition(ETreePart treePart, string alias, bool biz = false)
        {
            string retVal = null;
            switch (treePart)
            {
                case ETreePart.Child:
                    retVal = "{0}.ParentID = " + ID;
                    break;
                case ETreePart.Cluster:
                    retVal = "{0}.Path Like '" + Path + "%'";
                    break;
                case ETreePart.AllChild:
                    retVal = "{0}.Path Like '" + Path + "_%'";
                    break;
                case ETreePart.AllParent:
                    retVal = "'" + Path + "' Like {0}.Path+'%' And " + ID + "<>{0}.ID";
                    break;
                default:
                    throw new Exception("Not Implemented");
            }

            return (!biz) ? string.Format(retVal, alias) :
                alias + " In (Select NODE_ALIAS.BizRefID From " + HBFactory.Instance().Config.GetClassMapping(GetType().FullName).Table.Name + " NODE_ALIAS Where " + string.Format(retVal, "NODE_ALIAS") + ")";
        }

        /// <summary>
        /// Compares IDs while climbing, so a different instance with the same ID counts as the
        /// parent. A node is not its own child, and xParent must be non-null.
        /// </summary>
        public bool IsChildOf(ITreeNode xParent)
        {
            ITreeNode node = this;
            while (node.Parent != null)
                if ((node = node.Parent).ID == xParent.ID)
                    return true;
            return false;
        }

        public bool IsParentOf(ITreeNode xChild)
        {
            return xChild.IsChildOf(this);
        }

        /// <summary>
        /// Runs the session-based ChangeParent and commits. On any exception it closes the session
        /// and rethrows.
        /// </summary>
        public void ChangeParent(ITreeNode newParent, long newCode)
        {
            var dbs = new DBSession(false, true);
            try
            {
                ChangeParent(dbs, newParent, newCode);
                dbs.Commit();
            }
            catch (Exception e)
            {
                dbs.Close();
                throw e;
            }
        }

        public override void OnValidate(ISession s)
        {
            // The base checks run first; an empty Name then adds a validation error.
            base.OnValidate(s);

            if (this.Name.Empty())
                AddValidationException("عنوان وارد نشده است".Translate());
        }
        #endregion

        #region Private Methods


        /// <summary>
        /// Walks the base-type chain, and the first CTree&lt;&gt; or CTree&lt;,,&gt; found decides
        /// the answer; a null type, or one outside both hierarchies, gives false.
        /// </summary>
        public static bool IsTreeOneParam(Type xType)
        {
            while (xType != null)
            {
                if (xType.IsGenericType)
                {
                    var g = xType.GetGenericTypeDefinition();
                    if (g == typeof(CTree<>)) return true;
                    if (g == typeof(CTree<,,>)) return false;
                }
                xType = xType.BaseType;
            }
            return false;
        }

        /// <summary>
        /// Mirror of IsTreeOneParam with the two generic definitions swapped.
        /// </summary>
        public static bool IsTreeTreeParam(Type xType)
        {
            while (xType != null)
            {
                if (xType.IsGenericType)
                {
                    var g = xType.GetGenericTypeDefinition();
                    if (g == typeof(CTree<,,>)) return true;
                    if (g == typeof(CTree<>)) return false;
                }
                xType = xType.BaseType;
            }
            return false;
        }

        public static void CheckTreeStructure(Type nodeType)
        {
            RunWithDBISession(s => CheckTreeStructure(s, nodeType));
        }
        public static void CheckTreeStructure(DBSession dbs, Type nodeType)
        {
            CheckTreeStructure(dbs?.Session, nodeType);
        }
        /// <summary>
        /// Throws when any row's Path differs from its parent's Path plus its own ID and '/'. The
        /// isnull calls make a root compare against just "ID/", so root 5 needs "5/" and its child
        /// 12 needs "5/12/".
        /// </summary>
        public static void CheckTreeStructure(ISession s, Type nodeType)
        {
            if (CPersistable.Exist(s, nodeType, "isnull({0}.Path,'') <> isnull({0}.Parent.Path,'')+cast({0}.ID As String)+'/'"))
                throw new Exception("ساختار درخت {0} نياز به بازسازي دارد".Translate(nodeType));
        }
        #endregion

        #region GeneralTreeHelper
        /// <summary>
        /// Opens a session through RunWithDBISession and passes no extra types.
        /// </summary>
        public static long GetNewCode(Type xType, ITreeNode child, ITreeNode xParent)
        {
            return RunWithDBISession(s => GetNewCode(s, child, xParent, xType));
        }
        /// <summary>
        /// The caller's xTypes are passed on as the extra type list.
        /// </summary>
        public static long GetNewCode(DBSession dbs, ITreeNode child, ITreeNode xParent, Type xType, params Type[] xTypes)
        {
            return GetNewCode(dbs?.Session, child, xParent, xType, xTypes);
        }
        /// <summary>
        /// Finds a code for child under xParent. It first looks for a gap just above the siblings'
        /// highest code, and otherwise tries the parent's code followed by a two-digit counter
        /// until one is unused in every type checked. It returns 0 when the parent has no positive
        /// code or the counter search throws.
        /// </summary>
        public static long GetNewCode(ISession s, ITreeNode child, ITreeNode xParent, Type xType, params Type[] xTypes)
        {

            // A leaf cannot own children, so the new code is derived under the leaf's own parent.
            if (xParent != null && xParent.IsLeaf)
                xParent = xParent.Parent;

            if (xParent != null && xParent.Code <= 0)
                return 0;

            // Union removes duplicates, so the codes are checked against xType and each extra type
            // once.
            var types = new Type[] { xType }.Union(xTypes).ToArray();

            // When the type name contains one of these words and the matching parameter is
            // positive, sibling codes need not start with the parent's code.
            var isIndependantCode = (xType.Name.Contains("SubSb") && Param.GetIntParam("CodingIncSubSb") > 0)
                || (xType.Name.Contains("Person") && Param.GetIntParam("CodingIncPerson") > 0)
                || (xType.Name.Contains("Good") && Param.GetIntParam("CodingIncGood") > 0);
            // Restricts the search to siblings: rows under the same parent, or roots. Unless codes
            // are independent, a sibling's code text must also start with the parent's code and be
            // at least one character longer, e.g. parent 12 admits 1201 but not 12.
            var cnd = Condition.Merge(
                        xParent == null ? "s.Parent is Null" : $"s.Parent.ID={xParent.ID}",
                        isIndependantCode || xParent == null ? "" : string.Format("Cast(s.Code as String) like '{0}_%'", xParent.Code),
                true);

            // For single-parameter trees the search is first narrowed to siblings with the same
            // IsLeaf as child; a null child makes IsTreeOneParam false, so child is not
            // dereferenced.
            var cnd2 = IsTreeOneParam(child?.GetType()) ? Condition.Merge(cnd, "s.IsLeaf=" + ((child.IsLeaf) ? 1 : 0), true) : "";

            string code = "";
            // A session is created here only when none was passed, and the finally closes only
            // that one.
            DBSession nDBS = s == null ? new DBSession(true, true) : null;
            var ss = s ?? nDBS.Session;
            try
            {
                if (!cnd2.Empty())
                    code = Convert.ToString(DBSession.GetFirstResult(ss, $"Select Max(ltrim(s.Code)) From {xType} s Where {cnd2}"));
                if (code.Empty())
                    code = Convert.ToString(DBSession.GetFirstResult(ss, $"Select Max(ltrim(s.Code)) From {xType} s Where {cnd}"));

                if (!code.Empty())
                {
                    var tmpCnd = string.Join(" and ", types.Select(
                        t => $@"
                        Not Exists(Select g.Code From {t} g Where g.Code=s.Code+1)").ToArray());
                    // Max over ltrim is a text maximum. This picks the lowest code text at or
                    // above it, over all rows of xType, whose successor code is absent from every
                    // checked type, and returns that code plus 1. Example: sibling max 103 with
                    // 104 free gives 104; if 104 exists, the search moves to a later code whose
                    // successor is free.
                    code = Convert.ToString(DBSession.GetFirstResult(ss, $"Select Min(ltrim(s.Code)) From {xType} s Where ltrim(s.Code) >= '{code}' And " + tmpCnd));
                    if (!code.Empty())
                        return Convert.ToInt64(code) + 1;
                }

                try
                {
                    int i = 1;
                    while (true)
                    {
                        // Example: parent code 12 tries 1201, 1202 and onward; with no parent the
                        // first try is 1 ("01"). Past 99 the counter widens, so parent 12 tries
                        // 12100.
                        var cod = $"{xParent?.Code}{i:00}";
                        if (types == null || !types.Any(t => CPersistable.Exist(ss, t, "{0}.Code=" + long.Parse(cod))))
                            return Convert.ToInt64(cod);
                        i++;
                    }
                }
                catch (Exception) { }
            }
            finally { nDBS?.Close(); }

            return 0;

        }

        /// <summary>
        /// Adds a Parent-is-null condition so only top-level rows of the type are listed.
        /// </summary>
        public static IList GetRootList(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return GetList(dbs, type, Condition.Merge(cnd, "{0}.Parent is Null"), cache);
        }
        public static async Task<IList> GetRootListAsync(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
			return await CPersistable.GetListAsync(dbs, type, Condition.Merge(cnd, "{0}.Parent is Null"), cache);
        }
        public static IList GetRootList(Type type, string cnd = null, bool cache = true)
        {
            return RunWithDBSession(dbs => GetRootList(dbs, type, cnd, cache));
        }
        public static async Task<IList> GetRootListAsync(Type type, string cnd = null, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetRootListAsync(dbs, type, cnd, cache));
        }

        /// <summary>
        /// The GetTreeList and GetXTreeList overloads below forward to the matching CPersistable
        /// list calls without extra tree conditions.
        /// </summary>
        public static IList GetTreeList(Type type, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(type, cnd, cache);
        }
        public static async Task<IList> GetTreeListAsync(Type type, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(type, cnd, cache);
        }
        public static IList GetTreeList(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return GetList(dbs, type, cnd, cache);
        }
        public static async Task<IList> GetTreeListAsync(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return await GetListAsync(dbs, type, cnd, cache);
        }


        public static IList GetTreeList(DBSession dbs, Type type, string fetch, string cnd, bool cache = true)
        {
            return CPersistable.GetList(dbs, type, fetch, cnd, cache);
        }
        public static async Task<IList> GetTreeListAsync(DBSession dbs, Type type, string fetch, string cnd, bool cache = true)
        {
            return await CPersistable.GetListAsync(dbs, type, fetch, cnd, cache);
        }
        public static IList GetTreeList(Type type, string fetch, string cnd, bool cache = true)
        {
            return CPersistable.GetList(type, fetch, cnd, cache);
        }
        public static async Task<IList> GetTreeListAsync(Type type, string fetch, string cnd, bool cache = true)
        {
            return await CPersistable.GetListAsync(type, fetch, cnd, cache);
        }

        public static IList GetXTreeList(Type type, string cnd = null, bool cache = true)
        {
            return CPersistable.GetXList(type, cnd, cache);
        }
        public static async Task<IList> GetXTreeListAsync(Type type, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetXListAsync(type, cnd, cache, false);
        }
        public static IList GetXTreeList(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return CPersistable.GetXList(dbs, type, cnd, cache);
        }
        public static async Task<IList> GetXTreeListAsync(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetXListAsync(dbs?.Session, type, cnd, cache);
        }

        public static IList GetXTreeList(DBSession dbs, Type type, string fetch, string cnd, bool cache = true)
        {
            return CPersistable.GetXList(dbs, type, fetch, cnd, cache);
        }
        public static async Task<IList> GetXTreeListAsync(DBSession dbs, Type type, string fetch, string cnd, bool cache = true)
        {
            return await CPersistable.GetXListAsync(dbs, type, fetch, cnd, cache);
        }
        public static IList GetXTreeList(Type type, string fetch, string cnd, bool cache = true)
        {
            return CPersistable.GetXList(type, fetch, cnd, cache);
        }
        public static async Task<IList> GetXTreeListAsync(Type type, string fetch, string cnd, bool cache = true)
        {
            return await CPersistable.GetXListAsync(type, fetch, cnd, cache);
        }

        public static IList GetNodeList(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(dbs, type, cnd, cache);
        }
        public static async Task<IList> GetNodeListAsync(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(dbs, type, cnd, cache);
        }
        /// <summary>
        /// Opens a session through RunWithDBSession and lists the type with the given condition
        /// only.
        /// </summary>
        public static IList GetNodeList(Type type, string cnd = null, bool cache = true)
        {
            return RunWithDBSession(dbs => GetNodeList(dbs, type, cnd, cache));
        }
        public static async Task<IList> GetNodeListAsync(Type type, string cnd = null, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetNodeListAsync(dbs, type, cnd, cache));
        }

        public static IList GetLeafList(ISession s, Type type, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(s, type, cnd, cache);
        }
        public static async Task<IList> GetLeafListAsync(ISession s, Type type, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(s, type, cnd, cache);
        }
        public static IList GetLeafList(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(dbs?.Session, type, cnd, cache);
        }
        public static async Task<IList> GetLeafListAsync(DBSession dbs, Type type, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(dbs?.Session, type, cnd, cache);
        }
        public static IList GetLeafList(Type type, string cnd = null, bool cache = true)
        {
            return RunWithDBISession(s => GetLeafList(s, type, cnd, cache));
        }
        public static async Task<IList> GetLeafListAsync(Type type, string cnd = null, bool cache = true)
        {
            return await RunAsyncWithDBISession((s) => GetLeafListAsync(s, type, cnd, cache));
        }

        /// <summary>
        /// Code 0 returns null without querying. Limit 2 is enough to tell one match from a
        /// duplicate: a single row is returned, and two rows throw.
        /// </summary>
        public static object GetByCode(DBSession dbs, Type type, long code)
        {
            if (code == 0) return null;
            var objs = GetList(dbs, type, new QueryParam { Condition = "{0}.Code=" + code, Limit = 2 }, false);
            if (objs.Count == 1) return objs[0];
            if (objs.Count > 1)
                throw new Exception("كد تکراري در {0} پيدا شد".Translate(type));
            return null;
        }
        public static object GetByCode(Type type, long code)
        {
            if (code == 0) return null;
            return RunWithDBSession(dbs => GetByCode(dbs, type, code));
        }


        /// <summary>
        /// A blank name returns null; otherwise the lookup uses a condition built from the Name
        /// column.
        /// </summary>
        public static object GetByName(DBSession dbs, Type type, string name)
        {
            if (!name.Empty(false))
                return CPersistable.Get(dbs, type, Condition.Make("{0}.Name", name), false);
            else return null;
        }
        public static object GetByName(Type type, string name)
        {
            if (!name.Empty(false))
                return RunWithDBSession(dbs => GetByName(dbs, type, name));
            else return null;
        }
        /// <summary>
        /// Builds an HQL "alias In (subquery)" over two aliases: NODE_ALIAS matches nodeCnd and
        /// CHILD_ALIAS is related to it by parent link or Path prefix. Biz without a leaf type, or
        /// biz with AllParent, throws, and an empty nodeCnd returns null. Cluster and AllParent
        /// share one join but select opposite ends: AllParent selects the ancestors of matching
        /// nodes, while the other parts select their descendants.
        /// </summary>
        public static string GetTreeCondition(Type nodeType, ETreePart treePart, string alias, string nodeCnd, Type leafType = null, bool biz = false)
        {
            if ((leafType == null && biz) || (biz && treePart == ETreePart.AllParent))
                throw new Exception("Invalid Method call");

            if (nodeCnd.Empty()) return null;

            string retVal = null;

            switch (treePart)
            {
                case ETreePart.Child:
                    retVal = " CHILD_ALIAS.Parent.ID = NODE_ALIAS.ID";
                    break;
                case ETreePart.Cluster:
                case ETreePart.AllParent:
                    retVal = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'%'";
                    break;
                case ETreePart.AllChild:
                    retVal = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'_%'";
                    break;
                default:
                    throw new Exception("Not Implemented");
            }

            if (biz)
            {
                if (!nodeCnd.Empty())
                    retVal = Condition.Merge(retVal, string.Format(nodeCnd ?? "", "NODE_ALIAS"), true);
                // The biz form selects the BizRef IDs of leaves lying under matching nodes,
                // skipping leaves without a BizRef.
                retVal = alias + " In (Select CHILD_ALIAS.BizRef.ID From " + leafType + " CHILD_ALIAS, " + nodeType + " NODE_ALIAS Where CHILD_ALIAS.BizRef.ID is not null and " + retVal + ")";
            }
            else if (treePart == ETreePart.AllParent)
            {
                if (!nodeCnd.Empty())
                    retVal = Condition.Merge(retVal, string.Format(nodeCnd ?? "", "CHILD_ALIAS"), true);
                retVal = alias + " In (Select NODE_ALIAS From " + nodeType + " NODE_ALIAS, " + nodeType + " CHILD_ALIAS Where " + retVal + ")";
            }
            else
            {
                if (!nodeCnd.Empty())
                {
                    // Keeps only the top-most matching nodes. Depth is the count of '/' (length
                    // minus length with '/' removed), and a path survives when no shallower
                    // matching node prefixes it. Example: with matches "5/" and "5/12/", "5/12/"
                    // sees a minimum depth of 1 against its own 2 and is dropped.
                    nodeCnd = $@"select t1.Path from {nodeType} t1, {nodeType} t2 Where t1.Path like t2.Path + '%' 
                        and {string.Format(nodeCnd ?? "", "t1")}
                        and {string.Format(nodeCnd ?? "", "t2")}
                        group by t1.Path
                        having len(t1.Path) - len(replace(t1.Path, '/', ''))
                        = min(len(t2.Path) - len(replace(t2.Path, '/', '')))";
                    nodeCnd = Condition.MakeIn("{0}.Path", nodeCnd);
                    retVal = Condition.Merge(retVal, string.Format(nodeCnd, "NODE_ALIAS"), true);
                }
                retVal = alias + " In (Select CHILD_ALIAS.ID From " + nodeType + " NODE_ALIAS, " + nodeType + " CHILD_ALIAS Where " + retVal + ")";
            }

            return retVal;
        }

        /// <summary>
        /// SQL counterpart using mapped table names. With biz it recurses to get the node IDs and
        /// selects BizRefID from the leaf table. Only biz without a leaf type is rejected here, and
        /// there is no top-most reduction step.
        /// </summary>
        public static string GetSqlTreeCondition(Type nodeType, ETreePart treePart, string alias, string nodeCnd, Type leafType = null, bool biz = false)
        {
            if ((leafType == null && biz))
                throw new Exception("Invalid Method call");

            if (nodeCnd.Empty()) return null;

            if (biz)
                return alias + " In (Select LEAF_ALIAS.BizRefID From " + HBFactory.Instance().Config.GetClassMapping(leafType).Table.Name + " LEAF_ALIAS Where LEAF_ALIAS.BizRefID is not null and " + GetSqlTreeCondition(nodeType, treePart, "LEAF_ALIAS.ID", nodeCnd) + ")";

            string retVal = null;
            switch (treePart)
            {
                case ETreePart.Child:
                    retVal = " CHILD_ALIAS.ParentID = NODE_ALIAS.ID";
                    break;
                case ETreePart.Cluster:
                case ETreePart.AllParent:
                    retVal = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'%'";
                    break;
                case ETreePart.AllChild:
                    retVal = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'_%'";
                    break;
                default:
                    throw new Exception("Not Implemented");
            }

            if (treePart == ETreePart.AllParent)
            {
                if (!nodeCnd.Empty())
                    retVal = Condition.Merge(retVal, string.Format(nodeCnd ?? "", "CHILD_ALIAS"), true);
                retVal = alias + " In (Select NODE_ALIAS.ID From " + HBFactory.Instance().Config.GetClassMapping(nodeType).Table.Name + " NODE_ALIAS, " + HBFactory.Instance().Config.GetClassMapping(nodeType).Table.Name + " CHILD_ALIAS Where " + retVal + ")";
            }
            else
            {
                if (!nodeCnd.Empty())
                    retVal = Condition.Merge(retVal, string.Format(nodeCnd ?? "", "NODE_ALIAS"), true);
                retVal = alias + " In (Select CHILD_ALIAS.ID From " + HBFactory.Instance().Config.GetClassMapping(nodeType).Table.Name + " NODE_ALIAS, " + HBFactory.Instance().Config.GetClassMapping(nodeType).Table.Name + " CHILD_ALIAS Where " + retVal + ")";
            }

            return retVal;
        }


        /// <summary>
        /// When BizCnd is given, loads the Paths of leaves whose BizRef matches it and collects
        /// every distinct ID on them, i.e. the leaves and all their ancestors. It then narrows
        /// NodeCnd to those IDs. Example: "5/12/30/" and "5/14/31/" give "{0}.ID
        /// in(5,12,30,14,31)". No matching leaf returns an empty ArrayList.
        /// </summary>
        public static async Task<IList> GetTreeListAsync(DBSession dbs, Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            var NC = BizCnd;
            if (!NC.Empty())
            {
                NC = " Where " + string.Format(NC ?? "", "OBJECT_ALIAS.BizRef");
                var resL = await dbs.GetListAsync<string>("Select OBJECT_ALIAS.Path From " + leafType + " OBJECT_ALIAS " + NC);
                if (resL == null || resL.Count == 0)
                    return new ArrayList();

                List<string> ids = new List<string>();
                string cnd = null;
                foreach (var path in resL)
                    foreach (var id in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                        if (!ids.Contains(id))
                        {
                            ids.Add(id);
                            if (cnd != null) cnd += ",";
                            cnd += id;
                        }
                cnd = "{0}.ID in(" + cnd + ")";
                NodeCnd = Condition.Merge(NodeCnd, cnd, true);
            }

            return await GetTreeListAsync(dbs, leafType, fetch, NodeCnd, cache);
        }

        /// <summary>
        /// Blocks on the async version through RunSync.
        /// </summary>
        public static IList GetTreeList(DBSession dbs, Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            return RunSync(() => GetTreeListAsync(dbs, leafType, fetch, NodeCnd, BizCnd, cache));
        }
        public static IList GetTreeList(Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            return RunWithDBSession(dbs => GetTreeList(dbs, leafType, fetch, NodeCnd, BizCnd, cache));
        }
        public static async Task<IList> GetTreeListAsync(Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetTreeListAsync(dbs, leafType, fetch, NodeCnd, BizCnd, cache));
        }

        /// <summary>
        /// Loads the list as GetTreeList does, then runs OnGetX on each item with this session, so
        /// every item must be IPersistable.
        /// </summary>
        public static IList GetXTreeList(DBSession dbs, Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            var retVal = GetTreeList(dbs, leafType, fetch, NodeCnd, BizCnd, cache);
            foreach (var obj in retVal) ((IPersistable)obj).OnGetX(dbs.Session);
            return retVal;
        }
        public static async Task<IList> GetXTreeListAsync(DBSession dbs, Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            var retVal = await GetTreeListAsync(dbs, leafType, fetch, NodeCnd, BizCnd, cache);
            foreach (var obj in retVal) ((IPersistable)obj).OnGetX(dbs.Session);
            return retVal;
        }
        public static IList GetXTreeList(Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            return RunWithDBSession(dbs => GetXTreeList(dbs, leafType, fetch, NodeCnd, BizCnd, cache), false);
        }
        public static async Task<IList> GetXTreeListAsync(Type leafType, string fetch, string NodeCnd, string BizCnd, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetXTreeListAsync(dbs, leafType, fetch, NodeCnd, BizCnd, cache), false);
        }

        /// <summary>
        /// Lists nodeType rows whose ID does not appear in leafType, i.e. the groups of a tree
        /// whose leaves are a subtype.
        /// </summary>
        public static IList GetNodeList(DBSession dbs, Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(dbs, nodeType,
                Condition.Merge(cnd, "{0}.ID not in (select ID from " + leafType + ")")
                , cache);
        }
        public static async Task<IList> GetNodeListAsync(DBSession dbs, Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(dbs, nodeType,
                Condition.Merge(cnd, "{0}.ID not in (select ID from " + leafType + ")")
                , cache);
        }
        public static IList GetNodeList(Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return RunWithDBSession(dbs => GetNodeList(dbs, nodeType, leafType, cnd, cache), false);
        }
        public static async Task<IList> GetNodeListAsync(Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetNodeListAsync(dbs, nodeType, leafType, cnd, cache), false);
        }

        public static IList GetLeafList(DBSession dbs, Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(dbs, leafType,
                cnd
                , cache);
        }
        public static async Task<IList> GetLeafListAsync(DBSession dbs, Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(dbs, leafType,
                cnd
                , cache);
        }
        public static IList GetLeafList(Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return RunWithDBSession(dbs => GetLeafList(dbs, nodeType, leafType, cnd, cache));
        }
        public static async Task<IList> GetLeafListAsync(Type nodeType, Type leafType, string cnd = null, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetLeafListAsync(dbs, nodeType, leafType, cnd, cache));
        }

        /// <summary>
        /// Lists business objects that no leaf of leafType references through BizRef.
        /// </summary>
        public static IList GetOrphanBizList(DBSession dbs, Type leafType, Type bizType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList(dbs, bizType,
                Condition.Merge(" not {0} in (Select BizRef from " + leafType + ")", cnd), cache);
        }
        public static async Task<IList> GetOrphanBizListAsync(DBSession dbs, Type leafType, Type bizType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync(dbs, bizType,
                                                    Condition.Merge(" not {0} in (Select BizRef from " + leafType + ")", cnd), cache);
        }
        public static IList GetOrphanBizList(Type leafType, Type bizType, string cnd = null, bool cache = true)
        {
            return RunWithDBSession(dbs => GetOrphanBizList(dbs, leafType, bizType, cnd, cache), false);
        }
        public static async Task<IList> GetOrphanBizListAsync(Type leafType, Type bizType, string cnd = null, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetOrphanBizListAsync(dbs, leafType, bizType, cnd, cache), false);
        }

        public static IList GetBizList(DBSession dbs, Type nodeType, Type leafType, Type bizType, string nodeCnd, string bizCnd, bool cache = true)
        {
            return RunSync(() => GetBizListAsync(dbs, nodeType, leafType, bizType, nodeCnd, bizCnd, cache));
        }
        /// <summary>
        /// With a node condition, the matching nodes are loaded first and their Paths are OR-ed
        /// into prefix tests on the leaf table, e.g. nodes "5/" and "7/" give " where Path like
        /// '5/%' or Path like '7/%'". If no node matches, this returns null rather than an empty
        /// list. The result is the business objects referenced by those leaves, filtered by bizCnd.
        /// </summary>
        public static async Task<IList> GetBizListAsync(DBSession dbs, Type nodeType, Type leafType, Type bizType, string nodeCnd, string bizCnd, bool cache = true)
        {
            var leafCnd = "";
            if (!nodeCnd.Empty())
            {
                var nodeL = await CPersistable.GetListAsync(dbs, nodeType, nodeCnd, false);
                if (nodeL == null || nodeL.Count == 0)
                    return null;
                foreach (ITreeNode node in nodeL)
                {
                    if (leafCnd != "") leafCnd += " or ";
                    leafCnd += "Path like '" + node.Path + "%'";
                }
                leafCnd = " where " + leafCnd;
            }
            return await CPersistable.GetListAsync(dbs, bizType,
                Condition.Merge(" {0} in (Select BizRef from " + leafType + leafCnd + ")", bizCnd), cache);
        }
        /// <summary>
        /// Passes an empty node condition, so every leaf's business object qualifies.
        /// </summary>
        public static IList GetBizList(DBSession dbs, Type nodeType, Type leafType, Type bizType, string bizCnd = null, bool cache = true)
        {
            return GetBizList(dbs, nodeType, leafType, bizType, "", bizCnd, cache);
        }
        public static async Task<IList> GetBizListAsync(DBSession dbs, Type nodeType, Type leafType, Type bizType, string bizCnd = null, bool cache = true)
        {
            return await GetBizListAsync(dbs, nodeType, leafType, bizType, "", bizCnd, cache);
        }

        public static IList GetBizList(Type nodeType, Type leafType, Type bizType, string nodeCnd, string bizCnd, bool cache = true)
        {
            return RunWithDBSession(dbs => GetBizList(dbs, nodeType, leafType, bizType, nodeCnd, bizCnd, cache));
        }
        public static async Task<IList> GetBizListAsync(Type nodeType, Type leafType, Type bizType, string nodeCnd, string bizCnd, bool cache = true)
        {
            return await RunAsyncWithDBSession((dbs) => GetBizListAsync(dbs, nodeType, leafType, bizType, nodeCnd, bizCnd, cache));
        }
        public static IList GetBizList(Type nodeType, Type leafType, Type bizType, string bizCnd = null, bool cache = true)
        {
            return GetBizList(nodeType, leafType, bizType, "", bizCnd, cache);
        }
        public static async Task<IList> GetBizListAsync(Type nodeType, Type leafType, Type bizType, string bizCnd = null, bool cache = true)
        {
            return await GetBizListAsync(nodeType, leafType, bizType, "", bizCnd, cache);
        }


        /// <summary>
        /// Builds lightweight CTreeProxy objects from a column projection instead of loading
        /// entities; rows with a nonzero IsIdle are excluded. When leafType is a separate class,
        /// IsLeaf is computed from the entity class discriminator. The session uses manual flush
        /// mode, so nothing is flushed before the query runs.
        /// </summary>
        public static async Task<IList> GetTreeProxyListAsync(Type nodeType, Type leafType, string cnd)
        {
            var vLeafType = leafType == null || nodeType == leafType ? "{0}.IsLeaf" : "IIF({0}.class=" + leafType + ",1, 0) As IsLeaf";
            var props = "{0}.ID, {0}.Parent.ID, {0}.Path, " + vLeafType + ", {0}.Name, {0}.Code, {0}.Comments ";
            cnd = Condition.Merge(cnd, "IsNull({0}.IsIdle, 0)=0");
            var dbs = new DBSession(true, true);
            dbs.Session.FlushMode = FlushMode.Manual;
            // Ordering by Path puts every parent before its descendants, because a parent's Path
            // is a prefix of theirs, so a child's parent proxy already exists when the child is
            // read.
            var objs = await dbs.GetListAsync("Select " + string.Format(props ?? "", "OBJECT_ALIAS") + " From "
                + nodeType + " OBJECT_ALIAS " + (cnd.Empty() ? "" : " Where " + string.Format(cnd ?? "", "OBJECT_ALIAS")) + " Order By OBJECT_ALIAS.Path, OBJECT_ALIAS.Name"
                );
            var parents = new System.Collections.Hashtable();
            var retVal = new List<CTreeProxy>();
            // Each row is an array whose positions follow the column order in props.
            foreach (Array obj in (objs as IList))
            {
                // Convert.ToInt32 turns a null parent ID into 0, which marks a root. A parent
                // missing from the result, for example filtered out as idle, also leaves Parent
                // null.
                var pID = Convert.ToInt32(obj.GetValue(1));
                var t = new CTreeProxy
                {
                    ID = Convert.ToInt32(obj.GetValue(0)),
                    Parent = pID == 0 ? null : parents.ContainsKey(pID) ? (ITreeNode)parents[pID] : null,
                    Path = Convert.ToString(obj.GetValue(2)),
                    IsLeaf = Convert.ToBoolean(obj.GetValue(3)),
                    Name = Convert.ToString(obj.GetValue(4)),
                    Comments = Convert.ToString(obj.GetValue(6))
                };
                // Only group proxies are registered as possible parents; Hashtable.Add throws if
                // the same ID appears twice.
                if (!t.IsLeaf) parents.Add(t.ID, t);
                retVal.Add(t);
            }

            await dbs.CloseAsync();
            return retVal;
        }
        public static IList GetTreeProxyList(Type nodeType, Type leafType, string cnd)
        {
            return RunSync(() => GetTreeProxyListAsync(nodeType, leafType, cnd));
        }
        #endregion
    }
}
