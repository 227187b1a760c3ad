/*
 * Keeps persisted trees of TNode rows whose position is stored twice: as a ParentID and as a Path
 * string of ancestor IDs, each followed by '/'. Instance methods move nodes, renumber codes down a
 * subtree and block forbidden renames or recodes during validation. OnSave and OnUpdate rebuild
 * Path from the parent's Path. Moves rewrite the Path prefix of the whole subtree with raw SQL.
 * Static helpers build HQL conditions for roots, inner nodes, leaves, clusters, ancestors and
 * descendants, then hand the query to CPersistable, either on a caller's session or on one opened
 * through CalrenorOther.
 */
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using NHibernate.Classic;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Tree
{
    /// <summary>
    /// TNode is the concrete persisted node type. The typed Parent, Root and Parents members cast
    /// the untyped ITreeNode values to TNode, so every node in one tree must be a TNode.
    /// </summary>
    public abstract class CTree<TNode> : CTree, ITreeNode<TNode> where TNode : IPersistable
    {
        #region abstract functions
        /// <summary>
        /// Factory hooks used by NewNode and NewLeaf. They only construct the object; Init then
        /// sets the parent, the children set and the code.
        /// </summary>
        protected abstract TNode OnNewNode(object param);
        protected abstract TNode OnNewLeaf(object param);
        
        /// <summary>
        /// Backing field for IsLeaf. Init(xParent, xIsLeaf) writes it directly instead of going
        /// through the virtual setter.
        /// </summary>
        private bool isLeaf;
        public virtual bool IsLeaf
        {
            get { return isLeaf; }
            set { isLeaf = value; }
        }

        /// <summary>
        /// Returns at once for UnMoveable nodes. The newCode argument is applied only when it is
        /// non-zero and the node is not UnRecodeable.
        /// </summary>
        public override void ChangeParent(DBSession dbs, ITreeNode newParent, long newCode)
        {
            if (UnMoveable)
                return;

            // An unsaved node has no stored row or subtree yet, so only the reference is set.
            // OnSave builds its Path later.
            if (IsNew)
            {
                Parent = (TNode)newParent;
                return;
            }

            // The old parent is captured before any SQL runs, because its Path length decides how
            // much of each stored Path is cut off.
            ITreeNode oldParent = Parent as ITreeNode;

            // if new parent is a leaf, change its parent
            if (newParent != null && newParent.IsLeaf)
                newParent = newParent.Parent;

            // The table name comes from the NHibernate mapping of TNode because the updates below
            // are raw SQL, not HQL.
            string table = HBFactory.Instance().Config.GetClassMapping(typeof(TNode).FullName).Table.Name;
            // A null parent compares as ID 0. Moving a node to the parent it already has, or from
            // root to root, skips the path rewrite and only applies the code change.
            if ((newParent?.ID ?? 0) != (oldParent?.ID ?? 0))
            {
                // Walks up from the target parent. Reaching this node's own ID means the target
                // lies inside this node's subtree, and the move would create a cycle.
                for (ITreeNode pnt = newParent; pnt != null; pnt = pnt.Parent)
                    if (pnt.ID == ID)
                        throw new CException("انتقال به شاخه زيرين مجاز نيست".Translate());

                // Example: node Path "3/7/" with old parent "3/" moving under "12/". SQL Substring
                // starts at oldp.Length+1 = 4, giving "7/", so the new Path is "12/7/", and
                // descendant "3/7/9/" becomes "12/7/9/". A root "7/" just gets the prefix and
                // becomes "12/7/". A null newp concatenates as nothing, which strips the prefix.
                string oldp = oldParent == null ? null : oldParent.Path;
                string newp = newParent == null ? null : newParent.Path;
                dbs.ExecuteNonQuerySQL("Update " + table +
                    " Set [Path]=" + (oldp == null ?
                        "'" + newp + "'+[Path]" :
                        " '" + newp + "'+Substring([Path]," + (oldp.Length + 1) + ",Len([Path]))") +
                    " Where [Path] Like '" + Path + "%'");

                // Only this row gets the new ParentID. Descendants keep their parent links and
                // change only their Path. For saved nodes the loaded object's Parent and Path are
                // not changed here.
                dbs.ExecuteNonQuerySQL("Update " + table + " Set ObjVer=ObjVer+1, " +
                    "ParentID=" + (newParent == null ? "NULL" : newParent.ID.ToString()) +
                    " Where ID=" + ID);
            }

            // This writes only this row's Code. Children are not renumbered, unlike ChangeCode.
            if (newCode != 0 && !UnRecodeable)
            {
                dbs.ExecuteNonQuerySQL("Update " + table + " Set Code=" + newCode +
                    " Where ID=" + ID);
            }
        }

        /// <summary>
        /// Opens its own session and reloads the node. It collects every code outside this node's
        /// cluster, so codes inside the subtree being renumbered are not treated as duplicates. On
        /// failure it closes the session and rethrows; otherwise it commits.
        /// </summary>
        public override void ChangeCode(long newCode, int base10)
        {
            if (UnRecodeable)
                return; 

            DBSession dbs = new DBSession(false, true);
            try
            {
                var node = (ITreeNode)dbs.Get(typeof(TNode), ID);
                var existCodes = dbs.GetList<long>(
                    "Select distinct t.Code From " + typeof(TNode) + " t Where Not " +
                    node.GetClusterCondition("t", false));
                node.ChangeCode(dbs, newCode, base10, existCodes);
            }
            catch (Exception e)
            {
                dbs.Close();
                throw e;
            }
            dbs.Commit();
        }

        /// <summary>
        /// Renumbers recursively, checking each new code against existCodes. Codes that are zero,
        /// negative or already used throw before this node's Code is assigned.
        /// </summary>
        public override void ChangeCode(DBSession dbs, long newCode, int base10, IList<long> existCodes)
        {
            if (UnRecodeable)
                return;

            if (newCode <= 0)
                throw new Exception("كد غير مجاز: ".Translate() + newCode);

            if (existCodes.Contains(newCode))
                throw new Exception("كد تکراري: ".Translate() + newCode);

            Code = newCode;
            // base10 is the number of decimal digits reserved per level; zero or negative falls
            // back to 2.
            base10 = base10 <= 0 ? 2 : base10;
            // Example: newCode 12 with base10 2 gives a start of 1200. The pre-increment hands the
            // children 1201, 1202 and so on, and a child at 1201 numbers its own children 120101,
            // 120102.
            var childCode = newCode * (int)Math.Pow(10, base10);
            // Leaves skip the loop. Each child is renumbered before this node is saved.
            if (!IsLeaf)
                foreach (ITreeNode child in Childs)
                    child.ChangeCode(dbs, ++childCode, base10, existCodes);
            dbs.Save(this);
        }

        /// <summary>
        /// Runs only for saved nodes. Protected values are re-read from the database, and a changed
        /// value is put back before the validation error is recorded, so the entity never keeps the
        /// forbidden edit.
        /// </summary>
        public override void OnValidate(ISession s)
        {
            base.OnValidate(s);
            if (IsNew)
                return;

            if (UnRenameable)
            {
                var name = CPersistable.Get<string, TNode>(s, new QueryParam() { Select = "{0}.Name", Condition = "{0}=" + ID });
                if (name != Name)
                {
                    Name = name;
                    AddValidationException("عنوان '{0}' قابل تغيير نيست".Translate(name));
                }
            }

            // Nodes without a code (0) skip both the recode guard and the uniqueness check.
            if (Code != 0 && UnRecodeable)
            {
                var code = CPersistable.Get<long?, TNode>(s, new QueryParam() { Select = "{0}.Code", Condition = "{0}=" + ID });
                if (code != 0 && code != Code)
                {
                    Code = code.Value;
                    AddValidationException("شماره {0} قابل تغيير نيست".Translate(code));
                }
                AddValidationException(CPersistable.ValidateExistByField(s, this, "شماره".Translate(), "Code", true, true, true));
            }
        }

        public static IList<ViewModel> GetList(DBSession dbs, string cnd, string childCountCnd = null)
        {
            return CalrenorOther.RunSync(async () => await GetListAsync(dbs, cnd, childCountCnd));
        }

        /// <summary>
        /// childCountCnd is a format string whose {0} becomes the subquery alias "child". For
        /// example, "{0}.IsActive=1" becomes "child.IsActive=1", so only matching children are
        /// counted. cnd is merged with the ordering and formatted with "n". Each row also gets a
        /// correlated subquery count of its children.
        /// </summary>
        public static async Task<IList<ViewModel>> GetListAsync(DBSession dbs, string cnd, string childCountCnd = null)
        {
            if (childCountCnd != null)
                childCountCnd = String.Format(childCountCnd, "child");
            var qp = new QueryParam()
            {
                From = typeof(TNode).ToString() + " n",
                Select =
                    "n.ID As ID," +
                    "n.Code As Code ," +
                    "n.Name As Name," +
                    "n.Parent.ID As Parent, " +
                    "n.IsLeaf As IsLeaf, " +
                    "(select COUNT(*) from " + typeof(TNode).ToString() + " child where " +
                        Condition.Merge("child.Parent = n.ID", childCountCnd, true) + ") As ChildCount",
                Condition = Condition.Merge(cnd, " order by ltrim(rtrim({0}.Code))", true).ToFormat("n")
            };
            return await CPersistable.GetListAsync<ViewModel>(dbs, qp, false);
        }

        #endregion

        #region static functions
        
        /// <summary>
        /// Both overloads pass the runtime type of the given instance, not typeof(TNode), to the
        /// base check.
        /// </summary>
        public static void CheckTreeStructure(ITreeNode nodeType)
        {
            CalrenorOther.RunWithDBSession(dbs => CheckTreeStructure(dbs, nodeType));
        }

        public static void CheckTreeStructure(DBSession dbs, ITreeNode nodeType)
        {
            CTree.CheckTreeStructure(dbs, nodeType.GetType());
        }

        /// <summary>
        /// Every GetNewCode overload ends in the five-argument version with an empty extra-type
        /// array. They differ only in where the session comes from.
        /// </summary>
        public static long GetNewCode(Type nodeType, ITreeNode child, ITreeNode xParent)
        {
            return CalrenorOther.RunWithDBISession(s => GetNewCode(s, child, xParent, nodeType, new Type[] { }));
        }

        public static long GetNewCode(ITreeNode child, ITreeNode xParent)
        {
            return GetNewCode(typeof(TNode), child, xParent);
        }

        public static long GetNewCode(ITreeNode child, ITreeNode xParent, DBSession dbs)
        {
            return GetNewCode(dbs?.Session, child, xParent, typeof(TNode), new Type[] { });
        }

        public static long GetNewCode(ITreeNode child, ITreeNode xParent, ISession s)
        {
            return GetNewCode(s, child, xParent, typeof(TNode), new Type[] { });
        }

        /// <summary>
        /// Roots are rows whose Parent is null. The {0} alias placeholder stays unformatted here
        /// and is passed to CPersistable as is.
        /// </summary>
        public static IList<TNode> GetRootList(DBSession dbs, Type nodeType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList<TNode>(dbs, nodeType, Condition.Merge(cnd, "{0}.Parent is Null"), cache);
        }

        public static async Task<IList<TNode>> GetRootListAsync(DBSession dbs, Type nodeType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(dbs, nodeType, Condition.Merge(cnd, "{0}.Parent is Null"), cache);
        }

        public static IList<TNode> GetRootList(Type nodeType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList<TNode>(nodeType, Condition.Merge(cnd, "{0}.Parent is Null"), cache);
        }

        public static async Task<IList<TNode>> GetRootListAsync(Type nodeType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(nodeType, Condition.Merge(cnd, "{0}.Parent is Null"), cache);
        }

        /// <summary>
        /// No structural filter is added; only cnd restricts the rows.
        /// </summary>
        public static IList<TNode> GetTreeList(Type nodeType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList<TNode>(nodeType, cnd, cache);
        }

        public static async Task<IList<TNode>> GetTreeListAsync(Type nodeType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(nodeType, cnd, cache);
        }

        public static IList<TNode> GetTreeList(DBSession dbs, Type nodeType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList<TNode>(dbs, nodeType, cnd, cache);
        }

        public static async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, Type nodeType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(dbs, nodeType, cnd, cache);
        }

        public static IList<TNode> GetTreeList(DBSession dbs, Type nodeType, string fetch, string cnd, bool cache = true)
        {
            return CPersistable.GetList<TNode>(dbs.Session, nodeType, fetch, cnd, cache);
        }

        public static async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, Type nodeType, string fetch, string cnd, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(dbs.Session, nodeType, fetch, cnd, cache);
        }

        public static IList<TNode> GetTreeList(Type nodeType, string fetch, string cnd, bool cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetTreeList(dbs, nodeType, fetch, cnd, cache));
        }

        public static async Task<IList<TNode>> GetTreeListAsync(Type nodeType, string fetch, string cnd, bool cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetTreeListAsync(dbs, nodeType, fetch, cnd, cache));
        }

        public static IList<TNode> GetXTreeList(Type nodeType, string fetch, string cnd, bool cache = true)
        {
            return CalrenorOther.RunSync(async () => await GetXTreeListAsync(nodeType, fetch, cnd, cache));
        }

        /// <summary>
        /// Uses its own session and calls OnGetX on each loaded node while that session is open.
        /// The finally block closes the session whether loading succeeds or throws.
        /// </summary>
        public static async Task<IList<TNode>> GetXTreeListAsync(Type nodeType, string fetch, string cnd, bool cache = true)
        {
            DBSession dbs = new DBSession(true, true);
            try
            {
                var list = await GetTreeListAsync(dbs, nodeType, fetch, cnd, cache);
                foreach (IPersistable node in list)
                    ((IPersistable)node).OnGetX(dbs.Session);
                return list;
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// Inner nodes are rows whose IsLeaf is NULL or 0, so an unset flag counts as an inner
        /// node. GetLeafList uses the opposite test.
        /// </summary>
        public static IList<TNode> GetNodeList(DBSession dbs, Type nodeType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList<TNode>(dbs, nodeType, Condition.Merge(cnd, "IsNull({0}.IsLeaf,0)=0"), cache);
        }

        public static async Task<IList<TNode>> GetNodeListAsync(DBSession dbs, Type nodeType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(dbs, nodeType, Condition.Merge(cnd, "IsNull({0}.IsLeaf,0)=0"), cache);
        }

        public static IList<TNode> GetNodeList(Type nodeType, string cnd = null, bool cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetNodeList(dbs, nodeType, cnd, cache));
        }

        public static async Task<IList<TNode>> GetNodeListAsync(Type nodeType, string cnd = null, bool cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetNodeListAsync(dbs, nodeType, cnd, cache));
        }
        
        public static IList<TNode> GetLeafList(DBSession dbs, Type leafType, string cnd = null, bool cache = true)
        {
            return GetLeafList(dbs.Session, leafType, cnd, cache);
        }

        public static async Task<IList<TNode>> GetLeafListAsync(DBSession dbs, Type leafType, string cnd = null, bool cache = true)
        {
            return await GetLeafListAsync(dbs.Session, leafType, cnd, cache);
        }

        public static IList<TNode> GetLeafList(ISession s, Type leafType, string cnd = null, bool cache = true)
        {
            return CPersistable.GetList<TNode>(s, leafType, Condition.Merge(cnd, "IsNull({0}.IsLeaf,0)<>0"), cache);
        }

        public static async Task<IList<TNode>> GetLeafListAsync(ISession s, Type leafType, string cnd = null, bool cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(s, leafType, Condition.Merge(cnd, "IsNull({0}.IsLeaf,0)<>0"), cache);
        }

        public static IList<TNode> GetLeafList(Type leafType, string cnd = null, bool cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetLeafList(dbs, leafType, cnd, cache));
        }

        public static async Task<IList<TNode>> GetLeafListAsync(Type leafType, string cnd = null, bool cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetLeafListAsync(dbs, leafType, cnd, cache));
        }

        /// <summary>
        /// Code 0 means no code and returns default without a query. The lookup bypasses the cache.
        /// A code matched by more than one row throws instead of picking one. A found node gets
        /// OnGetX on the same session.
        /// </summary>
        public static TNode GetByCode(DBSession dbs, Type nodeType, long code, bool getx = false)
        {
            if (code == 0)
                return default;

            var res = CPersistable.GetList<TNode>(dbs, nodeType, "{0}.Code=" + code, false);
            if (res.Count > 1)
                throw new Exception("كد تکراري {0} در {1} پيدا شد".Translate(code, nodeType));

            var val = res.Count > 0 ? (IPersistable)res[0] : default;
            val?.OnGetX(dbs.Session);
            return (TNode)val;
        }

        public static TNode GetByCode(Type nodeType, long code, bool getx = false)
        {
            // Testing for zero here avoids opening a session at all.
            return code == 0 ? default : CalrenorOther.RunWithDBSession(dbs => GetByCode(dbs, nodeType, code, getx));
        }

        public static TNode GetByCode(DBSession dbs, long code, bool getx = false)
        {
            return GetByCode(dbs, typeof(TNode), code, getx);
        }

        public static TNode GetByCode(long code, bool getx = false)
        {
            return GetByCode(typeof(TNode), code, getx);
        }

        public static TNode Get(DBSession dbs, Type nodeType, int id)
        {
            return (TNode)dbs.Get(nodeType, id);
        }

        public static TNode Get(DBSession dbs, int id)
        {
            return CPersistable.Get<TNode>(dbs, id);
        }

        public static TNode Get(int id)
        {
            return CPersistable.Get<TNode>(id);
        }

        /// <summary>
        /// Single quotes are doubled so the name stays inside the SQL literal. Unlike GetByCode,
        /// duplicates are not rejected; the first result is returned.
        /// </summary>
        public static TNode GetByName(DBSession dbs, Type nodeType, string name)
        {
            return (TNode)dbs.GetFirstResult("From " + nodeType + " nd Where nd.Name='" + name?.Replace("'", "''") + "'");
        }

        public static TNode GetByName(Type nodeType, string name)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetByName(dbs, nodeType, name));
        }

        public static TNode GetByName(DBSession dbs, string name)
        {
            return GetByName(dbs, typeof(TNode), name);
        }

        public static TNode GetByName(string name)
        {
            return GetByName(typeof(TNode), name);
        }

        /// <summary>
        /// Builds "alias In (subquery)", where nodeCnd selects anchor nodes. An empty nodeCnd
        /// returns null, meaning no restriction. Path prefix tests are exact because every ID is
        /// followed by '/', so "1/" is not a prefix of "12/".
        /// </summary>
        public static string GetTreeCondition(Type nodeType, ETreePart treePart, string alias, string nodeCnd)
        {
            string treeCnd = null;
            if (CalrenorOther.Empty(nodeCnd))
                return treeCnd;
            switch (treePart)
            {
                // Self applies nodeCnd straight to the outer alias, with no subquery.
                case ETreePart.Self:
                    return nodeCnd.ToFormat(alias);
                case ETreePart.Child:
                    treeCnd = " CHILD_ALIAS.Parent.ID = NODE_ALIAS.ID";
                    break;
                // Cluster matches the anchor itself plus all descendants. With anchor "3/", it
                // matches "3/" and "3/7/".
                case ETreePart.Cluster:
                    treeCnd = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'%'";
                    break;
                // '_%' requires at least one more character, so the anchor itself is excluded.
                // With anchor "3/", it matches "3/7/" but not "3/".
                case ETreePart.AllChild:
                    treeCnd = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'_%'";
                    break;
                // The roles are swapped: nodeCnd filters CHILD_ALIAS and the selected NODE_ALIAS
                // IDs are the rows whose Path prefixes it. The result is the anchors together with
                // all their ancestors.
                case ETreePart.AllParent:
                    treeCnd = " CHILD_ALIAS.Path Like NODE_ALIAS.Path+'%'";
                    treeCnd = treeCnd.Merge(
                        (nodeCnd ?? "").ToFormat("CHILD_ALIAS"), true);
                    return alias + " In (Select NODE_ALIAS.ID From " + nodeType + " NODE_ALIAS, "
                        + nodeType + " CHILD_ALIAS Where " + treeCnd + ")";
            }
            if (!CalrenorOther.Empty(nodeCnd))
                treeCnd = treeCnd.Merge((nodeCnd ?? "").ToFormat("NODE_ALIAS"), true);

            return alias + " In (Select CHILD_ALIAS.ID From " + nodeType + " NODE_ALIAS, "
                + nodeType + " CHILD_ALIAS Where " + treeCnd + ")";
        }

        public static string GetTreeCondition(ETreePart treePart, string alias, string nodeCnd)
        {
            return GetTreeCondition(typeof(TNode), treePart, alias, nodeCnd);
        }

        #endregion static functions

        #region instance functions

        /// <summary>
        /// Typed views over the ITreeNode implementation. The setter casts the value back to
        /// ITreeNode.
        /// </summary>
        public TNode Root => (TNode)((ITreeNode)this).Root;
        public TNode Parent
        {
            get { return (TNode)((ITreeNode)this).Parent; }
            set { ((ITreeNode)this).Parent = (ITreeNode)value; }
        }
        
        public IEnumerable<TNode> Parents => ((ITreeNode)this).Parents.Cast<TNode>();

        public override long GetNewCode()
        {
            return GetNewCode(this, (ITreeNode)Parent);
        }

        /// <summary>
        /// A leaf given as parent is replaced by its own parent, as in ChangeParent, so nodes only
        /// hang under inner nodes. Childs starts empty, and the code is computed for xParent
        /// through the given session.
        /// </summary>
        public override void Init(ITreeNode xParent, DBSession dbs)
        {
            if (xParent?.IsLeaf ?? false)
                xParent = xParent.Parent;
            Childs = new BindingSet<TNode>();
            Parent = (TNode)xParent;
            Code = GetNewCode(this, xParent, dbs);
            IsActive = true;
        }

        public void Init(ITreeNode xParent, bool xIsLeaf)
        {
            isLeaf = xIsLeaf;
            Init(xParent);
        }

        /// <summary>
        /// Ancestors are rows whose Path is a prefix of this node's Path, minus this node by ID.
        /// Path "3/7/9/" yields "3/" and "3/7/". A root returns an empty list without querying.
        /// </summary>
        public IList<TNode> GetAllParent(DBSession dbs, string cnd)
        {
            return Parent == null ? new List<TNode>() :
                GetTreeList(dbs, typeof(TNode), Condition.Merge(cnd,
                "'" + Path + "' Like {0}.Path+'%' And " + ID + "<>{0}.ID"));
        }

        public async Task<IList<TNode>> GetAllParentAsync(DBSession dbs, string cnd)
        {
            return Parent == null ? new List<TNode>() :
                await GetTreeListAsync(dbs, typeof(TNode), Condition.Merge(cnd,
                "'" + Path + "' Like {0}.Path+'%' And " + ID + "<>{0}.ID"));
        }

        public IList<TNode> GetAllParent(string cnd)
        {
            return Parent == null ? new List<TNode>() :
                CalrenorOther.RunWithDBSession(dbs => GetAllParent(dbs, cnd));

        }

        public async Task<IList<TNode>> GetAllParentAsync(string cnd)
        {
            return Parent == null ? new List<TNode>() :
                await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetAllParentAsync(dbs, cnd));
        }

        /// <summary>
        /// Returns this node and all its descendants, using the cluster condition built by the base
        /// class.
        /// </summary>
        public IList<TNode> GetCluster(DBSession dbs, string cnd, bool cache = true)
        {
            return GetTreeList(dbs, typeof(TNode), Condition.Merge(cnd, GetClusterCondition("{0}", false)), cache);
        }

        public async Task<IList<TNode>> GetClusterAsync(DBSession dbs, string cnd, bool cache = true)
        {
            return await GetTreeListAsync(dbs, typeof(TNode), Condition.Merge(cnd, GetClusterCondition("{0}", false)), cache);
        }

        public IList<TNode> GetCluster(string cnd, bool cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetCluster(dbs, cnd, cache));

        }

        public async Task<IList<TNode>> GetClusterAsync(string cnd, bool cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetClusterAsync(dbs, cnd, cache));
        }

        /// <summary>
        /// Descendants at any depth, excluding this node because of '_%'. It relies on this
        /// instance's Path, so the node must already be saved.
        /// </summary>
        public IList<TNode> GetAllChild(DBSession dbs, string cnd)
        {
            return GetTreeList(dbs, typeof(TNode), Condition.Merge(cnd,
                "{0}.Path Like '" + Path + "_%'"));
        }

        public async Task<IList<TNode>> GetAllChildAsync(DBSession dbs, string cnd)
        {
            return await GetTreeListAsync(dbs, typeof(TNode), Condition.Merge(cnd,
                "{0}.Path Like '" + Path + "_%'"));
        }

        public IList<TNode> GetAllChild(string cnd)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetAllChild(dbs, cnd));
        }

        public async Task<IList<TNode>> GetAllChildAsync(string cnd)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetAllChildAsync(dbs, cnd));
        }

        /// <summary>
        /// Path is rebuilt from the parent's current Path on every update and save. Parent "3/"
        /// with ID 7 gives "3/7/"; a root gives "7/". A stale parent Path is copied as is.
        /// </summary>
        public override LifecycleVeto OnUpdate(ISession s)
        {
            Path = (Parent == null ? "" : ((ITreeNode)Parent).Path) + ID + "/";

            return base.OnUpdate(s);
        }

        public override LifecycleVeto OnSave(ISession s)
        {
            Path = (Parent == null ? "" : ((ITreeNode)Parent).Path) + ID + "/";

            return base.OnSave(s);
        }

        /// <summary>
        /// Creates the node through OnNewNode and initialises it with this node as parent. If this
        /// node is a leaf, Init attaches the new node to this node's parent instead. The node is
        /// not saved here.
        /// </summary>
        public TNode NewNode(object param)
        {
            return CalrenorOther.RunWithDBSession(dbs => NewNode(param, dbs));
        }

        public virtual TNode NewNode(object param, DBSession dbs)
        {
            TNode node = OnNewNode(param);
            ((ITreeNode)node).Init(this, dbs);
            return node;
        }

        public TNode NewLeaf(object param)
        {
            return CalrenorOther.RunWithDBSession(dbs => NewLeaf(param, dbs));
        }

        /// <summary>
        /// Same as NewNode but built through OnNewLeaf. The leaf flag is left to that hook.
        /// </summary>
        public virtual TNode NewLeaf(object param, DBSession dbs)
        {
            TNode node = OnNewLeaf(param);
            ((ITreeNode)node).Init(this, dbs);
            return node;
        }

        /// <summary>
        /// With biz set, the tree condition is applied to NODE_ALIAS, and alias is matched against
        /// the BizRef values of the selected nodes rather than their IDs.
        /// </summary>
        public override string GetTreeCondition(ETreePart treePart, string alias, bool biz = false)
        {
            return !biz ?
                base.GetTreeCondition(treePart, alias, false) :
                alias + " In (Select NODE_ALIAS.BizRef From " + typeof(TNode) + " NODE_ALIAS" +
                    " Where " + base.GetTreeCondition(treePart, "NODE_ALIAS", false) + ")";
        }
        #endregion instance functions
    }
}
