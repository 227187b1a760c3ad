/*
 * Adapts a tree factory of nodes, leaves and business objects by holding one wrapped instance and
 * forwarding nearly every property, list query, constructor call and code lookup to it. Subclasses
 * change behaviour by overriding the virtual members, but non-virtual public members and most
 * explicit interface implementations call the wrapped factory directly and so skip those
 * overrides. The class's own logic is view set-up. InitView binds a view to the wrapper, hooks its
 * refresh to GetViewData, and may run a row count that switches list views into query-on-search
 * mode. The wrapped reference, fixed in the constructor, is the only state kept here.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using Solvorio.Common;
using NHibernate;

namespace Solvorio.Tree
{
	#region [ CTreeFactoryWrapper ]

	/// <summary>
	/// Most list and constructor members come in two forms: a generic one returning TNode, TLeaf or
	/// TBiz, and a non-generic ITreeFactory or IFactory one returning object or IList. Both forms
	/// end at the same wrapped factory.
	/// </summary>
	public abstract class CTreeFactoryWrapper<TNode, TLeaf, TBiz>
	: ITreeFactory<TNode, TLeaf, TBiz>, ITreeFactoryWrapper, IFactoryWrapper
		where TNode : ITreeNode
		where TLeaf : ITreeNode
	{
		#region [ Properties ]

		/// <summary>
		/// The wrapped factory, assigned once in the constructor. Every forwarding member reads it,
		/// and nothing here replaces it later.
		/// </summary>
		protected ITreeFactory<TNode, TLeaf, TBiz> Factory { get; }
		/// <summary>
		/// Exposes the same wrapped instance through IFactoryWrapper, typed as the base IFactory,
		/// so code holding only that interface can reach past the wrapper.
		/// </summary>
		IFactory IFactoryWrapper.Factory => Factory;

		#endregion

		#region [ Constructors ]

		/// <summary>
		/// The factory must not be null. It is stored without a check, so a null one only shows up
		/// as a NullReferenceException on the first forwarded call.
		/// </summary>
		public CTreeFactoryWrapper(ITreeFactory<TNode, TLeaf, TBiz> factory) { Factory = factory; }
		/// <summary>
		/// Asks the wrapped factory through ITreeFactory, so the tags reported are exactly those of
		/// the wrapped instance; the wrapper adds none of its own.
		/// </summary>
		public bool HasTag<T>() => ((ITreeFactory)Factory).HasTag<T>();

		#endregion

		#region [ ITreeFactory Implementations ]

		#region Dedicated/IFactory Implementations

		/// <summary>
		/// Unlike the read-only members around it, this setter writes through to the wrapped
		/// factory. A new root name is therefore seen by every other holder of that same factory
		/// instance.
		/// </summary>
		public string RootName { get => Factory.RootName; set => Factory.RootName = value; }
		/// <summary>
		/// Each virtual property here forwards to the wrapped factory. A subclass overrides one to
		/// present a different value without changing the wrapped instance.
		/// </summary>
		public virtual string System => Factory.System;
		public virtual Type BizType => Factory.BizType;
		public virtual string TableName => Factory.TableName;
		public virtual string BizTableName => Factory.BizTableName;

		/// <summary>
		/// The Allow flags are read from the wrapped factory. Overriding one changes only what
		/// callers of this wrapper see, for example returning false from AllowDelete while the
		/// wrapped factory still allows deletion.
		/// </summary>
		public virtual bool AllowInsert => Factory.AllowInsert;
		public virtual bool AllowEdit => Factory.AllowEdit;
		public virtual bool AllowMerge => Factory.AllowMerge;
		public virtual bool AllowDelete => Factory.AllowDelete;

		public virtual string ManagerTitle => Factory.ManagerTitle;
		public virtual string NewRootTitle => Factory.NewRootTitle;
		public virtual string NewNodeTitle => Factory.NewNodeTitle;
		public virtual string NewBizTitle => Factory.NewBizTitle;

		/// <summary>
		/// The public GetBiz overloads return object, while the explicit IFactory&lt;TBiz&gt; forms
		/// below return TBiz. All of them go through the IFactory&lt;TBiz&gt; cast to the same
		/// wrapped call, so the object result is that TBiz value, boxed if TBiz is a value type.
		/// </summary>
		public object GetBiz(object param) => ((IFactory<TBiz>)Factory).GetBiz(param);
		public object GetBiz(DBSession dbs, object param) => ((IFactory<TBiz>)Factory).GetBiz(dbs, param);
		public object GetBiz(ISession s, object param) => ((IFactory<TBiz>)Factory).GetBiz(s, param);
		TBiz IFactory<TBiz>.GetBiz(object param) => ((IFactory<TBiz>)Factory).GetBiz(param);
		TBiz IFactory<TBiz>.GetBiz(DBSession dbs, object param) => ((IFactory<TBiz>)Factory).GetBiz(dbs, param);
		TBiz IFactory<TBiz>.GetBiz(ISession s, object param) => ((IFactory<TBiz>)Factory).GetBiz(s, param);
		object IFactory.GetBiz(DBSession dbs, object param) => ((IFactory<TBiz>)Factory).GetBiz(dbs, param);
		/// <summary>
		/// NewBiz with a session is virtual, but the explicit IFactory.NewBiz(param, dbs) below
		/// forwards straight to the wrapped factory. An override here is not used by callers
		/// holding this object as IFactory.
		/// </summary>
		public virtual TBiz NewBiz(object param, DBSession dbs) => ((IFactory<TBiz>)Factory).NewBiz(param, dbs);
		public TBiz NewBiz(object param) => ((IFactory<TBiz>)Factory).NewBiz(param);
		object IFactory.GetBiz(object param) => ((IFactory<TBiz>)Factory).GetBiz(param);
		object IFactory.NewBiz(object param, DBSession dbs) => ((IFactory<TBiz>)Factory).NewBiz(param, dbs);
		object IFactory.NewBiz(object param) => ((IFactory<TBiz>)Factory).NewBiz(param);

		public virtual string BizTitle => Factory.BizTitle;
		public virtual string BizPluralTitle => Factory.BizPluralTitle;
		public virtual Image BizImage => Factory.BizImage;

		/// <summary>
		/// Not virtual: the condition always comes from the wrapped factory, even when a subclass
		/// overrides GetViewData.
		/// </summary>
		public string GetViewDataConditionMaker(IView view, object param) => Factory.GetViewDataConditionMaker(view, param);
		public virtual object GetViewData(IView view, object param) => Factory.GetViewData(view, param);
		/// <summary>
		/// Because the forward is an async method, any exception thrown by the wrapped call, even
		/// synchronously, is carried by the returned task and surfaces when it is awaited. The same
		/// holds for every async forward below.
		/// </summary>
		public virtual async Task<object> GetViewDataAsync(IView view, object param) => await Factory.GetViewDataAsync(view, param);

		/// <summary>
		/// Sets the view's Factory to this wrapper rather than to the wrapped factory. Calls the
		/// view later makes on its Factory therefore run through the wrapper and any subclass
		/// overrides.
		/// </summary>
		public virtual void InitView(IView view) => view.Factory = this;
		/// <summary>
		/// Row-count threshold used by InitView. With the default 1000, a count of 1000 leaves
		/// QueryOnSearch false and 1001 sets it true. A subclass returning null skips the count
		/// query entirely, so list views keep QueryOnSearch false.
		/// </summary>
		public virtual long? QueryOnSearchMinCount => 1000L;

		/// <summary>
		/// Steps run in order: the virtual single-argument InitView, then the refresh wiring, then
		/// the QueryOnSearch default and its optional recount. A param that is not a ViewDataParam
		/// leaves dataParam null; it is then passed unchanged as the refresh condition, and
		/// query-on-search stays off.
		/// </summary>
		public virtual void InitView(IView view, object param)
		{
			InitView(view);
			var dataParam = param as ViewDataParam;
			if (view is IDataView)
			{
				// The lambda reads the condition at each refresh, not at subscription time, and
				// calls the virtual GetViewData, so subclass overrides apply. When dataParam is
				// null or GetCondition returns null, the raw param is passed instead. Nothing here
				// unsubscribes the handler, so a second InitView on the same view adds a second
				// one.
				if (dataParam?.SuppressBeforeRefresh != true) // useful to prevent duplicate refresh in different forms (wizard) that have different master data.
					(view as IDataView).BeforeRefresh += (s, e) => (view as IDataView).DataSource = GetViewData(view, dataParam?.GetCondition(view) ?? param);
			}
			// Every list view starts with QueryOnSearch off; only the count below can turn it back
			// on.
			if (view is IListView)
				(view as IListView).QueryOnSearch = false;

			// Entered only when param is a ViewDataParam whose QueryOnSearch is true; a null
			// dataParam counts as false.
			if (dataParam?.QueryOnSearch ?? false)
			{
				// The count runs only for list views and only while a threshold is set.
				if (QueryOnSearchMinCount != null && view is IListView)
				{
					// The condition is a format string with {0} as the alias, filled with "o" to
					// match the query's alias. Literal braces in it must be doubled, or
					// string.Format throws FormatException. Example: "{0}.Parent is null" becomes
					// " Where o.Parent is null". When Empty() reports it empty, no Where clause is
					// added and every row is counted.
					var wh = dataParam?.GetCondition(view) ?? Convert.ToString(param);
					if (!wh.Empty())
						wh = " Where " + string.Format(wh, "o");
					// The node type is named through Type.ToString(), which gives its
					// namespace-qualified name, so this counts nodes of NodeType whatever the view
					// lists. A null ISession is passed, and a null result converts to 0, which
					// leaves QueryOnSearch false.
					var count = Convert.ToInt64(DBSession.GetFirstResult((ISession)null, "Select Count(o.ID) From " + NodeType + " o " + wh));
					(view as IListView).QueryOnSearch = count > QueryOnSearchMinCount;
				}
			}

		}

		/// <summary>
		/// Both the import sources and the import itself belong to the wrapped factory; the wrapper
		/// passes the list through unchanged.
		/// </summary>
		public virtual IList<IFactory> GetImportFactories() => Factory.GetImportFactories();
		public virtual void ImportFrom(IFactory factory, object param) => Factory.ImportFrom(factory, param);

		/// <summary>
		/// True when fac is not a wrapper. When it is, true only if this wrapper's runtime type
		/// strictly derives from fac's, since IsSubclassOf is false for the same type. Example: two
		/// instances of one wrapper class give false, while a subclass of fac's wrapper class gives
		/// true. fac must not be null, because fac.GetType() is evaluated first.
		/// </summary>
		public bool CanInjectOn(IFactory fac) => GetType().IsSubclassOf(fac.GetType()) || !(fac is IFactoryWrapper);

		/// <summary>
		/// Reports and Test go to the wrapped factory; Test is not virtual, so it cannot be
		/// redirected by a subclass.
		/// </summary>
		public virtual CReport2 Report(FactoryReportParam param) => Factory.Report(param);
		public void Test() => Factory.Test();

		/// <summary>
		/// Unlike most explicit members in this class, this one calls the virtual GetView. A
		/// subclass override is therefore used by callers holding the wrapper as IViewFactory.
		/// </summary>
		object IViewFactory.GetView(object param, EViewAction action) => GetView(param, action);
		public virtual object GetView(object param, EViewAction action) => Factory.GetView(param, action);

		#endregion

		/// <summary>
		/// Runs the check inside a session opened by CalrenorOther and passes that session on, through
		/// the virtual ISession overload.
		/// </summary>
		public virtual void CheckTreeStructure() => CalrenorOther.RunWithDBISession(s => CheckTreeStructure(s), true);
		/// <summary>
		/// A null dbs passes a null session on, the same as calling the ISession overload with
		/// null.
		/// </summary>
		public virtual void CheckTreeStructure(DBSession dbs) => CheckTreeStructure(dbs?.Session);
		/// <summary>
		/// All three overloads end here, so overriding this one changes every path into the check.
		/// The wrapped factory is reached through ITreeFactory.
		/// </summary>
		public virtual void CheckTreeStructure(ISession s) => ((ITreeFactory)Factory).CheckTreeStructure(s);

		public virtual bool AllowNewRoot => Factory.AllowNewRoot;
		/// <summary>
		/// The wrapper hands back the wrapped factory's delegate object itself, so overriding
		/// returns a different predicate rather than a different answer for one node.
		/// </summary>
		public virtual Func<ITreeNode, bool> AllowNewChildNode => Factory.AllowNewChildNode;
		public virtual Func<ITreeNode, bool> AllowNewChildBiz => Factory.AllowNewChildBiz;
		public virtual bool AllowMove => Factory.AllowMove;

		public virtual string OrderParam => Factory.OrderParam;
		/// <summary>
		/// The alias defaults to the placeholder "{0}", the same form InitView fills with
		/// string.Format, and is handed to the wrapped factory unchanged.
		/// </summary>
		public virtual string DefaultOrderBy(string alias = "{0}") => ((ITreeFactory)Factory).DefaultOrderBy(alias);

		/// <summary>
		/// Per-user root and default IDs are read and written on the wrapped factory. A null usr is
		/// passed through as given, leaving its meaning to that factory.
		/// </summary>
		public virtual string GetUserRootIDs(IUser usr = null) => ((ITreeFactory)Factory).GetUserRootIDs(usr);
		public virtual void SetUserRootIDs(string value, IUser usr = null) => ((ITreeFactory)Factory).SetUserRootIDs(value, usr);

		public virtual string GetUserDefaultID(IUser usr = null) => ((ITreeFactory)Factory).GetUserDefaultID(usr);
		public virtual void SetUserDefaultID(string value, IUser usr = null) => ((ITreeFactory)Factory).SetUserDefaultID(value, usr);

		public virtual bool CanLimitUsers(IUser usr = null) => ((ITreeFactory)Factory).CanLimitUsers(usr);
		public virtual bool UserLimited(IUser usr = null) => ((ITreeFactory)Factory).UserLimited(usr);

		/// <summary>
		/// GetUserCondition and GetSqlUserCondition take the same arguments, including the "{0}"
		/// alias default and the biz and not flags. They differ only in which wrapped member builds
		/// the text.
		/// </summary>
		public virtual string GetUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false) => ((ITreeFactory)Factory).GetUserCondition(alias, usr, biz, not);
		public virtual string GetSqlUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false) => ((ITreeFactory)Factory).GetSqlUserCondition(alias, usr, biz, not);

		/// <summary>
		/// NodeType also names the table in InitView's count query, so overriding it here changes
		/// that query as well as what callers see.
		/// </summary>
		public virtual Type NodeType => Factory.NodeType;
		public virtual Type LeafType => Factory.LeafType;
		public virtual ITreeNode RootNode => Factory.RootNode;
		/// <summary>
		/// Not virtual, unlike its neighbours: the root condition always comes from the wrapped
		/// factory.
		/// </summary>
		public string RootCondition => Factory.RootCondition;
		public virtual string RootTitle => Factory.RootTitle;
		public virtual string NodeTitle => Factory.NodeTitle;
		public virtual Image NodeImage => Factory.NodeImage;
		/// <summary>
		/// UseCode, AssignNewCode and CodeMaxLen come from the wrapped factory. They can be
		/// overridden independently of GetNewCode below.
		/// </summary>
		public virtual bool UseCode => Factory.UseCode;
		public virtual bool AssignNewCode => Factory.AssignNewCode;
		public virtual int CodeMaxLen => Factory.CodeMaxLen;
		public virtual string JoinFetch => Factory.JoinFetch;

		/// <summary>
		/// Casts TNode to ITreeNode. The constraint on TNode guarantees the cast, and a null result
		/// stays null.
		/// </summary>
		ITreeNode ITreeFactory.NewNode(object param) => (ITreeNode)Factory.NewNode(param);
		/// <summary>
		/// Only the session overloads of NewNode and NewLeaf are virtual. The param-only forms
		/// forward directly and do not route through them.
		/// </summary>
		public virtual TNode NewNode(object param, DBSession dbs) => Factory.NewNode(param, dbs);
		public TLeaf NewLeaf(object param) => Factory.NewLeaf(param);
		public virtual TLeaf NewLeaf(object param, DBSession dbs) => Factory.NewLeaf(param, dbs);

		/// <summary>
		/// The param-only root list forms are not virtual; the DBSession forms are.
		/// </summary>
		public IList<TNode> GetRootList(object param = null, bool cache = true) => Factory.GetRootList(param, cache);
		public async Task<IList<TNode>> GetRootListAsyc(object param = null, bool cache = true) => await Factory.GetRootListAsync(param, cache);
		public virtual IList<TNode> GetRootList(DBSession dbs, object param = null, bool cache = true) => Factory.GetRootList(dbs, param, cache);
		public virtual async Task<IList<TNode>> GetRootListAsync(DBSession dbs, object param = null, bool cache = true) => await Factory.GetRootListAsync(dbs, param, cache);
		/// <summary>
		/// Explicit ITreeFactory&lt;TNode, TLeaf, TBiz&gt; forms call the wrapped factory directly.
		/// An override of the DBSession overloads above is not used by callers holding this object
		/// through that interface, and the same pattern repeats for every explicit block below.
		/// </summary>
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetRootList(object param, bool cache) => Factory.GetRootList(param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetRootListAsync(object param, bool cache) => await Factory.GetRootListAsync(param, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetRootList(DBSession dbs, object param, bool cache) => Factory.GetRootList(dbs, param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetRootListAsync(DBSession dbs, object param, bool cache) => await Factory.GetRootListAsync(dbs, param, cache);

		/// <summary>
		/// This GetTree family also takes a business condition; the one further down takes only
		/// parent and node conditions. A call with a bool in third place, such as GetTree(p, n,
		/// false), binds to the shorter family.
		/// </summary>
		public IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true) => Factory.GetTree(parentsCnd, nodeCnd, bizCnd, cache);
		public async Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, string bizCnd = null, bool cache = true) => await Factory.GetTreeAsync(parentsCnd, nodeCnd, bizCnd, cache);

		public virtual IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, string bizCnd = null, bool cache = true) => Factory.GetTree(dbs, parentsCnd, nodeCnd, bizCnd, cache);
		public virtual async Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, string bizCnd = null, bool cache = true) => await Factory.GetTreeAsync(dbs, parentsCnd, nodeCnd, bizCnd, cache);

		/// <summary>
		/// The user and both conditions are passed unchanged; any filtering by user happens in the
		/// wrapped factory.
		/// </summary>
		public IList<TNode> GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache) => Factory.GetTreeListForUser(usr, nodeCnd, bizCnd, cache);
		public async Task<IList<TNode>> GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache) => await Factory.GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache);
		public virtual IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => Factory.GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache);
		public virtual async Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => await Factory.GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache) => Factory.GetTreeListForUser(usr, nodeCnd, bizCnd, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache) => await Factory.GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => Factory.GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => await Factory.GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache);

		/// <summary>
		/// Node lists have non-virtual param-only forms and virtual DBSession forms, all forwarding
		/// unchanged.
		/// </summary>
		public IList<TNode> GetNodeList(object param, bool cache) => Factory.GetNodeList(param, cache);
		public async Task<IList<TNode>> GetNodeListAsync(object param, bool cache) => await Factory.GetNodeListAsync(param, cache);
		public virtual IList<TNode> GetNodeList(DBSession dbs, object param, bool cache) => Factory.GetNodeList(dbs, param, cache);
		public virtual async Task<IList<TNode>> GetNodeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetNodeListAsync(dbs, param, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetNodeList(object param, bool cache) => Factory.GetNodeList(param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetNodeListAsync(object param, bool cache) => await Factory.GetNodeListAsync(param, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetNodeList(DBSession dbs, object param, bool cache) => Factory.GetNodeList(dbs, param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetNodeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetNodeListAsync(dbs, param, cache);

		public IList<TLeaf> GetLeafList(object param, bool cache) => Factory.GetLeafList(param, cache);
		public async Task<IList<TLeaf>> GetLeafListAsync(object param, bool cache) => await Factory.GetLeafListAsync(param, cache);
		public virtual IList<TLeaf> GetLeafList(DBSession dbs, object param, bool cache) => Factory.GetLeafList(dbs, param, cache);
		public virtual async Task<IList<TLeaf>> GetLeafListAsync(DBSession dbs, object param, bool cache) => await Factory.GetLeafListAsync(dbs, param, cache);
		/// <summary>
		/// Among the tree list families, only the leaf list also takes an ISession, and that
		/// overload is virtual like the DBSession one.
		/// </summary>
		public virtual IList<TLeaf> GetLeafList(ISession s, object param, bool cache) => Factory.GetLeafList(s, param, cache);
		public virtual async Task<IList<TLeaf>> GetLeafListAsync(ISession s, object param, bool cache) => await Factory.GetLeafListAsync(s, param, cache);
		IList<TLeaf> ITreeFactory<TNode, TLeaf, TBiz>.GetLeafList(object param, bool cache) => Factory.GetLeafList(param, cache);
		async Task<IList<TLeaf>> ITreeFactory<TNode, TLeaf, TBiz>.GetLeafListAsync(object param, bool cache) => await Factory.GetLeafListAsync(param, cache);
		IList<TLeaf> ITreeFactory<TNode, TLeaf, TBiz>.GetLeafList(DBSession dbs, object param, bool cache) => Factory.GetLeafList(dbs, param, cache);
		async Task<IList<TLeaf>> ITreeFactory<TNode, TLeaf, TBiz>.GetLeafListAsync(DBSession dbs, object param, bool cache) => await Factory.GetLeafListAsync(dbs, param, cache);
		IList<TLeaf> ITreeFactory<TNode, TLeaf, TBiz>.GetLeafList(ISession s, object param, bool cache) => Factory.GetLeafList(s, param, cache);
		async Task<IList<TLeaf>> ITreeFactory<TNode, TLeaf, TBiz>.GetLeafListAsync(ISession s, object param, bool cache) => await Factory.GetLeafListAsync(s, param, cache);

		/// <summary>
		/// Overload choice follows the arguments: GetTreeList(param, cache) binds here, while
		/// GetTreeList(nodeCnd, bizCnd, cache) binds to the node-and-business family further down.
		/// </summary>
		public IList<TNode> GetTreeList(object param, bool cache) => Factory.GetTreeList(param, cache);
		public async Task<IList<TNode>> GetTreeListAsync(object param, bool cache) => await Factory.GetTreeListAsync(param, cache);
		public virtual IList<TNode> GetTreeList(DBSession dbs, object param, bool cache) => Factory.GetTreeList(dbs, param, cache);
		public virtual async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetTreeListAsync(dbs, param, cache);

		/// <summary>
		/// The XTree lists mirror the tree lists overload for overload and forward to the wrapped
		/// factory's XTree members.
		/// </summary>
		public IList<TNode> GetXTreeList(object param, bool cache) => Factory.GetXTreeList(param, cache);
		public async Task<IList<TNode>> GetXTreeListAsync(object param, bool cache) => await Factory.GetXTreeListAsync(param, cache);
		public virtual IList<TNode> GetXTreeList(DBSession dbs, object param, bool cache) => Factory.GetXTreeList(dbs, param, cache);
		public virtual async Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetXTreeListAsync(dbs, param, cache);

		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeList(object param, bool cache) => Factory.GetTreeList(param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListAsync(object param, bool cache) => await Factory.GetTreeListAsync(param, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeList(DBSession dbs, object param, bool cache) => Factory.GetTreeList(dbs, param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetTreeListAsync(dbs, param, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetXTreeList(DBSession dbs, object param, bool cache) => Factory.GetXTreeList(dbs, param, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetXTreeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetXTreeListAsync(dbs, param, cache);

		/// <summary>
		/// Node and business conditions are typed object and passed through unchanged; the forms
		/// they may take are set by the wrapped factory.
		/// </summary>
		public IList<TNode> GetTreeList(object nodeCnd, object bizCnd, bool cache) => Factory.GetTreeList(nodeCnd, bizCnd, cache);
		public async Task<IList<TNode>> GetTreeListAsync(object nodeCnd, object bizCnd, bool cache) => await Factory.GetTreeListAsync(nodeCnd, bizCnd, cache);
		public virtual IList<TNode> GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Factory.GetTreeList(dbs, nodeCnd, bizCnd, cache);
		public virtual async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => await Factory.GetTreeListAsync(dbs, nodeCnd, bizCnd, cache);
		public IList<TNode> GetXTreeList(object nodeCnd, object bizCnd, bool cache) => Factory.GetXTreeList(nodeCnd, bizCnd, cache);
		public async Task<IList<TNode>> GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache) => await Factory.GetXTreeListAsync(nodeCnd, bizCnd, cache);
		public virtual IList<TNode> GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Factory.GetXTreeList(dbs, nodeCnd, bizCnd, cache);
		public virtual async Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => await Factory.GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache);

		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeList(object nodeCnd, object bizCnd, bool cache) => Factory.GetTreeList(nodeCnd, bizCnd, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListAsync(object nodeCnd, object bizCnd, bool cache) => await Factory.GetTreeListAsync(nodeCnd, bizCnd, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Factory.GetTreeList(dbs, nodeCnd, bizCnd, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => await Factory.GetTreeListAsync(dbs, nodeCnd, bizCnd, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetXTreeList(object nodeCnd, object bizCnd, bool cache) => Factory.GetXTreeList(nodeCnd, bizCnd, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache) => await Factory.GetXTreeListAsync(nodeCnd, bizCnd, cache);
		IList<TNode> ITreeFactory<TNode, TLeaf, TBiz>.GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => Factory.GetXTreeList(dbs, nodeCnd, bizCnd, cache);
		async Task<IList<TNode>> ITreeFactory<TNode, TLeaf, TBiz>.GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => await Factory.GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache);

		/// <summary>
		/// GetBizList(cnd, true) binds to this (object, bool) form, since true matches bool
		/// exactly. The (object, object, bool) form below would need to box it.
		/// </summary>
		public IList<TBiz> GetBizList(object bizCnd, bool cache) => Factory.GetBizList(bizCnd, cache);
		public async Task<IList<TBiz>> GetBizListAsync(object bizCnd, bool cache) => await Factory.GetBizListAsync(bizCnd, cache);
		public virtual IList<TBiz> GetBizList(DBSession dbs, object bizCnd, bool cache) => Factory.GetBizList(dbs, bizCnd, cache);
		public virtual async Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object bizCnd, bool cache) => await Factory.GetBizListAsync(dbs, bizCnd, cache);
		IList<TBiz> ITreeFactory<TNode, TLeaf, TBiz>.GetBizList(object bizCnd, bool cache) => Factory.GetBizList(bizCnd, cache);
		async Task<IList<TBiz>> ITreeFactory<TNode, TLeaf, TBiz>.GetBizListAsync(object bizCnd, bool cache) => await Factory.GetBizListAsync(bizCnd, cache);
		IList<TBiz> ITreeFactory<TNode, TLeaf, TBiz>.GetBizList(DBSession dbs, object bizCnd, bool cache) => Factory.GetBizList(dbs, bizCnd, cache);
		async Task<IList<TBiz>> ITreeFactory<TNode, TLeaf, TBiz>.GetBizListAsync(DBSession dbs, object bizCnd, bool cache) => await Factory.GetBizListAsync(dbs, bizCnd, cache);

		/// <summary>
		/// Orphan business lists forward the same way; param is not interpreted here.
		/// </summary>
		public IList<TBiz> GetOrphanBizList(object param, bool cache) => Factory.GetOrphanBizList(param, cache);
		public async Task<IList<TBiz>> GetOrphanBizListAsync(object param, bool cache) => await Factory.GetOrphanBizListAsync(param, cache);
		public virtual IList<TBiz> GetOrphanBizList(DBSession dbs, object param, bool cache) => Factory.GetOrphanBizList(dbs, param, cache);
		public virtual async Task<IList<TBiz>> GetOrphanBizListAsync(DBSession dbs, object param, bool cache) => await Factory.GetOrphanBizListAsync(dbs, param, cache);
		IList<TBiz> ITreeFactory<TNode, TLeaf, TBiz>.GetOrphanBizList(object param, bool cache) => Factory.GetOrphanBizList(param, cache);
		async Task<IList<TBiz>> ITreeFactory<TNode, TLeaf, TBiz>.GetOrphanBizListAsync(object param, bool cache) => await Factory.GetOrphanBizListAsync(param, cache);
		IList<TBiz> ITreeFactory<TNode, TLeaf, TBiz>.GetOrphanBizList(DBSession dbs, object param, bool cache) => Factory.GetOrphanBizList(dbs, param, cache);
		async Task<IList<TBiz>> ITreeFactory<TNode, TLeaf, TBiz>.GetOrphanBizListAsync(DBSession dbs, object param, bool cache) => await Factory.GetOrphanBizListAsync(dbs, param, cache);

		/// <summary>
		/// Business lists filtered by both a node and a business condition. Here cache defaults to
		/// true, unlike the single-condition GetBizList above, which requires it.
		/// </summary>
		public virtual IList<TBiz> GetBizList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) => Factory.GetBizList(dbs, nodeCnd, bizCnd, cache);
		public virtual async Task<IList<TBiz>> GetBizListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) => await Factory.GetBizListAsync(dbs, nodeCnd, bizCnd, cache);
		public IList<TBiz> GetBizList(object nodeCnd, object bizCnd, bool cache = true) => Factory.GetBizList(nodeCnd, bizCnd, cache);
		public async Task<IList<TBiz>> GetBizListAsync(object nodeCnd, object bizCnd, bool cache = true) => await Factory.GetBizListAsync(nodeCnd, bizCnd, cache);

		public TNode NewNode(object param) => Factory.NewNode(param);
		/// <summary>
		/// These explicit ITreeFactory constructors cast the generic result to ITreeNode, which the
		/// TNode and TLeaf constraints make always succeed.
		/// </summary>
		ITreeNode ITreeFactory.NewNode(object param, DBSession dbs) => (ITreeNode)Factory.NewNode(param, dbs);
		ITreeNode ITreeFactory.NewLeaf(object param) => (ITreeNode)Factory.NewLeaf(param);
		ITreeNode ITreeFactory.NewLeaf(object param, DBSession dbs) => (ITreeNode)Factory.NewLeaf(param, dbs);

		/// <summary>
		/// The session-less GetNewCode forwards directly rather than through the virtual session
		/// overload, so overriding the latter leaves this form unchanged.
		/// </summary>
		public long GetNewCode(ITreeNode child, ITreeNode parent) => ((ITreeFactory)Factory).GetNewCode(child, parent);
		public virtual long GetNewCode(ITreeNode child, ITreeNode parent, DBSession dbs) => ((ITreeFactory)Factory).GetNewCode(child, parent, dbs);

		/// <summary>
		/// Access-control nodes come back as a non-generic IList straight from the wrapped factory.
		/// </summary>
		public virtual IList GetAccessControlNodeList() => Factory.GetAccessControlNodeList();
		public virtual async Task<IList> GetAccessControlNodeListAsync() => await Factory.GetAccessControlNodeListAsync();

		/// <summary>
		/// Each non-generic ITreeFactory form casts the wrapped factory to ITreeFactory and returns
		/// its untyped IList, without converting items to TNode.
		/// </summary>
		IList ITreeFactory.GetRootList(object param, bool cache) => ((ITreeFactory)Factory).GetRootList(param, cache);
		async Task<IList> ITreeFactory.GetRootListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetRootListAsync(param, cache);
		IList ITreeFactory.GetRootList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetRootList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetRootListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetRootListAsync(dbs, param, cache);

		public IList<TNode> GetTree(string parentsCnd, string nodeCnd = null, bool cache = true) => Factory.GetTree(parentsCnd, nodeCnd, cache);
		public async Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd = null, bool cache = true) => await Factory.GetTreeAsync(parentsCnd, nodeCnd, cache);
		public virtual IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true) => Factory.GetTree(dbs, parentsCnd, nodeCnd, cache);
		public virtual async Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true) => await Factory.GetTreeAsync(dbs, parentsCnd, nodeCnd, cache);

		/// <summary>
		/// Public but non-generic: returns IList and defaults usr to null, which is passed on
		/// unchanged.
		/// </summary>
		public IList GetTreeListForUser(IUser usr = null, string nodeCnd = null, bool cache = true) => ((ITreeFactory)Factory).GetTreeListForUser(usr, nodeCnd, cache);
		public async Task<IList> GetTreeListForUserAsync(IUser usr = null, string nodeCnd = null, bool cache = true) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(usr, nodeCnd, cache);
		public virtual IList GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd = null, bool cache = true) => ((ITreeFactory)Factory).GetTreeListForUser(dbs, usr, nodeCnd, cache);
		public virtual async Task<IList> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd = null, bool cache = true) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(dbs, usr, nodeCnd, cache);

		IList ITreeFactory.GetTree(string parentsCnd, string nodeCnd, bool cache) => ((ITreeFactory)Factory).GetTree(parentsCnd, nodeCnd, cache);
		async Task<IList> ITreeFactory.GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeAsync(parentsCnd, nodeCnd, cache);
		IList ITreeFactory.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => ((ITreeFactory)Factory).GetTree(dbs, parentsCnd, nodeCnd, cache);
		async Task<IList> ITreeFactory.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeAsync(dbs, parentsCnd, nodeCnd, cache);

		IList ITreeFactory.GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache) => ((ITreeFactory)Factory).GetTreeListForUser(usr, nodeCnd, bizCnd, cache);
		async Task<IList> ITreeFactory.GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache);
		IList ITreeFactory.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => ((ITreeFactory)Factory).GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache);
		async Task<IList> ITreeFactory.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache);

		IList ITreeFactory.GetNodeList(object param, bool cache) => ((ITreeFactory)Factory).GetNodeList(param, cache);
		async Task<IList> ITreeFactory.GetNodeListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetNodeListAsync(param, cache);
		IList ITreeFactory.GetNodeList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetNodeList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetNodeListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetNodeListAsync(dbs, param, cache);

		IList ITreeFactory.GetLeafList(object param, bool cache) => ((ITreeFactory)Factory).GetLeafList(param, cache);
		async Task<IList> ITreeFactory.GetLeafListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetLeafListAsync(param, cache);
		IList ITreeFactory.GetLeafList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetLeafList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetLeafListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetLeafListAsync(dbs, param, cache);
		IList ITreeFactory.GetLeafList(ISession s, object param, bool cache) => ((ITreeFactory)Factory).GetLeafList(s, param, cache);
		async Task<IList> ITreeFactory.GetLeafListAsync(ISession s, object param, bool cache) => await ((ITreeFactory)Factory).GetLeafListAsync(s, param, cache);

		IList ITreeFactory.GetTreeList(object param, bool cache) => ((ITreeFactory)Factory).GetTreeList(param, cache);
		async Task<IList> ITreeFactory.GetTreeListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetTreeListAsync(param, cache);
		IList ITreeFactory.GetTreeList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetTreeList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetTreeListAsync(dbs, param, cache);

		IList ITreeFactory.GetTreeList(object nodeCnd, object bizCnd, bool cache) => ((ITreeFactory)Factory).GetTreeList(nodeCnd, bizCnd, cache);
		async Task<IList> ITreeFactory.GetTreeListAsync(object nodeCnd, object bizCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeListAsync(nodeCnd, bizCnd, cache);
		IList ITreeFactory.GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => ((ITreeFactory)Factory).GetTreeList(dbs, nodeCnd, bizCnd, cache);
		async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeListAsync(dbs, nodeCnd, bizCnd, cache);

		IList ITreeFactory.GetXTreeList(object param, bool cache) => ((ITreeFactory)Factory).GetXTreeList(param, cache);
		async Task<IList> ITreeFactory.GetXTreeListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetXTreeListAsync(param, cache);
		IList ITreeFactory.GetXTreeList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetXTreeList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetXTreeListAsync(dbs, param, cache);

		IList ITreeFactory.GetXTreeList(object nodeCnd, object bizCnd, bool cache) => ((ITreeFactory)Factory).GetXTreeList(nodeCnd, bizCnd, cache);
		async Task<IList> ITreeFactory.GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache) => await ((ITreeFactory)Factory).GetXTreeListAsync(nodeCnd, bizCnd, cache);
		IList ITreeFactory.GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => ((ITreeFactory)Factory).GetXTreeList(dbs, nodeCnd, bizCnd, cache);
		async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache) => await ((ITreeFactory)Factory).GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache);

		IList ITreeFactory.GetBizList(object param, bool cache) => ((ITreeFactory)Factory).GetBizList(param, cache);
		async Task<IList> ITreeFactory.GetBizListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetBizListAsync(param, cache);
		IList ITreeFactory.GetBizList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetBizList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetBizListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetBizListAsync(dbs, param, cache);

		IList ITreeFactory.GetOrphanBizList(object param, bool cache) => ((ITreeFactory)Factory).GetOrphanBizList(param, cache);
		async Task<IList> ITreeFactory.GetOrphanBizListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetOrphanBizListAsync(param, cache);
		IList ITreeFactory.GetOrphanBizList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetOrphanBizList(dbs, param, cache);
		async Task<IList> ITreeFactory.GetOrphanBizListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetOrphanBizListAsync(dbs, param, cache);
		/// <summary>
		/// Proxy lists are selected by a single condition string; both forms are virtual.
		/// </summary>
		public virtual IList GetTreeProxyList(string cnd) => Factory.GetTreeProxyList(cnd);
		public virtual async Task<IList> GetTreeProxyListAsync(string cnd) => await Factory.GetTreeProxyListAsync(cnd);

		/// <summary>
		/// IFactory.GetList and IFactory&lt;TBiz&gt;.GetList have no public counterparts here. They
		/// are reachable only through those interfaces and forward to the matching cast of the
		/// wrapped factory.
		/// </summary>
		IList IFactory.GetList(object param) => ((IFactory)Factory).GetList(param);
		async Task<IList> IFactory.GetListAsync(object param) => await ((IFactory)Factory).GetListAsync(param);
		IList IFactory.GetList(DBSession dbs, object param) => ((IFactory)Factory).GetList(dbs, param);
		async Task<IList> IFactory.GetListAsync(DBSession dbs, object param) => await ((IFactory)Factory).GetListAsync(dbs, param);
		IList IFactory.GetList(ISession s, object param) => ((IFactory)Factory).GetList(s, param);
		async Task<IList> IFactory.GetListAsync(ISession s, object param) => await ((IFactory)Factory).GetListAsync(s, param);

		IList<TBiz> IFactory<TBiz>.GetList(object param) => ((IFactory<TBiz>)Factory).GetList(param);
		async Task<IList<TBiz>> IFactory<TBiz>.GetListAsync(object param) => await ((IFactory<TBiz>)Factory).GetListAsync(param);
		IList<TBiz> IFactory<TBiz>.GetList(DBSession dbs, object param) => ((IFactory<TBiz>)Factory).GetList(dbs, param);
		async Task<IList<TBiz>> IFactory<TBiz>.GetListAsync(DBSession dbs, object param) => await ((IFactory<TBiz>)Factory).GetListAsync(dbs, param);
		IList<TBiz> IFactory<TBiz>.GetList(ISession s, object param) => ((IFactory<TBiz>)Factory).GetList(s, param);
		async Task<IList<TBiz>> IFactory<TBiz>.GetListAsync(ISession s, object param) => await ((IFactory<TBiz>)Factory).GetListAsync(s, param);

		/// <summary>
		/// GetTreeCondition and GetSqlTreeCondition take the same arguments and differ only in
		/// which wrapped member builds the text.
		/// </summary>
		public virtual string GetTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false) => ((ITreeFactory)Factory).GetTreeCondition(treePart, alias, nodeCnd, biz);
		public virtual string GetSqlTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false) => ((ITreeFactory)Factory).GetSqlTreeCondition(treePart, alias, nodeCnd, biz);
		/// <summary>
		/// Hands src, dst and param to the wrapped factory unchanged; param defaults to null.
		/// </summary>
		public virtual void Merge(ITreeNode src, ITreeNode dst, object param = null) => ((ITreeFactory)Factory).Merge(src, dst, param);

		#endregion
	}

	#endregion
}
