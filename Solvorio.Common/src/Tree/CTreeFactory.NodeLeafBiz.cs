using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Permissions;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Serialization;
using ExcelDataReader;
using NHibernate;
using NHibernate.Criterion;
using NHibernate.Type;
using Stimulsoft.Report;
using Solvorio.Common;
using Solvorio.Resource;

namespace Solvorio.Tree {
	/**
     * TNode ، گره ای است که فرزند دارد
     * TLeaf ، گره ای است که فرزند ندارد
     * TBiz ، تجارت و کاری که به برگ نسبت داده می شود
     */
	public abstract class CTreeFactory<TNode, TLeaf, TBiz> : AbstractTreeFactory<TNode, TBiz>, ITreeFactory<TNode, TLeaf, TBiz>
		where TNode : ITreeNode where TLeaf : ITreeNode where TBiz : ITreeBiz {
		#region bizFactories
		internal static List<IFactory> bizFactories = new List<IFactory>();
		/// <summary>
		/// Registration goes into the list of the closed type with ITreeNode for node and leaf.
		/// This is one static list per business type, whatever node and leaf types the caller uses.
		/// </summary>
		public static void RegisterBizFactory(IFactory factory) {
			List<IFactory> bizFactories = CTreeFactory<ITreeNode, ITreeNode, TBiz>.bizFactories;
			int indexOfInjected = -1;
			for (int i = 0; i < bizFactories.Count; i++) {
				// The last registered factory that equals this one, or that this one can be
				// injected on, is replaced. If there is none, the factory is appended.
				if (bizFactories[i] == factory || factory.CanInjectOn(bizFactories[i]))
					indexOfInjected = i;
			}
			if (indexOfInjected == -1)
				bizFactories.Add(factory);
			else
				bizFactories[indexOfInjected] = factory;
		}
		#endregion

		/**
         * THIS MUST OVERRIDE
         * ایجاد برگ جدید
         */
		public abstract TLeaf NewLeaf(object param, DBSession dbs);

		/**
         * توانایى أفزودن بدرختان مانند حسابداری
         */
		public virtual bool AllowNewRoot { get { return true; } }

		/**
         * توانایى أفزودن گره بدرخت حالت پیشفرض این است که گره در هر حالتی می تواند بطور نامحدود اضافه شود برای مثال منابع و مخارج
         */
		public virtual Func<ITreeNode, bool> AllowNewChildNode {
			get { return new Func<ITreeNode, bool>((ITreeNode n) => true); }
		}

		/**
         * تواناى أفزودن برگ به درخت 
         */
		public virtual Func<ITreeNode, bool> AllowNewChildBiz {
			get {
				return new Func<ITreeNode, bool>((ITreeNode n) => true);
			}
		}
		/**
         * توانایى جابجایی در درخت
         */
		public virtual bool AllowMove { get { return true; } }

		/**
		 * پارامترهای سیستم که بر ترتیب تاثیر گذار هستند
		 */
		public virtual string OrderParam { get { return "orderBy:" + NodeType; } }

		/**
		 * ترتیب پیش فرض
		 */
		private string _defaultOrderBy = null;
		/// <summary>
		/// The result is cached in the instance on the first call. A later change of the order
		/// parameter is not seen by this instance.
		/// </summary>
		public virtual string DefaultOrderBy(string alias = "{0}") {
			if (_defaultOrderBy == null) {
				// With UseCode, "name" and "code" are expanded with the other field as
				// tie-breaker. Any other value is used as it is. Code is left-trimmed so padded
				// codes sort by their digits.
				string orderByFieldName = (Param.GetParam(OrderParam, true));
				if (!string.IsNullOrEmpty(orderByFieldName)) {
					if (UseCode)
						switch (orderByFieldName.ToLower()) {
							case "name":
								orderByFieldName = "{0}.Name, ltrim({0}.Code)"; break;
							case "code":
								orderByFieldName = "ltrim({0}.Code), {0}.Name"; break;
						}
					else
						orderByFieldName = "{0}.Name";
				} else {
					// With no parameter set, the order is by code then name when codes are used,
					// and by name otherwise.
					orderByFieldName = UseCode ? "ltrim({0}.Code), {0}.Name" : "{0}.Name";
				}
				_defaultOrderBy = "Order By " + orderByFieldName;
			}
			return _defaultOrderBy;
		}

		/**
		 * بدست آوردن لیست ریشه هایی که به کاربر دسترسی دارند
		 */
		public virtual string GetUserRootIDs(IUser usr = null) {
			// The key includes the root node ID, so each subtree under a fixed root keeps its own
			// per-user root list.
			return UserParam.GetUserParam("permission:roots of " + NodeType + RootNode?.ID, usr ?? UserInfo.Current);
		}

		/**
		 * تنظیم لیست ریشه های قابل دسترس به کاربر
		 */
		public virtual void SetUserRootIDs(string value, IUser usr = null) {
			UserParam.SetUserParam("permission:roots of " + NodeType + RootNode?.ID, value, usr ?? UserInfo.Current);
		}

		/**
		 * بدست آوردن برگ یا گره ازپیش مشخص شده ( پیش فرض) برای کاربر
		 */
		public virtual string GetUserDefaultID(IUser usr = null) {
			return UserParam.GetUserParam("default:" + BizType, usr ?? UserInfo.Current);
		}

		/**
		 * تعیین برگ یا گره ازپیش مشخص شده ( پیش فرض) برای کاربر
		 */
		public virtual void SetUserDefaultID(string value, IUser usr = null) {
			UserParam.SetUserParam("default:" + BizType, value, usr ?? UserInfo.Current);
		}

		/**
		 * آیا اجازه تعیین ر کاربر داده می شود
		 */
		public virtual bool CanLimitUsers(IUser usr = null) {
			usr = usr ?? UserInfo.Current;
			return usr.IsAdmin || usr.IsAdminOf(System);
		}

		/**
		 * آیا به کاربر دسترسی محدود داریم
		 */
		public virtual bool UserLimited(IUser usr = null) {
			// A user counts as limited only when the stored root list is not empty.
			return !GetUserRootIDs(usr).Empty();
		}

		/**
		 * شرط بدست آوردن برگها و گروه هايی که به کاربر دسترسی دارند
		 */
		public virtual string GetUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false) {
			// An empty root list gives an empty condition, which leaves the user unrestricted.
			string rootIDs = Condition.MakeIn("r", GetUserRootIDs(usr));
			if (rootIDs.Empty()) {
				return "";
			}
			// By default the result is "not exists" a leaf for this row that lies outside every
			// allowed root, so only rows under allowed roots pass. With not set to true the test
			// is reversed.
			string notStr = not ? "" : "not";
			string path = biz ? string.Format("l.BizRef") : "l";
			// Being under a root is a path prefix test: a leaf path starts with the root path.
			return string.Format(@"{0} exists (Select l.ID From {1} l Where not l.BizRef is null and {2}={3} And Not exists (
                Select r.ID From {4} r Where {5} and l.Path like r.Path+'%' ))", notStr, LeafType, path, alias, NodeType, rootIDs);
		}

		/**
		 * شرط بدست آوردن مجموعه برگها و گروه هايی که برای کاربر مشخص شده باشد
		 */
		public virtual string GetSqlUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false) {
			// This is the SQL form of GetUserCondition, with table and column names instead of
			// mapped types.
			string rootIDs = Condition.MakeIn("r.ID", GetUserRootIDs(usr));
			if (rootIDs.Empty()) {
				return "";
			}
			string notStr = not ? "" : "not";
			string path = biz ? string.Format("l.BizRefID") : "l.ID";
			return notStr + @" exists (Select l.ID From " + TableName + " l Where not l.BizRefID is null and " + path + "=" + alias + @" And Not exists (
                Select r.ID From " + TableName + " r Where " + rootIDs + @" and l.Path like r.Path+'%' ))";
		}

		/**
         * نام جدول
         */
		public virtual string TableName { get { return HBFactory.Instance().Config.GetClassMapping(NodeType).Table.Name; } }

		public virtual string BizTableName { get { return HBFactory.Instance().Config.GetClassMapping(BizType).Table.Name; } }

		/**
		 * عنوان ریشه
		 */
		public virtual string RootTitle { get { return ResourceMgr.Instance().GetString("ريشه") + " " + BizTitle; } }

		/**
		 * عنوان گروه
		 */
		public virtual string NodeTitle { get { return ResourceMgr.Instance().GetString("گروه") + " " + BizTitle; } }

		/**
		 * عنوان ریشه جدید
		 */
		public virtual string NewRootTitle { get { return ResourceMgr.Instance().GetString("گروه جديد"); } }

		/**
		 * عنوان گره جدید
		 */
		public virtual string NewNodeTitle { get { return ResourceMgr.Instance().GetString("زيرگروه جديد"); } }

		/**
		 * تصویر گره
		 */
		public virtual Image NodeImage { get { return ResourceMgr.Instance().GetIcon("node"); } }

		/**
		 * نسبت دادن خودکار کد؟
		 */
		public virtual bool AssignNewCode { get { return true; } }
		/// <summary>
		/// The maximum length of a code, 9 unless overridden.
		/// </summary>
		public virtual int CodeMaxLen { get { return 9; } }

		/// <summary>
		/// Fetches the business object together with the node in the same query.
		/// </summary>
		public virtual string JoinFetch { get { return @"left join fetch {0}.BizRef"; } }

		#region NewLeaf
		public TLeaf NewLeaf(object param) {
			// Runs the abstract overload inside a session opened for the call.
			return CalrenorOther.RunWithDBSession(dbs => NewLeaf(param, dbs));
		}
		#endregion

		#region NewCode
		/**
         * خودکار کد جدید
         */
		public virtual long GetNewCode(ITreeNode child, ITreeNode parent) {
			return CalrenorOther.RunWithDBSession(dbs => GetNewCode(child, parent, dbs));
		}

		public virtual long GetNewCode(ITreeNode child, ITreeNode parent, DBSession dbs) {
			return CTree.GetNewCode(dbs?.Session, child, parent, NodeType, BizType);
		}
		#endregion

		#region GetRootList 
		public IList<TNode> GetRootList(object param = null, bool cache = true) {
			// Without a fixed RootNode the roots are top-level nodes. Otherwise they are the
			// direct children of RootNode.
			return CPersistable.GetList<TNode>(NodeType, Condition.Merge(RootNode == null ? "{0}.Parent is Null" : "{0}.Parent=" + RootNode.ID, Convert.ToString(param), true), cache);
		}

		public async Task<IList<TNode>> GetRootListAsync(object param = null, bool cache = true) {
			return await CPersistable.GetListAsync<TNode>(NodeType, Condition.Merge(RootNode == null ? "{0}.Parent is Null" : "{0}.Parent=" + RootNode.ID, Convert.ToString(param), true), cache);
		}

		public virtual IList<TNode> GetRootList(DBSession dbs, object param, bool cache = true) {
			return CPersistable.GetList<TNode>(dbs, NodeType, Condition.Merge(RootNode == null ? "{0}.Parent is Null" : "{0}.Parent=" + RootNode.ID, Convert.ToString(param), true), cache);
		}

		public async Task<IList<TNode>> GetRootListAsync(DBSession dbs, object param, bool cache = true) {
			return await CPersistable.GetListAsync<TNode>(dbs, NodeType, Condition.Merge(RootNode == null ? "{0}.Parent is Null" : "{0}.Parent=" + RootNode.ID, Convert.ToString(param), true), cache);
		}
		#endregion


		#region GetTreeList

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true) {
			return CalrenorOther.RunWithDBSession(dbs => GetTree(dbs, parentsCnd, nodeCnd, bizCnd, cache));
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual async Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true) {
			return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetTreeAsync(dbs, parentsCnd, nodeCnd, bizCnd, cache));
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true) {
			// Combines the clusters of the parent condition with the ancestors of every node whose
			// business object matches bizCnd. The {0} in bizCnd is pointed at the node's BizRef.
			string cnd = Condition.Merge(
				CTree.GetTreeCondition(NodeType, ETreePart.Cluster, @"{0}", parentsCnd),
				CTree.GetTreeCondition(NodeType, ETreePart.AllParent, @"{0}", string.Format(bizCnd ?? "", "{0}.BizRef"))
				);
			return CPersistable.GetList<TNode>(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, cnd, nodeCnd), cache);
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual async Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true) {
			string cnd = Condition.Merge(
				CTree.GetTreeCondition(NodeType, ETreePart.Cluster, @"{0}", parentsCnd),
				CTree.GetTreeCondition(NodeType, ETreePart.AllParent, @"{0}", string.Format(bizCnd ?? "", "{0}.BizRef"))
				);
			return await CPersistable.GetListAsync<TNode>(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, cnd, nodeCnd), cache);
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, bool cache = true) {
			return CalrenorOther.RunWithDBSession(dbs => GetTree(dbs, parentsCnd, nodeCnd, cache));
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual async Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, bool cache = true) {
			return await CalrenorOther.RunAsyncWithDBSession(async dbs => await GetTreeAsync(dbs, parentsCnd, nodeCnd, cache));
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true) {
			// This overload has no business condition and takes only the clusters of the parent
			// condition.
			string cnd = Condition.MergeOr(CTree.GetTreeCondition(NodeType, ETreePart.Cluster, @"{0}", parentsCnd), "");
			return CTree<TNode>.GetTreeList(dbs, NodeType, Condition.Merge(RootCondition, cnd, nodeCnd), cache);
		}

		/**
		 * درختی که با اطلاعات El ساخته می شود
		 * */
		public virtual async Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true) {
			string cnd = Condition.MergeOr(CTree.GetTreeCondition(NodeType, ETreePart.Cluster, @"{0}", parentsCnd), "");
			return await CTree<TNode>.GetTreeListAsync(dbs, NodeType, Condition.Merge(RootCondition, cnd, nodeCnd), cache);
		}

		/**
         * درخت کاربر
		 * بیشترین استفاده از جاهایی مثل درختهای حسابداری 
		 * به جای استفاده از دو پارامتر نود و بیز همان یک پارامتری که نود می نوشتیم اصلاح شود.
		 * هر تابعی که فراخوانی می شود بایستی این قابلیت داشته باشد در حال حاضر این فراخوانی با این قابلیت ایجاد شده
		 */
		public virtual IList<TNode> GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache = true) {
			// The parent condition lists the user's allowed root IDs.
			return GetTree(Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, bizCnd, cache);
		}

		/**
         * درخت کاربر
		 * بیشترین استفاده از جاهایی مثل درختهای حسابداری 
		 * به جای استفاده از دو پارامتر نود و بیز همان یک پارامتری که نود می نوشتیم اصلاح شود.
		 * هر تابعی که فراخوانی می شود بایستی این قابلیت داشته باشد در حال حاضر این فراخوانی با این قابلیت ایجاد شده
		 */
		public virtual async Task<IList<TNode>> GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache = true) {
			return await GetTreeAsync(Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, bizCnd, cache);
		}

		/**
         * درخت برگ های کاربر
		 * بیشترین استفاده از جاهایی مثل درختهای حسابداری 
		 * به جای استفاده از دو پارامتر نود و بیز همان یک پارامتری که نود می نوشتیم اصلاح شود.
		 * هر تابعی که فراخوانی می شود بایستی این قابلیت داشته باشد در حال حاضر این فراخوانی با این قابلیت ایجاد شده
		 */
		public virtual IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true) {
			return GetTree(dbs, Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, bizCnd, cache);
		}

		/**
		 * درخت برگ های کاربر
		 * بیشترین استفاده از جاهایی مثل درختهای حسابداری 
		 * به جای استفاده از دو پارامتر نود و بیز همان یک پارامتری که نود می نوشتیم اصلاح شود.
		 * هر تابعی که فراخوانی می شود بایستی این قابلیت داشته باشد در حال حاضر این فراخوانی با این قابلیت ایجاد شده
		 */
		public virtual async Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true) {
			return await GetTreeAsync(dbs, Condition.MakeIn("{0}", GetUserRootIDs(usr)), nodeCnd, bizCnd, cache);
		}
		#endregion

		#region GetNodeList
		/**
		 * کل گروه ها
		 */
		public IList<TNode> GetNodeList(object param = null, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetNodeList(NodeType, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل گروه ها
		 */
		public async Task<IList<TNode>> GetNodeListAsync(object param = null, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetNodeListAsync(NodeType, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل گروه ها
		 */
		public virtual IList<TNode> GetNodeList(DBSession dbs, object param, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetNodeList(dbs, NodeType, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل گروه ها
		 */
		public virtual async Task<IList<TNode>> GetNodeListAsync(DBSession dbs, object param, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetNodeListAsync(dbs, NodeType, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}
		#endregion

		#region GetLeafList
		/**
		 * تمامی برگ ها
		 */
		public IList<TLeaf> GetLeafList(object param = null, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetLeafList(LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * تمامی برگ ها
		 */
		public async Task<IList<TLeaf>> GetLeafListAsync(object param = null, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetLeafListAsync(LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * تمامی برگ ها
		 */
		public virtual IList<TLeaf> GetLeafList(DBSession dbs, object param, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetLeafList(dbs, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * تمامی برگ ها
		 */
		public virtual async Task<IList<TLeaf>> GetLeafListAsync(DBSession dbs, object param, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetLeafListAsync(dbs, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * تمامی برگ ها
		 */
		public virtual IList<TLeaf> GetLeafList(ISession s, object param, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetLeafList(s, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * تمامی برگ ها
		 */
		public virtual async Task<IList<TLeaf>> GetLeafListAsync(ISession s, object param, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetLeafListAsync(s, LeafType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}
		#endregion

		#region GetTreeList
		/**
		 * کل درخت
		 */
		public IList<TNode> GetTreeList(object param = null, bool cache = true) {
			return CTree<TNode>.GetTreeList(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل درخت
		 */
		public async Task<IList<TNode>> GetTreeListAsync(object param = null, bool cache = true) {
			return await CTree<TNode>.GetTreeListAsync(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل درخت
		 */
		public virtual IList<TNode> GetTreeList(DBSession dbs, object param, bool cache = true) {
			return CTree<TNode>.GetTreeList(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل درخت
		 */
		public virtual async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object param, bool cache = true) {
			return await CTree<TNode>.GetTreeListAsync(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}
		#endregion

		#region GetXTreeList
		/**
		 * کل درخت با برگها
		 */
		public IList<TNode> GetXTreeList(object param = null, bool cache = true) {
			return CTree<TNode>.GetXTreeList(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل درخت با برگها
		 */
		public async Task<IList<TNode>> GetXTreeListAsync(object param = null, bool cache = true) {
			return await CTree<TNode>.GetXTreeListAsync(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کل درخت با برگها
		 */
		public virtual IList<TNode> GetXTreeList(DBSession dbs, object param, bool cache = true) {
			// Loads the tree, then lets each node fill its extra data through OnGetX on the same
			// session.
			IList<TNode> result = CTree<TNode>.GetTreeList(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
			foreach (var node in result) {
				((IPersistable)node).OnGetX(dbs.Session);
			}
			return result;
		}

		/**
		 * کل درخت با برگها
		 */
		public virtual async Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object param, bool cache = true) {
			IList<TNode> result = await CTree<TNode>.GetTreeListAsync(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
			foreach (var node in result) {
				((IPersistable)node).OnGetX(dbs.Session);
			}
			return result;
		}

		/**
		 * کل درخت
		 */
		public virtual IList<TNode> GetTreeList(object nodeCnd, object bizCnd, bool cache = true) {
			// Adds every ancestor of the nodes whose business object matches bizCnd, so the
			// matching items keep their path to the root.
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return CPersistable.GetList<TNode>(NodeType, JoinFetch, Condition.Merge(RootCondition, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), true), cache);
		}

		/**
		 * کل درخت
		 */
		public virtual async Task<IList<TNode>> GetTreeListAsync(object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return await CPersistable.GetListAsync<TNode>(NodeType, JoinFetch, Condition.Merge(RootCondition, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), true), cache);
		}

		/**
		 * کل درخت
		 */
		public virtual IList<TNode> GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return CPersistable.GetList<TNode>(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), cache);
		}

		/**
		 * کل درخت
		 */
		public virtual async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return await CPersistable.GetListAsync<TNode>(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), cache);
		}

		/**
		 * کل درخت با برگها
		 */
		public virtual IList<TNode> GetXTreeList(object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return CPersistable.GetXList<TNode>(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), cache);
		}

		/**
		 * کل درخت با برگها
		 */
		public virtual async Task<IList<TNode>> GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return await CPersistable.GetXListAsync<TNode>(NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), cache);
		}

		/**
		 * کل درخت با برگها
		 */
		public virtual IList<TNode> GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return CPersistable.GetXList<TNode>(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), cache);
		}

		/**
		 * کل درخت با برگها
		 */
		public virtual async Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) {
			nodeCnd = Condition.Merge(Convert.ToString(nodeCnd), GetTreeCondition(ETreePart.AllParent, "{0}", string.Format(Convert.ToString(bizCnd ?? ""), "{0}.BizRef"), false), true);
			return await CPersistable.GetXListAsync<TNode>(dbs, NodeType, JoinFetch, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), cache);
		}
		#endregion

		#region GetBizList
		/**
		 * برای آبجکت هایی که ذاتا حویلی هستند مانند کالا و غیره (دخواه-لغو)
		 * برگهایی همگی
		 */
		public virtual IList<TBiz> GetBizList(object nodeCnd, object bizCnd, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetBizList(NodeType, LeafType, BizType, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), Convert.ToString(bizCnd), cache);
		}

		/**
		 * برای آبجکت هایی که ذاتا حویلی هستند مانند کالا و غیره (دخواه-لغو)
		 * برگهایی همگی
		 */
		public virtual async Task<IList<TBiz>> GetBizListAsync(object nodeCnd, object bizCnd, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetBizListAsync(NodeType, LeafType, BizType, Condition.Merge(RootCondition, Convert.ToString(nodeCnd), true), Convert.ToString(bizCnd), cache);
		}

		/**
		 * برای آبجکت هایی که ذاتا حویلی هستند مانند کالا و غیره (دخواه-لغو)
		 * برگهایی همگی
		 */
		public virtual IList<TBiz> GetBizList(object bizParam = null, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetBizList(NodeType, LeafType, BizType, RootCondition, bizParam, cache);
		}

		/**
		 * برای آبجکت هایی که ذاتا حویلی هستند مانند کالا و غیره (دخواه-لغو)
		 * برگهایی همگی
		 */
		public virtual async Task<IList<TBiz>> GetBizListAsync(object bizParam = null, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetBizListAsync(NodeType, LeafType, BizType, RootCondition, bizParam, cache);
		}

		/**
		 * برای آبجکت هایی که ذاتا حویلی هستند مانند کالا و غیره (دخواه-لغو)
		 * برگهایی همگی
		 */
		public virtual IList<TBiz> GetBizList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetBizList(dbs, NodeType, LeafType, BizType, Condition.Merge(RootCondition, nodeCnd), bizCnd, cache);
		}

		/**
		 * برای آبجکت هایی که ذاتا حویلی هستند مانند کالا و غیره (دخواه-لغو)
		 * برگهایی همگی
		 */
		public virtual async Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetBizListAsync(dbs, NodeType, LeafType, BizType, Condition.Merge(RootCondition, nodeCnd), bizCnd, cache);
		}

		/**
		 * نيازی به انتقال از درخت نیست خود کالا
		 * برگهایی همگی
		 */
		public override IList<TBiz> GetBizList(DBSession dbs, object bizCnd, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetBizList(dbs, NodeType, LeafType, BizType, RootCondition, bizCnd, cache);
		}

		/**
		 * نيازی به انتقال از درخت نیست خود کالا
		 * برگهایی همگی
		 */
		public override async Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object bizCnd, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetBizListAsync(dbs, NodeType, LeafType, BizType, RootCondition, bizCnd, cache);
		}
		#endregion

		#region GetOrphanBizList

		/**
		 * کلاهایی که درخت و برگ و گره ندارند
		 */
		public virtual IList<TBiz> GetOrphanBizList(object param = null, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetOrphanBizList(LeafType, BizType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کلاهایی که درخت و برگ و گره ندارند
		 */
		public virtual async Task<IList<TBiz>> GetOrphanBizListAsync(object param = null, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetOrphanBizListAsync(LeafType, BizType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کلاهایی که درخت و برگ و گره ندارند
		 */
		public virtual IList<TBiz> GetOrphanBizList(DBSession dbs, object param, bool cache = true) {
			return CTree<TNode, TLeaf, TBiz>.GetOrphanBizList(dbs, LeafType, BizType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		/**
		 * کلاهایی که درخت و برگ و گره ندارند
		 */
		public virtual async Task<IList<TBiz>> GetOrphanBizListAsync(DBSession dbs, object param, bool cache = true) {
			return await CTree<TNode, TLeaf, TBiz>.GetOrphanBizListAsync(dbs, LeafType, BizType, Condition.Merge(RootCondition, Convert.ToString(param), true), cache);
		}

		#endregion

		#region Criterion

		/**
		 * شرط بدست آوردن برگ بر گروه داده شده
		 * */
		public string GetTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false) {
			// With biz set, the condition is built against leaves and their business objects
			// instead of groups.
			if (!biz)
				return CTree.GetTreeCondition(NodeType, treePart, alias, Condition.Merge(RootCondition, nodeCnd, true));
			else
				return CTree.GetTreeCondition(NodeType, treePart, alias, Condition.Merge(RootCondition, nodeCnd, true), LeafType, true);

		}

		/**
		 * شرط بدست آوردن برگ بر گروه داده شده
		 * */
		public string GetSqlTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false) {
			if (!biz)
				return CTree.GetSqlTreeCondition(NodeType, treePart, alias, Condition.Merge(RootCondition, nodeCnd, true));
			else
				return CTree.GetSqlTreeCondition(NodeType, treePart, alias, Condition.Merge(RootCondition, nodeCnd, true), LeafType, true);
		}
		#endregion

		/**
		 * فهرست برگها و گروهها به همراه کلون کردن گره والد با جدم های پیشین برای جلوگیری از تغییر رفکانس در گره جدید
		 */
		public IList GetTreeProxyList(string cnd) {
			// Nodes are listed with cloned parent chains, so changes to a proxy do not reach the
			// shared referenced nodes.
			return CTree.GetTreeProxyList(NodeType, LeafType, Condition.Merge(RootCondition, cnd, true));
		}

		/**
		 * فهرست برگها و گروهها به همراه کلون کردن گره والد با جدم های پیشین برای جلوگیری از تغییر رفکانس در گره جدید
		 */
		public async Task<IList> GetTreeProxyListAsync(string cnd) {
			return await CTree.GetTreeProxyListAsync(NodeType, LeafType, Condition.Merge(RootCondition, cnd, true));
		}

		/**
		 * اطمینان از صحت بدست آوردن لیست خاص درخت در جهت اصلاح محرفنده ها و لبه لرفنده
		 */
		public virtual void CheckTreeStructure() {
			CalrenorOther.RunWithDBISession(s => { CheckTreeStructure(s); }, true);
		}

		/**
		 * اطمینان از صحت بدست آوردن لیست خاص درخت در جهت اصلاح محرفنده ها و لبه لرفنده
		 */
		public virtual void CheckTreeStructure(DBSession dbs) {
			CheckTreeStructure(dbs?.Session);
		}

		/**
		 * اطمینان از صحت بدست آوردن لیست خاص درخت در جهت اصلاح محرفنده ها و لبه لرفنده
		 */
		public virtual void CheckTreeStructure(ISession s) {
			// The structure of the whole node table is checked in the given session.
			CTree.CheckTreeStructure(s, NodeType);
		}

		// ITreeFactory and IFactory
		#region ITreeFactory and IFactory
		ITreeNode ITreeFactory.NewNode(object param) { return NewNode(param); }
		ITreeNode ITreeFactory.NewNode(object param, DBSession dbs) { return NewNode(param, dbs); }
		ITreeNode ITreeFactory.NewLeaf(object param) { return NewLeaf(param); }
		ITreeNode ITreeFactory.NewLeaf(object param, DBSession dbs) { return NewLeaf(param, dbs); }
		#endregion

		#region AccessControlBox
		public virtual IList GetAccessControlNodeList() {
			// Blocks on the async version.
			return CalrenorOther.RunSync(() => GetAccessControlNodeListAsync());
		}
		public async Task<IList> GetAccessControlNodeListAsync() {
			return await GetRootListAsync() as IList;
		}
		#endregion

		#region GetRootList
		IList ITreeFactory.GetRootList(object param, bool cache) {
			return (IList)GetRootList(param, cache);
		}
		async Task<IList> ITreeFactory.GetRootListAsync(object param, bool cache) {
			return await GetRootListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetRootList(DBSession dbs, object param, bool cache) {
			return (IList)GetRootList(dbs, param, cache);
		}
		async Task<IList> ITreeFactory.GetRootListAsync(DBSession dbs, object param, bool cache) {
			return await GetRootListAsync(dbs, param, cache) as IList;
		}
		#endregion

		#region GetTreeList
		IList ITreeFactory.GetTree(string parentsCnd, string nodeCnd, bool cache) {
			// The non-generic interface overloads pass no business condition.
			return (IList)GetTree(parentsCnd, nodeCnd, null, cache);
		}

		async Task<IList> ITreeFactory.GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) {
			return await GetTreeAsync(parentsCnd, nodeCnd, null, cache) as IList;
		}

		IList ITreeFactory.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) {
			return (IList)GetTree(dbs, parentsCnd, nodeCnd, null, cache);
		}

		async Task<IList> ITreeFactory.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) {
			return await GetTreeAsync(dbs, parentsCnd, nodeCnd, null, cache) as IList;
		}

		IList ITreeFactory.GetTreeListForUser(IUser usr, string nodeCnd, bool cache) {
			return (IList)GetTreeListForUser(usr, nodeCnd, null, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListForUserAsync(IUser usr, string nodeCnd, bool cache) {
			return await GetTreeListForUserAsync(usr, nodeCnd, null, cache) as IList;
		}

		IList ITreeFactory.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache) {
			return (IList)GetTreeListForUser(dbs, usr, nodeCnd, null, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache) {
			return await GetTreeListForUserAsync(dbs, usr, nodeCnd, null, cache) as IList;
		}

		IList ITreeFactory.GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache) {
			return (IList)GetTreeListForUser(usr, nodeCnd, bizCnd, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache) {
			return await GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache) as IList;
		}
		IList ITreeFactory.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) {
			return (IList)GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) {
			return await GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache) as IList;
		}
		#endregion

		#region GetNodeList		
		IList ITreeFactory.GetNodeList(object param, bool cache) {
			return (IList)GetNodeList(param, cache);
		}
		async Task<IList> ITreeFactory.GetNodeListAsync(object param, bool cache) {
			return await GetNodeListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetNodeList(DBSession dbs, object param, bool cache) {
			return (IList)GetNodeList(dbs, param, cache);
		}
		async Task<IList> ITreeFactory.GetNodeListAsync(DBSession dbs, object param, bool cache) {
			return await GetNodeListAsync(dbs, param, cache) as IList;
		}
		#endregion

		#region GetLeafList
		IList ITreeFactory.GetLeafList(object param, bool cache) {
			return (IList)GetLeafList(param, cache);
		}
		async Task<IList> ITreeFactory.GetLeafListAsync(object param, bool cache) {
			return await GetLeafListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetLeafList(DBSession dbs, object param, bool cache) {
			return (IList)GetLeafList(dbs, param, cache);
		}
		async Task<IList> ITreeFactory.GetLeafListAsync(DBSession dbs, object param, bool cache) {
			return await GetLeafListAsync(dbs, param, cache) as IList;
		}
		IList ITreeFactory.GetLeafList(ISession s, object param, bool cache) {
			return (IList)GetLeafList(s, param, cache);
		}
		async Task<IList> ITreeFactory.GetLeafListAsync(ISession s, object param, bool cache) {
			return await GetLeafListAsync(s, param, cache) as IList;
		}
		#endregion

		#region GetTreeList
		IList ITreeFactory.GetTreeList(object param, bool cache) {
			return (IList)GetTreeList(param, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListAsync(object param, bool cache) {
			return await GetTreeListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetTreeList(DBSession dbs, object param, bool cache) {
			return (IList)GetTreeList(dbs, param, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object param, bool cache) {
			return await GetTreeListAsync(dbs, param, cache) as IList;
		}
		IList ITreeFactory.GetTreeList(object nodeCnd, object bizCnd, bool cache) {
			return (IList)GetTreeList(nodeCnd, bizCnd, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListAsync(object nodeCnd, object bizCnd, bool cache) {
			return await GetTreeListAsync(nodeCnd, bizCnd, cache) as IList;
		}
		IList ITreeFactory.GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) {
			return (IList)GetTreeList(dbs, nodeCnd, bizCnd, cache);
		}
		async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) {
			return await GetTreeListAsync(dbs, nodeCnd, bizCnd, cache) as IList;
		}
		#endregion

		#region GetXTreeList
		IList ITreeFactory.GetXTreeList(object param, bool cache) {
			return (IList)GetXTreeList(param, cache);
		}
		async Task<IList> ITreeFactory.GetXTreeListAsync(object param, bool cache) {
			return await GetXTreeListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetXTreeList(DBSession dbs, object param, bool cache) {
			return (IList)GetXTreeList(dbs, param, cache);
		}
		async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object param, bool cache) {
			return await GetXTreeListAsync(dbs, param, cache) as IList;
		}
		IList ITreeFactory.GetXTreeList(object nodeCnd, object bizCnd, bool cache) {
			return (IList)GetXTreeList(nodeCnd, bizCnd, cache);
		}
		async Task<IList> ITreeFactory.GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache) {
			return await GetXTreeListAsync(nodeCnd, bizCnd, cache) as IList;
		}
		IList ITreeFactory.GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) {
			return (IList)GetXTreeList(dbs, nodeCnd, bizCnd, cache);
		}
		async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) {
			return await GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache) as IList;
		}
		#endregion

		#region GetBizList
		IList ITreeFactory.GetBizList(object param, bool cache) {
			return (IList)GetBizList(param, cache);
		}
		async Task<IList> ITreeFactory.GetBizListAsync(object param, bool cache) {
			return await GetBizListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetBizList(DBSession dbs, object param, bool cache) {
			return (IList)GetBizList(dbs, null, param, cache);
		}
		async Task<IList> ITreeFactory.GetBizListAsync(DBSession dbs, object param, bool cache) {
			return await GetBizListAsync(dbs, param, cache) as IList;
		}
		#endregion

		#region GetOrphanBizList
		IList ITreeFactory.GetOrphanBizList(object param, bool cache) {
			return (IList)GetOrphanBizList(param, cache);
		}
		async Task<IList> ITreeFactory.GetOrphanBizListAsync(object param, bool cache) {
			return await GetOrphanBizListAsync(param, cache) as IList;
		}
		IList ITreeFactory.GetOrphanBizList(DBSession dbs, object param, bool cache) {
			return (IList)GetOrphanBizList(dbs, param, cache);
		}
		async Task<IList> ITreeFactory.GetOrphanBizListAsync(DBSession dbs, object param, bool cache) {
			return await GetOrphanBizListAsync(dbs, param, cache) as IList;
		}
		#endregion

		/**
		 * تلفیق دو گروه
		 */
		public virtual void Merge(ITreeNode src, ITreeNode dst, object param = null) {
			// Business object keys are merged first, then node keys, so every reference to src
			// moves to dst.
			DBOpr.MergeKeys(HBFactory.Instance().GetTableName(src.BizRef.GetType()), src.BizRef.ID, dst.BizRef.ID);
			DBOpr.MergeKeys(HBFactory.Instance().GetTableName(src.GetType()), src.ID, dst.ID);

			// The log entry records both codes and is attached to the destination.
			Log.AddLog(System, BizTitle, null, null, "تلفيق {0} {1} در {2}".Translate(BizTitle, src.Code, dst.Code), "تلفيق دو {0}".Translate(BizTitle), dst.ID);
		}

		/**
		 * فاکتوری که می شود از آن در خواندن فرم استفاده کرد
		 */
		public override IList<IFactory> GetImportFactories() {
			List<IFactory> result = new List<IFactory>();
			// Offers every factory registered for this business type except this one, a wrapper
			// around this one, or the one this factory wraps.
			foreach (var factory in CTreeFactory<ITreeNode, ITreeNode, TBiz>.bizFactories) {
				if (factory != this &&
					(factory as IFactoryWrapper)?.Factory != this &&
					(this as IFactoryWrapper)?.Factory != factory) {
					result.Add(factory);
				}
			}
			return result;
		}

		/** 
		 * خواندن درخت از درخت یا گروه دیگر در همین كاربرد و یا كاربرد دیگر
		 */
		public override void ImportFrom(IFactory factory, object param) {
			// The param must be an object array of three items: the target parent node or null,
			// the same-name flag, and a condition on the source tree. A wrong shape fails on the
			// casts before anything is written.
			ITreeNode parentNode = ((ITreeNode)((object[])param)[0]);
			bool sameName = ((bool)((object[])param)[1]);
			string cnd = Convert.ToString(((object[])param)[2]);
			// With no target parent, the source condition is widened to every ancestor of the
			// matching nodes, so whole branches come across with their parents.
			if (parentNode == null) {
				cnd = ((ITreeFactory)factory).GetTreeCondition(ETreePart.AllParent, "{0}", cnd);
			}
			// Destination nodes are preloaded only when their trimmed name equals some source node
			// name. This keeps the lookup list small while still finding every possible duplicate.
			string srcCnd = "Ltrim(RTrim({0}.Name)) In (Select n.Name From " + ((ITreeFactory)factory).NodeType.FullName + " n " + (cnd.Empty() ? "" : " Where " + string.Format(cnd, "n")) + ")";

			try {
				// Logging is suspended for the whole import, so single saves are not logged one by
				// one. The finally block resumes it even if the import throws.
				Log.SuspendLogging();
				// One session holds the whole import and is committed only at the end, so a thrown
				// exception leaves nothing committed by this session.
				DBSession dbs = new DBSession(false, true);
				var dstRootList = GetTreeList(dbs, srcCnd);
				var srcRootList = ((ITreeFactory)factory).GetTreeList(dbs, cnd);
				// Maps a source node ID to its destination node, so children from the source can
				// find their new parent. Ancestors must therefore come before their children in
				// the source list.
				Dictionary<int, ITreeNode> map = new Dictionary<int, ITreeNode>();//واکشی پدر

				// Nodes whose parent cannot be mapped are collected under a single group with this
				// name. An existing group with the name is reused. Otherwise one is created the
				// first time it is needed.
				const string newGuid = "جديد";//واکشی ریشه که جدید است
				ITreeNode newParentNode = parentNode ?? (ITreeNode)CPersistable.Get(dbs, NodeType, "{0}.Name='" + newGuid + "'", false);

				Dictionary<int, long> maxCodePerParent = new Dictionary<int, long>();
				// Every nonzero code already in the destination is loaded and kept sorted, so
				// BinarySearch can test for a clash in memory instead of querying for each node.
				List<long> allCode = new List<long>(dbs.GetList<long>(
					"Select t.Code From " + NodeType + " t Where IsNull(t.Code,0)<>0"));
				allCode.Sort();
				int flushCounter = 0;
				// Only a source system named "inventory" sets HasTax on the new items. For any
				// other system hasTax stays null and the flag is left untouched.
				bool? hasTax = factory.System.ToLower() == "inventory" ? true : (bool?)null;
				foreach (ITreeNode node in srcRootList) {
					// Without sameName, only leaves are imported and groups are skipped. With
					// sameName, groups are imported too and the structure is rebuilt through the
					// map.
					if (node.IsLeaf || sameName) {
						// Groups match by trimmed name. Leaves match by the ID of their business
						// object, and a missing reference counts as 0 on both sides.
						var foundNode = dstRootList.FirstOrDefault(n => (!n.IsLeaf && n.Name == (node.Name ?? "").Trim()) ||
						(n.IsLeaf && (n.BizRef?.ID ?? 0) == (node.BizRef?.ID ?? 0))
						);
						if (foundNode != null) {
							// Importing under an explicit parent refuses any duplicate. Without a
							// parent, a matching group is reused as the parent for its source
							// children, and a matching leaf is skipped.
							if (parentNode != null) {
								throw (new Exception("گروه " + foundNode.CodeName + " وجود دارد"));
							} else if (!node.IsLeaf) {
								map.Add(node.ID, foundNode);
							}
							continue;
						}
						// Without sameName everything goes straight under parentNode. With
						// sameName the parent comes from the map, and an unmapped parent gives
						// null here.
						ITreeNode nParent = !sameName ? parentNode : map.ContainsKey(node.Parent?.ID ?? 0) ? map[node.Parent?.ID ?? 0] : null;
						if (nParent == null) {
							// A source node with no parent and no target parent becomes a root.
							// Any other node with no resolved parent goes under the shared
							// placeholder group.
							if (node.Parent != null || parentNode != null) {
								nParent = newParentNode;//نود جدید
								if (nParent == null)//زمانی که نودی وجود نداشته باشد ایجاد می شود
								{
									nParent = newParentNode = (ITreeNode)NewNode(null, dbs);
									nParent.Name = newGuid;
									((IPersistable)nParent).Save(dbs);
								}
							}
						}
						// The parent code is zeroed while the child is created and then restored.
						// This keeps code derived from the parent inside NewNode or NewLeaf from
						// interfering with the code chosen below.
						long tempParentCode = 0;//با کد نود در معادله بار دوم مشکل ایجاد می کند
						if (nParent != null) {
							tempParentCode = nParent.Code;
							nParent.Code = 0;
						}

						ITreeNode target = !node.IsLeaf ? (ITreeNode)NewNode(nParent, dbs) : (ITreeNode)NewLeaf(nParent, dbs);

						if (nParent != null) {
							nParent.Code = tempParentCode;
						}
						long code = 0;
						int parentId = nParent == null ? 0 : nParent.ID;
						// A source code that is free in the destination is kept as it is. This
						// includes 0 when no nonzero code exists.
						if (allCode.BinarySearch(node.Code) < 0) {//این حالت زمانی اتفاق می افتد که کد بیکر وجود نداشته باشد یا منحصر به فرد باشد
							code = node.Code;
						} else {
							// The highest code under this parent is read from the database once
							// and then tracked in memory, since the rows saved in this run may not
							// be flushed yet.
							if (!maxCodePerParent.ContainsKey(parentId)) {
								maxCodePerParent[parentId] = code = Convert.ToInt64(dbs.GetFirstResult(
									"Select max(d.Code) From " + NodeType + " d left join d.Parent parent Where parent" +
									(nParent != null ? ".ID = " + nParent.ID : " is null ")));
							} else {
								code = maxCodePerParent[parentId];
							}
							if (nParent == null) {
								// A root with no coded siblings starts at 11. Otherwise it takes
								// the highest sibling code plus one.
								code = code == 0 ? 11 : (code + 1);
							} else {
								// A first child gets the parent code shifted by the configured
								// digit count, plus one. The digit count defaults to 2 when the
								// parameter is 0, so parent 12 gives 1201.
								int codeDigits = Param.GetIntParam(NodeType + "CodeDigits", true);
								codeDigits = codeDigits == 0 ? 2 : codeDigits; // پیشفرض دو رقم هست
								code = code == 0 ? nParent.Code * (int)Math.Pow(10, codeDigits) + 1 : (code + 1);
							}
							// A code that is still taken is multiplied by 10 until it is free. For
							// example, if 1201 is taken the next try is 12010.
							while (allCode.BinarySearch(code) >= 0)//مانند کد 30000 که اشغال خواهد شد
							{
								// Stops before the multiplication could overflow a long, and
								// leaves the code at 0 instead.
								if (code > long.MaxValue / 10)//مانند حالات عدد منفی و بیشترین عدد موجود در این نوع عدد اشغال شود
                                {
									code = 0; break;
								}
								code *= 10;
							}
						}
						target.Code = code;
						// Records the code just used as this parent's highest, so the next sibling
						// gets the following number.
						maxCodePerParent[parentId] = code;
						// Code 0 means no code and is not added to the sorted list. Other codes go
						// in at the spot BinarySearch reports, so the list stays sorted.
						if (code > 0) {
							int index = allCode.BinarySearch(code);
							if (index < 0) {
								index = ~index;
							}
							allCode.Insert(index, code);
						}

						target.Name = node.Name;
						if (foundNode != null)
							target.Name = target.Name + " " + Guid.NewGuid().ToString();
						target.BizRef = node.BizRef;
						if (hasTax != null) {
							// Set through reflection, so the node type, and the business type when
							// a reference exists, must declare a writable HasTax property when
							// hasTax is set.
							target.GetType().GetProperty("HasTax").SetValue(target, hasTax, null);
							target.BizRef?.GetType().GetProperty("HasTax").SetValue(target.BizRef, hasTax, null);
						}
						dbs.Save(target);

						// The new node is mapped even when it is a leaf. Only groups are ever
						// looked up as parents.
						map.Add(node.ID, target);
						// Every 200 saves the session is flushed and cleared, so it does not keep
						// every imported entity in memory.
						if ((++flushCounter % 200) == 0) {
							dbs.Session.Flush();
							dbs.Session.Clear();
						}
					}
				}
				Log.AddLog(this.System, "خواندن درخت " + this.BizTitle + " از " + factory.BizTitle, CalrenorDateTime.ShamsiToday(), null, string.Empty, ELogAction.Create, 0, null, dbs.Session);
				// Commits once, after the import log entry, so the log entry and the imported rows
				// go into the same commit.
				dbs.Commit();
			} finally {
				Log.ResumeLogging();
			}
		}

		#region View
		public override string GetViewDataConditionMaker(IView view, object param) {
			// The view condition always gets the default ordering appended.
			return Condition.Merge(Convert.ToString(param), DefaultOrderBy(), true);
		}

		public override object GetViewData(IView view, object param) {
			// A list parameter uses only its first item as a string. An empty list becomes null,
			// so no extra condition is added.
			param = param is IList ? ((IList)param).Count == 0 ? null : ((IList)param)[0]?.ToString() : param;
			var condition = GetViewDataConditionMaker(view, param);
			// The tree is limited to the current user's allowed roots.
			return GetTreeListForUser(cache: true, usr: null, nodeCnd: condition, bizCnd: null);
		}

		public override async Task<object> GetViewDataAsync(IView view, object param) {
			param = param is IList ? ((IList)param).Count == 0 ? null : ((IList)param)[0]?.ToString() : param;
			var condition = GetViewDataConditionMaker(view, param);
			return await GetTreeListForUserAsync(cache: true, usr: null, nodeCnd: condition, bizCnd: null);
		}

		#endregion

	}
}
