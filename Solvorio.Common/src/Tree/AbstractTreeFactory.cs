/*
 * Provides a base factory for tree-shaped records of a business type, backed by NHibernate and a
 * per-closed-type registry that maps tag types to factory instances. RegisterFactory stamps a
 * factory with its tag type and root name, and RootNode then uses those to find or create the
 * tagged top-level node lazily. Every query filters by that root through RootCondition. Per-user
 * limits come from user parameters holding root IDs, which are turned into SQL conditions and tree
 * filters. Report flattens the loaded nodes into parent-then-children order and builds a printable
 * report over them.
 */
using Solvorio.Common;
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace Solvorio.Tree
{
    public abstract class AbstractTreeFactory<TNode, TBiz> : CFactory<TBiz>
        where TNode : ITreeNode
    {
        #region statics

        /// <summary>
        /// Because this static field lives in a generic class, each closed combination of TNode and
        /// TBiz has its own registry, so factories registered under other type arguments are not
        /// seen here.
        /// </summary>
        protected static Dictionary<Type, ITreeFactory> factories = new Dictionary<Type, ITreeFactory>();

        #endregion

        #region methods

        #region methods: abstract

        public abstract TNode NewNode(object param, DBSession dbs);

        public abstract IList<TBiz> GetBizList(DBSession dbs, object param = null, bool cache = true);

        public abstract Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object param = null, bool cache = true);

        #endregion

        #region methods: static

        public static void RegisterFactory<TFactory, TTag>(string rootName = null) where TFactory : ITreeFactory
        {
            // Requires TFactory to have a public parameterless constructor, because
            // Activator.CreateInstance calls it.
            RegisterFactory<TTag>((ITreeFactory)Activator.CreateInstance(typeof(TFactory)), rootName);
        }

        public static void RegisterFactory<TTag>(ITreeFactory fac, string rootName = null)
        {
            // TagType and RootName are only stamped when the factory has exactly these type
            // arguments; any other ITreeFactory is stored as given.
            var fac1 = fac as AbstractTreeFactory<TNode, TBiz>;
            if (fac1 != null) {
                fac1.TagType = typeof(TTag);
                fac1.RootName = rootName;
            }
            // Registering the same tag twice replaces the earlier factory rather than throwing.
            if (!factories.ContainsKey(typeof(TTag))) {
                factories.Add(typeof(TTag), fac);
            } else {
                factories[typeof(TTag)] = fac;
            }
        }

        public static ITreeFactory GetFactory<TTag>()
        {
            if (!factories.TryGetValue(typeof(TTag), out var result)) {
                return null;
            }
            return result;
        }

        #endregion

        #region methods


        public virtual bool HasTag<T>()
        {
            // True when any factory sharing this factory's root node ID is registered under a tag
            // type that is T or derives from T. Reading RootNode on each entry may look up or
            // create that factory's root in the database.
            return factories.Where(e => e.Value.RootNode.ID == RootNode.ID).Select(e => e.Key).Any(i => typeof(T).IsAssignableFrom(i));
        }

        public TNode NewNode(object param)
        {
            return CalrenorOther.RunWithDBSession(dbs => NewNode(param, dbs));
        }

        public virtual TNode NewRoot(object param, DBSession dbs)
        {
            return default(TNode);
        }

        public virtual string GetUserRootIDs(IUser usr = null)
        {
            // The key joins the node type name with the root ID, so trees of the same node type
            // under different roots keep separate permissions. An absent root adds nothing to the
            // key.
            return UserParam.GetUserParam("permission:roots of " + NodeType + RootNode?.ID, usr ?? UserInfo.Current);
        }

        public virtual void SetUserRootIDs(string value, IUser usr = null)
        {
            UserParam.SetUserParam("permission:roots of " + NodeType + RootNode?.ID, value, usr ?? UserInfo.Current);
        }

        public virtual string GetUserDefaultID(IUser usr = null)
        {
            return UserParam.GetUserParam("default:" + LeafType, usr ?? UserInfo.Current);
        }

        public virtual void SetUserDefaultID(string value, IUser usr = null)
        {
            UserParam.SetUserParam("default:" + LeafType, value, usr ?? UserInfo.Current);
        }

        /// <summary>
        /// A missing user, meaning no current user either, is allowed to set limits.
        /// </summary>
        public virtual bool CanLimitUsers(IUser usr = null)
        {
            usr = usr ?? UserInfo.Current;
            return usr == null || usr.IsAdmin || usr.IsAdminOf(this.System);
        }

        public virtual bool UserLimited(IUser usr = null) {
            // Any non-empty stored root list counts as a limit, even if none of its IDs match a
            // node.
            return !GetUserRootIDs(usr).Empty();
        }

        /// <summary>
        /// The result is a condition that tests whether a leaf node equal to the alias exists that
        /// lies under none of the user's permitted roots. Roots match leaves by Path prefix, for
        /// example root path "01" covers leaf "0103". The biz variant is rejected outright.
        /// </summary>
        public virtual string GetUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false)
        {
            if (biz)
            {
                throw new Exception("Invalid method call");
            }
            string roots = Condition.MakeIn("r", GetUserRootIDs(usr));
            // With no stored roots the user is unrestricted, and the empty string leaves the
            // caller's query unfiltered.
            if (roots.Empty())
            {
                return "";
            }
            string notStr = not ? "" : "not";
            return string.Format(@"{0} exists (Select l.ID From {1} l Where l.IsLeaf=1 And {2}=l And Not exists (
                Select r.ID From {3} r Where {4} and l.Path like r.Path+'%' ))", notStr, NodeType, alias, NodeType, roots);
        }

        /// <summary>
        /// Same logic as GetUserCondition but in raw SQL. It uses the mapped table name and
        /// compares l.ID to the alias, so the alias must be a column expression rather than an
        /// entity reference.
        /// </summary>
        public virtual string GetSqlUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false)
        {
            if (biz)
            {
                throw new Exception("Invalid method call");
            }
            string roots = Condition.MakeIn("r.ID", GetUserRootIDs(usr));
            if (roots.Empty())
            {
                return "";
            }
            string notStr = not ? "" : "not";
            return notStr + " exists (Select l.ID From " + this.TableName + " l Where l.IsLeaf=1 and l.ID=" + alias + @" And Not exists (
                Select r.ID From " + this.TableName + " r Where " + roots + " and l.Path like r.Path+'%' ))";
        }

        public override TBiz GetBiz(DBSession dbs, object param)
        {
            if (param == null)
            {
                return default(TBiz);
            }
            // A QueryParam is forced to fetch a single row. Any other parameter whose text is
            // empty yields the default value instead of an unfiltered query.
            if (param is QueryParam qp && qp.Limit != 1)
            {
                qp.Limit = 1;
            } else if (param.ToString().Empty())
            {
                return default(TBiz);
            }
            // Only the first element is used, so with several matches the result depends on
            // GetBizList's ordering.
            return GetBizList(dbs, param).FirstOrDefault();
        }

        public virtual IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, bool cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetTree(dbs, parentsCnd, nodeCnd, cache));
        }

        public virtual async Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, bool cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetTreeAsync(dbs, parentsCnd, nodeCnd, cache));
        }

        public virtual IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true)
        {
            // Builds the clustered tree condition for the given parents, then ANDs it with the
            // root restriction and the optional node condition.
            string cond = CTree.GetTreeCondition(NodeType, ETreePart.Cluster, "{0}", parentsCnd, null);
            string all = Condition.Merge(RootCondition, Condition.MergeOr(cond, ""), nodeCnd);
            return CTree<TNode>.GetTreeList(dbs, NodeType, all, cache);
        }

        public virtual async Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true)
        {
            string cond = CTree.GetTreeCondition(NodeType, ETreePart.Cluster, "{0}", parentsCnd, null);
            string all = Condition.Merge(RootCondition, Condition.MergeOr(cond, ""), nodeCnd);
            return await CTree<TNode>.GetTreeListAsync(dbs, NodeType, all, cache);
        }

        public virtual IList<TNode> GetTreeListForUser(IUser usr = null, string nodeCnd = null, bool cache = true)
        {
            // The user's root IDs become an IN condition on the node placeholder, so only subtrees
            // under those roots are loaded.
            return GetTree(Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }

        public virtual async Task<IList<TNode>> GetTreeListForUserAsync(IUser usr = null, string nodeCnd = null, bool cache = true)
        {
            return await GetTreeAsync(Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, cache);
        }

        public IList<TNode> GetTreeList(object param = null, bool cache = true)
        {
            // The parameter's text is merged as a further condition under the root restriction,
            // and JoinFetch names eager-loaded associations when a subclass sets it.
            return CTree<TNode>.GetTreeList(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
        }

        public async Task<IList<TNode>> GetTreeListAsync(object param = null, bool cache = true)
        {
            return await CTree<TNode>.GetTreeListAsync(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
        }

        public virtual IList<TNode> GetTreeList(DBSession dbs, object param, bool cache = true)
        {
            return CTree<TNode>.GetTreeList(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
        }

        public virtual async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object param, bool cache = true)
        {
            return await CTree<TNode>.GetTreeListAsync(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
        }

        #region DataReport

        /// <summary>
        /// Reorders xList in place so every node is immediately followed by its descendants,
        /// depth-first. For example [A, B, A1], where A1 is a child of A, becomes [A, A1, B].
        /// Children are removed before reinsertion so the index of xNode stays valid.
        /// </summary>
        void hierarchChilds(List<ITreeNode> xList, ITreeNode xNode)
        {
            var child = CTree.FindChilds<ITreeNode>(xList, xNode);
            if (child.Count() > 0)
            {
                foreach (var item in child)
                {
                    xList.Remove(item);
                }
                xList.InsertRange(xList.IndexOf(xNode) + 1, child);
                foreach (var item in child)
                {
                    hierarchChilds(xList, item);
                }
            }
        }

        public override CReport2 Report(FactoryReportParam param)
        {
            DBSession xDbs = new DBSession(false, true);
            string cond = param.Condition;
            bool hier = param.Style == EFactoryReportStyle.Hierarcial;
            // The order clause is appended to the condition text, so param.Condition must not
            // already contain one.
            IList<TNode> list = GetTreeList(cond + " Order By " + param.OrderBy);
            List<ITreeNode> xList = new List<ITreeNode>();
            foreach (ITreeNode item in list)
            {
                xList.Add(item);
            }
            // The roots are computed once before the loop and each is expanded recursively, giving
            // a full parent-first ordering.
            foreach (ITreeNode item in CTree.FindRoots<ITreeNode>(xList))
            {
                hierarchChilds(xList, item);
            }
            // The flat style keeps only leaves, still in tree order. Because leaves have no
            // indentation, that style adds a parent-group column and uses a smaller font.
            if (!hier)
            {
                xList = CTree.FindLeafs<ITreeNode>(xList).ToList();
            }
            xDbs.Close();
            CReport2 xReport = new CReport2()
            {
                ReportTitle = param.Title
            };
            if (!hier)
            {
                xReport.SetBodyFont(FontSize.XSmall);
            }
            if (!param.ConditionTitle.Empty())
            {
                xReport.AddText("columnHeader", EReportCellType.Text, param.ConditionTitle, 0, 1, xReport.PageWidth, ETextAnchor.Left);
            }
            // Column headers are translated at run time. The name column binds to BlankedName in
            // the hierarchical style and to Name otherwise.
            xReport.AddColumn(EReportCellType.Number, "", "رديف".Translate(), 12, name: "LineNumber");
            if (UseCode)
            {
                xReport.AddColumn(EReportCellType.Number, "", "شماره".Translate(), 20, name: "Code");
            }
            xReport.AddColumn(EReportCellType.Text, "", "شرح".Translate(), hier ? 45 : 30, true, name: (hier ? "BlankedName" : "Name"));
            if (!hier)
            {
                xReport.AddColumn(EReportCellType.Text, "", "گروه".Translate(), 25, name: "Parent.DisplayName");
            }

            if (param.Columns != null)
            {
                foreach (var item in param.Columns)
                {
                    // Name, DisplayName, Code and Path are skipped because the fixed columns above
                    // already show them.
                    if (item.Name != "Name" && item.Name != "DisplayName" && item.Name != "Code" && item.Name != "Path" && item.Visible)
                    {
                        // Width rule: Description always gets 30, an unset width gets 25, and
                        // otherwise the width is width/10+15, for example 200 becomes 35. Value
                        // types are shown as numbers.
                        xReport.AddColumn(item.Type.IsValueType ? EReportCellType.Number : EReportCellType.Text, "", item.Text, item.Name == "Description" ? 30 : item.Width == 0 ? 25 : item.Width / 10 + 15, item.Name == "Description" || item.FillWidth, item.Name);
                    }
                }
            }
            xReport.SetPageOrientationByColumnsSize();
            xReport.DataSource = xList;
            return xReport;
        }

        #endregion

        #endregion

        #endregion

        #region consts

        #endregion

        #region variables

        protected ITreeNode rootNode = null;

        #endregion

        #region properties

        #region properties: private

        #endregion

        #region properties: public

        public string RootName { get; set; }

        public virtual Type TagType { get; protected set; } = null;

        public virtual Type NodeType => typeof(TNode);

        public virtual Type LeafType => typeof(TNode);

        /// <summary>
        /// Resolved once and cached in rootNode. Resolution can write to the database, so the first
        /// read has side effects.
        /// </summary>
        public virtual ITreeNode RootNode
        {
            get
            {
                if (rootNode != null)
                {
                    return rootNode;
                }
                // An untagged factory, or one whose tag is its own business type, has no dedicated
                // root, and its queries are then unrestricted.
                if (TagType == null || BizType == TagType)
                {
                    return null;
                }
                string tag = TagType.Name;
                string rname = BizTitle;
                string paramName = Param.GetParam(tag + "TreeRoot", true);
                // The root name comes from the parameter named "<Tag>TreeRoot" when set, else from
                // RootName, else from the tag's own type name.
                var tagName = (paramName.Empty() ? RootName : paramName) ?? tag;
                var arr = new[] { tagName, tag }.Distinct();
                // Finds a parentless node whose comma-separated Tags list contains the tag. The
                // commas wrapped around both sides stop partial matches such as "Acc" matching
                // "Account".
                var root = CPersistable.Get<TNode>("{0}.Parent is null And ','+{0}.Tags+',' Like '%,'+'" + tag + "'+',%'");
                if (root == null)
                {
                    // A missing root is created through NewRoot, which must then return a real
                    // node; the base implementation returns the default value.
                    root = NewRoot(null, null);
                    root.Tags = string.Join(",", arr);
                    root.Name = rname;
                    root.Save();
                }
                else
                {
                    // Existing tags are kept and the new names are added without duplicates. For
                    // example tags "A" plus {Custom, Acc} become "A,Custom,Acc", and the node is
                    // saved only if the text changed.
                    var t2 = string.Join(",", root.Tags.Split(',').Union(arr).Distinct());
                    if (t2 != root.Tags)
                    {
                        root.Tags = t2;
                        root.Save();
                    }
                }
                rootNode = root;
                return root;
            }
            protected set { }
        }

        /// <summary>
        /// Restricts queries to every node under the root. When there is no root the value is null,
        /// which leaves merged conditions unrestricted.
        /// </summary>
        public string RootCondition => RootNode?.GetTreeCondition(ETreePart.AllChild, "{0}", false);

        public virtual bool UseCode => true;

        /// <summary>
        /// Read from the NHibernate class mapping, so it follows the actual mapped table of
        /// NodeType.
        /// </summary>
        public virtual string TableName => HBFactory.Instance().Config.GetClassMapping(NodeType).Table.Name;

        public virtual string RootTitle => "ريشه".Translate() + " " + BizTitle;

        public virtual string NodeTitle => "گروه".Translate() + " " + BizTitle;

        public virtual string NewRootTitle => "گروه جديد".Translate();

        public virtual string NewNodeTitle => "زيرگروه جديد".Translate();

        public virtual string JoinFetch => null;

        #endregion

        #endregion
    }
}
