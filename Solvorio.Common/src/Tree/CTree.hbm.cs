/*
 * Provides a generic persisted tree whose inner nodes and leaves share the node type TNode; a leaf
 * is a TLeaf instance linked through BizRef to a business record of type TBiz. Instance members
 * detect leaves, initialise new children, renumber a subtree's codes together with their business
 * records, and build tree conditions that can reach the business records. The static helpers build
 * HQL-like query strings, where {0} marks the table alias, combine them with Condition.Merge, and
 * run them through CPersistable or DBSession. Overloads without a session wrap the session-taking
 * ones in CalrenorOther.RunWithDBSession or RunAsyncWithDBSession, and the synchronous GetList and
 * GetBizList run their async versions through CalrenorOther.RunSync.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Transform;
using Solvorio.Common;

namespace Solvorio.Tree
{
	public abstract class CTree<TNode, TLeaf, TBiz> : CTree<TNode>, ITreeNode<TNode, TLeaf, TBiz>
        where TNode : IPersistable
        where TLeaf : IPersistable
        where TBiz: ITreeBiz
    {
        /// <summary>
        /// The runtime type alone decides: a node is a leaf exactly when it is a TLeaf instance,
        /// and the setter discards any assigned value.
        /// </summary>
        public virtual bool IsLeaf
        {
            get
            {
                return this is TLeaf;
            }
            set {
                ;
            }
        }

        /// <summary>
        /// Reloads the leaf by the ID of param in a fresh session, removes matching import leaves,
        /// deletes the leaf and its business record, and commits. It returns 1 whenever no
        /// exception escapes, including when param is not an ITreeNode and nothing is deleted.
        /// </summary>
        public static int DeleteLeafWithBizRef(ITreeFactory factory, System.Object param, Boolean cache = true)
        {
            int ret;
            DBSession dbs = new DBSession();
            try
            {
                var importFactories = factory.GetImportFactories();
                var leaf = param as ITreeNode;
                if (leaf != null)
                {
                    // Re-reads the leaf so the deletes act on an entity attached to this session
                    // rather than on the caller's copy.
                    leaf = (ITreeNode)CPersistable.Get(dbs, factory.LeafType, leaf.ID);
                    // before deleting biz, remove from all import jobs
                    if (importFactories != null && leaf.BizRef != null)
                    {
                        // With FlushMode.Never, the lookup queries in the loop do not trigger an
                        // automatic flush of pending changes; the old mode is restored after the
                        // loop.
                        var oldFlushMode = dbs.Session.FlushMode;
                        dbs.Session.FlushMode = FlushMode.Never;
                        foreach (var importFR in importFactories)
                        {
                            // Each import factory contributes at most one candidate: the first of
                            // its leaves whose BizRef points at the same business record as the
                            // leaf being deleted.
                            var relatedImport = (CPersistable)dbs.GetFirstResult($"Select o From {((ITreeFactory)importFR).LeafType} o Where o.BizRef.ID={leaf.BizRef.ID}");
                            // An import leaf is deleted only when GetSqlDependencies reports
                            // nothing referring to it; otherwise it is kept.
                            if (relatedImport != null && relatedImport.GetSqlDependencies().Length == 0)
                            {
                                dbs.Session.CreateQuery($"Update {((ITreeFactory)importFR).LeafType} set BizRef = null where ID={relatedImport.ID}");
                                dbs.Session.Delete(relatedImport);
                            }
                            
                        }
                        dbs.Session.FlushMode = oldFlushMode;
                    }
                    (leaf).Delete(dbs);
                    (leaf.BizRef)?.Delete(dbs);
                    // The leaf is deleted before its business record, and the import deletions and
                    // both of these are committed here together.
                    dbs.Commit();
                }
                ret = 1;
            }
            finally
            {
                // Runs on success and on failure, closing the session only while it is still open.
                if (dbs.Session.IsOpen)
                    dbs.Close();
            }

            return ret;
        }

        // incl. all leaves of the node or its children (through biz code)
        public override void ChangeCode(long newCode, int base10)
        {
            // Opens its own session, reloads this node, gathers the codes the new numbering must
            // avoid, renumbers recursively and commits only if nothing threw.
            DBSession dbs = new DBSession();
            try
            {
                var tree = (ITreeNode)dbs.Get(typeof(TNode), this.ID);
                // Only codes outside this node's cluster are forbidden, so the subtree being
                // renumbered may reuse its own current codes.
                var existCodes = dbs.GetList<long>($"Select distinct t.Code From {typeof(TNode).ToString()} t Where Not {((ITreeNode)tree).GetClusterCondition("t")}");
                // Adds the codes of business records whose ID is not among the IDs of the nodes in
                // the cluster.
                var leaves = dbs.GetList<long>($"Select distinct t.Code From {typeof(TBiz).ToString()} t Where t.ID Not In (Select n.ID From {typeof(TNode).ToString()} n Where {((ITreeNode)tree).GetClusterCondition("n")})");
                // Merges the two code sets, skipping values already present.
                foreach (var lc in leaves)
                    if (!existCodes.Contains(lc))
                        existCodes.Add(lc);
                tree.ChangeCode(dbs, newCode, base10, existCodes);
            }
            catch (Exception ex)
            {
                // On failure the session is closed and the exception is rethrown, so no commit
                // happens.
                dbs.Close();
                throw ex;
            }
            dbs.Commit();
        }
        /// <summary>
        /// Recursive worker: it validates the code, stamps it on the node and its business record,
        /// gives children derived codes, then saves. A code of zero or less, or one already in
        /// existCodes, throws an exception whose message includes that code.
        /// </summary>
        public override void ChangeCode(DBSession dbs, long newCode, int base10, IList<long> existCodes)
        {
            if (newCode <= 0)
                throw new Exception("كد غير مجاز: " + newCode.ToString());
            else if (existCodes.Contains(newCode))
                throw new Exception("كد تکراري: " + newCode.ToString());
            // base10 is the number of decimal digits each tree level adds; zero or negative falls
            // back to 2.
            base10 = base10 <= 0 ? 2 : base10;
            this.Code = newCode;
            if(this.BizRef != null)
                this.BizRef.GetType().GetProperty("Code").SetValue(this.BizRef, newCode, null);
            // Example: newCode 12 with base10 2 gives 1200; the pre-increment makes the children
            // 1201, 1202 and so on in Childs order, and each child's own children then start from
            // its code times 100.
            Int64 newCc = newCode * (int)Math.Pow(10, base10);
            if (!this.IsLeaf)
            {
                foreach (ITreeNode<TNode> n in this.Childs)
                    n.ChangeCode(dbs, ++newCc, base10, existCodes);
            }
            // Each node is saved after its children, through the shared session; committing is
            // left to the caller.
            dbs.Save(this);
        }

        /// <summary>
        /// With biz set, the condition matches business records referenced by leaves in the chosen
        /// tree part. Example: alias "b" yields "b In (Select LEAF_ALIAS.BizRef From &lt;leaf
        /// type&gt; LEAF_ALIAS Where &lt;base condition on LEAF_ALIAS&gt;)".
        /// </summary>
        public override string GetTreeCondition(ETreePart treePart, string alias, Boolean biz = false)
        {
            if (!biz)
                return base.GetTreeCondition(treePart, alias, false);
            else
                return alias + " In (Select LEAF_ALIAS.BizRef From " + typeof(TLeaf).ToString() + " LEAF_ALIAS Where " + base.GetTreeCondition(treePart, "LEAF_ALIAS", false) + ")";
        }

        /// <summary>
        /// Leaves are looked up by their BizRef when found or created from source data, and
        /// conflict fields are cleared; inner nodes keep the base settings.
        /// </summary>
        public override GetOrNewAttribute GetOrNewAttribute(IDictionary<string, object> sourceData)
        {
            var ret = base.GetOrNewAttribute(sourceData);
            if (this.IsLeaf)
            {
                ret.IndexFields = "BizRef";
                ret.ConflictFields = null;
            }
            return ret;
        }

        public override int Delete()
        {
            return base.Delete();
        }

        public static IList<ViewModel> GetList(DBSession dbs, string cnd, string childCountCnd = null, string select = null, string join = null) => CalrenorOther.RunSync(() => GetListAsync(dbs, cnd, childCountCnd, select, join));
        public static async System.Threading.Tasks.Task<IList<ViewModel>> GetListAsync(DBSession dbs, string cnd, string childCountCnd = null, string select = null, string join = null)
        {
            // The caller's fragments use {0} as the table alias. It is filled with "child" for the
            // child count query and "n" for select and join. In select, n.BizRef is then rewritten
            // to br_alias.
            if (childCountCnd != null)
                childCountCnd = string.Format(childCountCnd, "child");
            if (select != null)
            {
                select = string.Format(select, "n");
                // The leading comma appends the caller's columns after ChildCount in the select
                // list.
                select = ", " + select.Replace("n.BizRef", "br_alias");
            }
            if (join != null)
                join = string.Format(join, "n");
            // Each row gives ID, Code, Name and parent ID; IsLeaf is 1 when a BizRef joins, and
            // ChildCount comes from a correlated subquery narrowed by childCountCnd. Rows are
            // sorted by the code with spaces trimmed.
            var args = new QueryParam()
            {
                From = typeof(TNode).ToString() + " n left join n.Parent parent_alias left join n.BizRef br_alias " + join,
                Select = "n.ID As ID, n.Code As Code, n.Name As Name, parent_alias.ID As Parent, (case when br_alias is null then 0 else 1 end) As IsLeaf, "
                    + "(select COUNT(*) from " + typeof(TNode).ToString() + " child where " + Condition.Merge("child.Parent = n.ID", childCountCnd) + ") As ChildCount" + select,
                Condition = string.Format(Condition.Merge(cnd, " order by ltrim(rtrim({0}.Code))"), "n")
            };
            // The list is always fetched with caching turned off.
            return await CPersistable.GetListAsync<ViewModel>(dbs, args, false);
        }

        /// <summary>
        /// Keeps only inner nodes by excluding any ID present in the leaf type's table, merged with
        /// the caller's cnd.
        /// </summary>
        public static IList<TNode> GetNodeList(DBSession dbs, Type nodeType, Type leafType, String cnd = null, Boolean cache = true)
        {
            return CPersistable.GetList<TNode>(dbs, nodeType, Condition.Merge(cnd, "{0}.ID not in (select ID from " + leafType?.ToString() + ")"), cache);
        }

        public static async System.Threading.Tasks.Task<IList<TNode>> GetNodeListAsync(DBSession dbs, Type nodeType, Type leafType, String cnd = null, Boolean cache = true)
        {
            return await CPersistable.GetListAsync<TNode>(dbs, nodeType, Condition.Merge(cnd, "{0}.ID not in (select ID from " + leafType?.ToString() + ")"), cache);
        }

        /// <summary>
        /// Same query, run inside a session supplied by CalrenorOther.
        /// </summary>
        public static IList<TNode> GetNodeList(Type nodeType, Type leafType, String cnd = null, Boolean cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetNodeList(dbs, nodeType, leafType, cnd, cache));
        }

        public static async System.Threading.Tasks.Task<IList<TNode>> GetNodeListAsync(Type nodeType, Type leafType, String cnd = null, Boolean cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetNodeListAsync(dbs, nodeType, leafType, cnd, cache));
        }

        /// <summary>
        /// Returns business records that no leaf references through BizRef, narrowed by cnd.
        /// </summary>
        public static IList<TBiz> GetOrphanBizList(DBSession dbs, Type leafType, Type bizType, String cnd = null, Boolean cache = true)
        {
            return CPersistable.GetList<TBiz>(dbs, bizType, Condition.Merge(" not {0} in (Select BizRef from " + leafType?.ToString() + ")", cnd), cache);
        }

        public static async System.Threading.Tasks.Task<IList<TBiz>> GetOrphanBizListAsync(DBSession dbs, Type leafType, Type bizType, String cnd = null, Boolean cache = true)
        {
            return await CPersistable.GetListAsync<TBiz>(dbs, bizType, Condition.Merge(" not {0} in (Select BizRef from " + leafType?.ToString() + ")", cnd), cache);
        }

        public static IList<TBiz> GetOrphanBizList(Type leafType, Type bizType, String cnd = null, Boolean cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetOrphanBizList(dbs, leafType, bizType, cnd, cache));
        }

        public static async System.Threading.Tasks.Task<IList<TBiz>> GetOrphanBizListAsync(Type leafType, Type bizType, String cnd = null, Boolean cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetOrphanBizListAsync(dbs, leafType, bizType, cnd, cache));
        }

        public static IList<TLeaf> GetLeafList(DBSession dbs, Type leafType, String cnd = null, Boolean cache = true)
        {
            return CPersistable.GetList<TLeaf>(dbs, leafType, cnd, cache);
        }

        public static async System.Threading.Tasks.Task<IList<TLeaf>> GetLeafListAsync(DBSession dbs, Type leafType, String cnd = null, Boolean cache = true)
        {
            return await CPersistable.GetListAsync<TLeaf>(dbs, leafType, cnd, cache);
        }

        /// <summary>
        /// Same as the DBSession overload, but runs on a raw NHibernate session.
        /// </summary>
        public static IList<TLeaf> GetLeafList(NHibernate.ISession s, Type leafType, String cnd = null, Boolean cache = true)
        {
            return CPersistable.GetList<TLeaf>(s, leafType, cnd, cache);
        }

        public static async System.Threading.Tasks.Task<IList<TLeaf>> GetLeafListAsync(NHibernate.ISession s, Type leafType, String cnd = null, Boolean cache = true)
        {
            return await CPersistable.GetListAsync<TLeaf>(s, leafType, cnd, cache);
        }

        public static IList<TLeaf> GetLeafList(Type leafType, String cnd = null, Boolean cache = true)
        {
            return CPersistable.GetList<TLeaf>(leafType, cnd, cache);
        }

        public static async System.Threading.Tasks.Task<IList<TLeaf>> GetLeafListAsync(Type leafType, String cnd = null, Boolean cache = true)
        {
            return await CPersistable.GetListAsync<TLeaf>(leafType, cnd, cache);
        }

        public static IList<TBiz> GetBizList(DBSession dbs, Type nodeType, Type leafType, Type bizType, String nodeCnd, Object bizParam, Boolean cache = true)
            => CalrenorOther.RunSync(() => GetBizListAsync(dbs, nodeType, leafType, bizType, nodeCnd, bizParam, cache));
        public static async System.Threading.Tasks.Task<IList<TBiz>> GetBizListAsync(DBSession dbs, Type nodeType, Type leafType, Type bizType, String nodeCnd, Object bizParam, Boolean cache = true)
        {
            // nodeCnd checks if leaves of only certain parent nodes are to be searched for biz
            // bizParam defines which fields of biz to meet
            var bizCnd = Condition.ToStrCnd(bizParam);

            // nodeCnd is merged in when the biz condition is non-empty. An empty bizParam
            // means nodeCnd is used alone.
            if(!CalrenorOther.Empty(bizCnd))
                bizCnd = Condition.Merge(nodeCnd, string.Format(bizCnd, "biz")) ;
            else
                bizCnd = nodeCnd;

            // When bizParam is a QueryParam, that same object is reused and changed: Select,
            // Condition and From are overwritten here.
            var args = (bizParam as QueryParam) ?? new QueryParam(); 
            args.Select = "biz";
            args.Condition = bizCnd;
            // The leaf alias stays as the {0} placeholder, the same one used in the join clauses
            // below.
            args.From = leafType.FullName + " {0}";
            // Joins each leaf to its parent and to its business record as "biz"; any join already
            // on the QueryParam is formatted with "biz" and appended.
            args.Join = $"left join {{0}}.Parent parent left join {{0}}.BizRef biz" + (!CalrenorOther.Empty(args.Join) ? string.Format(args.Join, "biz") : "");
            return await CPersistable.GetListAsync<TBiz>(dbs, args, cache);
        }

        /// <summary>
        /// Searches all leaves, because the node condition is empty.
        /// </summary>
        public static IList<TBiz> GetBizList(DBSession dbs, Type nodeType, Type leafType, Type bizType, object bizParam = null, Boolean cache = true)
        {
            return GetBizList(dbs, nodeType, leafType, bizType, "", bizParam, cache);
        }

        public static async System.Threading.Tasks.Task<IList<TBiz>> GetBizListAsync(DBSession dbs, Type nodeType, Type leafType, Type bizType,  object bizParam = null, Boolean cache = true)
        {
            return await GetBizListAsync(dbs, nodeType, leafType, bizType, "", bizParam, cache);
        }

        public static IList<TBiz> GetBizList(Type nodeType, Type leafType, Type bizType, String nodeCnd, Object bizParam, Boolean cache = true)
        {
            return CalrenorOther.RunWithDBSession(dbs => GetBizList(dbs, nodeType, leafType, bizType, nodeCnd, bizParam, cache));
        }

        public static async System.Threading.Tasks.Task<IList<TBiz>> GetBizListAsync(Type nodeType, Type leafType, Type bizType, String nodeCnd, Object bizParam, Boolean cache = true)
        {
            return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetBizListAsync(dbs, nodeType, leafType, bizType, nodeCnd, bizParam, cache));
        }

        /// <summary>
        /// The string condition goes in as bizParam and is turned into a condition by
        /// Condition.ToStrCnd.
        /// </summary>
        public static IList<TBiz> GetBizList(Type nodeType, Type leafType, Type bizType, String bizCnd = null, Boolean cache = true)
        {
            return GetBizList(nodeType, leafType, bizType, "", bizCnd, cache);
        }

        public static async System.Threading.Tasks.Task<IList<TBiz>> GetBizListAsync(Type nodeType, Type leafType, Type bizType, String bizCnd = null, Boolean cache = true)
        {
            return await GetBizListAsync(nodeType, leafType, bizType, "", bizCnd, cache);
        }


        public virtual ITreeBiz BizRef
        {
            get
            {
                return base.BizRef;
            }
            // Also sets the business record's Leaf back to this object, so both directions agree;
            // when this object is not an ITreeLeaf, Leaf becomes null.
            set
            {
                base.BizRef = value;
                if (BizRef != null) BizRef.Leaf = this as ITreeLeaf;
            }
        }

        /// <summary>
        /// Opens a session only for the duration of creating the leaf.
        /// </summary>
        public TLeaf NewLeaf(object param)
        {
            return CalrenorOther.RunWithDBSession(dbs => this.NewLeaf(param, dbs));
        }

        /// <summary>
        /// OnNewLeaf builds the instance; Init then places it under this node and assigns its code
        /// using the given session.
        /// </summary>
        public virtual TLeaf NewLeaf(object param, DBSession dbs)
        {
            TLeaf ret = (TLeaf)(object)this.OnNewLeaf(param);
            ((ITreeNode)ret).Init(this, dbs);
            return ret;
        }

        /// <summary>
        /// When the given parent is a leaf, the new item goes under that leaf's parent instead, so
        /// a leaf never gains children. The item starts with an empty child set and is active, and
        /// its code comes from GetNewCode; when dbs is null, no session is passed.
        /// </summary>
        public override void Init(ITreeNode xParent, Solvorio.Common.DBSession dbs)
        {
            if (xParent != null && xParent.IsLeaf)
                xParent = xParent.Parent;
            Childs = new BindingSet<TNode>();
            Parent = (TNode)xParent;
            Code = GetNewCode(dbs?.Session, this, xParent, typeof(TNode), typeof(TBiz));
            IsActive = true;
        }
    }
}
