/*
 * Presents another tree factory under the full set of factory, view and tree interfaces by
 * forwarding nearly every member to the inner factory given at construction, so a subclass can
 * change one piece of behaviour by overriding a single virtual member. Members come in families:
 * typed and untyped, synchronous and asynchronous, and with or without a DBSession or NHibernate
 * ISession. Explicit interface implementations either call the class's own members, which lets
 * overrides take effect, or go straight to the inner factory, which skips them. The only state
 * kept locally is the inner factory and RootName, and views initialised here are bound to the
 * wrapper rather than to the inner factory.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using NHibernate;
using Solvorio.Common;

namespace Solvorio.Tree;
/// <summary>
/// Abstract, so each concrete wrapper derives from it; TNode must implement ITreeNode, which is
/// what allows the typed results to be cast to ITreeNode in the untyped ITreeFactory members
/// further down.
/// </summary>
public abstract class CTreeFactoryWrapper<TNode> : ITreeFactory<TNode>, IFactory<TNode>, IFactory, IViewFactory, ITreeFactory, ITreeFactoryWrapper, IFactoryWrapper where TNode : ITreeNode
{
	//---------------------------------- Properties

	protected ITreeFactory<TNode> Factory { get; }
	/// <summary>
	/// Exposes the inner factory as a plain IFactory, so code holding only IFactoryWrapper can
	/// unwrap one layer. The constructor stores its argument without a null check, so a null inner
	/// factory makes every forwarding member throw NullReferenceException when used.
	/// </summary>
	IFactory IFactoryWrapper.Factory => Factory;
	//---------------------------------- Constructor

	public CTreeFactoryWrapper(ITreeFactory<TNode> factory) => Factory = factory;

	//---------------------------------- IFactory interface
	public virtual string System => Factory.System;
	/// <summary>
	/// Casts to the non-generic ITreeFactory to reach HasTag, so the answer is whatever the inner
	/// factory reports for T; the wrapper adds no tags of its own.
	/// </summary>
	public virtual bool HasTag<T>() => ((ITreeFactory)Factory).HasTag<T>();
	/// <summary>
	/// Held by the wrapper itself and not forwarded: setting it leaves the inner factory's value
	/// untouched, and it starts as null.
	/// </summary>
	public string RootName { get; set; }

	/// <summary>
	/// The descriptive properties from here on read the inner factory on every access and are
	/// virtual, so a subclass can retitle or restrict the wrapped factory without changing it.
	/// </summary>
	public virtual Type BizType => Factory.BizType;
	public virtual string TableName => Factory.TableName;
	public virtual string BizTableName => Factory.BizTableName;
	/// <summary>
	/// Each permission flag is a separate override point; overriding AllowDelete to return false,
	/// for instance, changes only what callers read from this wrapper, not from the inner factory.
	/// </summary>
	public virtual bool AllowInsert => Factory.AllowInsert;
	public virtual bool AllowEdit => Factory.AllowEdit;
	public virtual bool AllowMerge => Factory.AllowMerge;
	public virtual bool AllowDelete => Factory.AllowDelete;

	/// <summary>
	/// The explicit GetBiz and NewBiz implementations call the inner factory directly, so
	/// overriding the public virtual GetBiz or NewBiz below does not change what a caller typed as
	/// IFactory or IFactory&lt;TNode&gt; receives.
	/// </summary>
	object IFactory.GetBiz(object param) => ((IFactory<TNode>)Factory).GetBiz(param);

	object IFactory.GetBiz(DBSession dbs, object param) => ((IFactory<TNode>)Factory).GetBiz(dbs, param);

	object IFactory.GetBiz(ISession s, object param) => ((IFactory<TNode>)Factory).GetBiz(s, param);

	TNode IFactory<TNode>.GetBiz(object param) => ((IFactory<TNode>)Factory).GetBiz(param);

	TNode IFactory<TNode>.GetBiz(DBSession dbs, object param) => ((IFactory<TNode>)Factory).GetBiz(dbs, param);

	TNode IFactory<TNode>.GetBiz(ISession s, object param) => ((IFactory<TNode>)Factory).GetBiz(s, param);

	/// <summary>
	/// Virtual, unlike the single-argument NewBiz below, which goes to the inner factory itself
	/// instead of routing through this overload.
	/// </summary>
	public virtual TNode NewBiz(object param, DBSession dbs) => ((IFactory<TNode>)Factory).NewBiz(param, dbs);

	public TNode NewBiz(object param) => ((IFactory<TNode>)Factory).NewBiz(param);

	/// <summary>
	/// Reached only through a reference of the wrapper's own class type, because the
	/// IFactory&lt;TNode&gt;.GetBiz(DBSession, object) implementation above bypasses it.
	/// </summary>
	public virtual TNode GetBiz(DBSession dbs, object param) => ((IFactory<TNode>)Factory).GetBiz(dbs, param);

	object IFactory.NewBiz(object param, DBSession dbs) => ((IFactory<TNode>)Factory).NewBiz(param, dbs);
	object IFactory.NewBiz(object param) => ((IFactory<TNode>)Factory).NewBiz(param);

	public virtual string BizTitle => Factory.BizTitle;
	public virtual string BizPluralTitle => Factory.BizPluralTitle;

	public virtual string ManagerTitle => Factory.ManagerTitle;

	public virtual string NewRootTitle => Factory.NewRootTitle;

	public virtual string NewNodeTitle => Factory.NewNodeTitle;

	public virtual string NewBizTitle => Factory.NewBizTitle;

	public virtual System.Drawing.Image BizImage => Factory.BizImage;

	/// <summary>
	/// Not virtual, so the condition text always comes from the inner factory.
	/// </summary>
	public string GetViewDataConditionMaker(IView view, object param) => Factory.GetViewDataConditionMaker(view, param);

	/// <summary>
	/// Virtual, and also called by the BeforeRefresh handler that InitView(view, param) installs,
	/// so an override here changes what refreshed data views show.
	/// </summary>
	public virtual object GetViewData(IView view, object param) => Factory.GetViewData(view, param);

	/// <summary>
	/// A separate override point from GetViewData; the refresh handler installed by InitView uses
	/// only the synchronous method.
	/// </summary>
	public virtual async Task<object> GetViewDataAsync(IView view, object param) => await Factory.GetViewDataAsync(view, param);
	/// <summary>
	/// Points the view at the wrapper rather than the inner factory, so later calls the view makes
	/// through its Factory property go through this class and its overrides.
	/// </summary>
	public virtual void InitView(IView view)
	{
		view.Factory = this;
	}
	public virtual void InitView(IView view, object param)
	{
		// Calls the one-argument overload first, so an override of it still runs before the
		// refresh hook is attached.
		InitView(view);
		// Only views that are IDataView get a handler. Each call adds another handler to
		// BeforeRefresh, so initialising the same view twice makes every refresh load the data
		// twice. The lambda captures the view, param and the wrapper for as long as the view holds
		// the handler.
		if (view is IDataView dv)
			dv.BeforeRefresh += (s, e) => dv.DataSource = GetViewData(view, param);
	}
	/// <summary>
	/// The explicit IViewFactory.GetView further down calls this virtual method, so an override
	/// here is seen by callers typed as the class and by callers typed as IViewFactory.
	/// </summary>
	public virtual object GetView(object param, EViewAction action) => Factory.GetView(param, action);

	public IList<IFactory> GetImportFactories() => Factory.GetImportFactories();

	public virtual void ImportFrom(IFactory factory, object param) => Factory.ImportFrom(factory, param);
	public void Test() => Factory.Test();
	/// <summary>
	/// Returns true when this wrapper's runtime type derives from fac's runtime type, or when fac
	/// is not a wrapper at all. With wrapper B deriving from wrapper A, B can inject on an A or on
	/// a plain factory, but A cannot inject on a B. Two instances of the same wrapper type give
	/// false, because IsSubclassOf excludes equal types. A null fac throws NullReferenceException
	/// from fac.GetType() before the wrapper test is reached.
	/// </summary>
	public bool CanInjectOn(IFactory fac) => GetType().IsSubclassOf(fac.GetType()) || fac is not IFactoryWrapper;
	public virtual CReport2 Report(FactoryReportParam param) => Factory.Report(param);

	object IViewFactory.GetView(object param, EViewAction action) => GetView(param, action);

	//---------------------------------- ITreeFactory interface

	public virtual void CheckTreeStructure() => CalrenorOther.RunWithDBISession(s => CheckTreeStructure(s), true);
	/// <summary>
	/// Passes the session held by dbs, or null when dbs is null, on to the session-taking overload.
	/// </summary>
	public virtual void CheckTreeStructure(DBSession dbs) => CheckTreeStructure(dbs?.Session);

	/// <summary>
	/// Casts the inner factory to the non-generic ITreeFactory to run the check with the given
	/// session.
	/// </summary>
	public virtual void CheckTreeStructure(ISession s) => ((ITreeFactory)Factory).CheckTreeStructure(s);

	public virtual bool AllowNewRoot => Factory.AllowNewRoot;

	/// <summary>
	/// Returns the inner factory's predicate object itself; callers evaluate it per candidate
	/// parent node, so an override can wrap or replace that rule.
	/// </summary>
	public virtual Func<ITreeNode, bool> AllowNewChildNode => Factory.AllowNewChildNode;

	public virtual Func<ITreeNode, bool> AllowNewChildBiz => Factory.AllowNewChildBiz;

	public virtual bool AllowMove => Factory.AllowMove;

	public virtual string OrderParam => Factory.OrderParam;

	/// <summary>
	/// The alias defaults to the text "{0}", and whatever alias is given is handed to the inner
	/// factory unchanged.
	/// </summary>
	public virtual string DefaultOrderBy(string alias = "{0}") => ((ITreeFactory)Factory).DefaultOrderBy(alias);

	/// <summary>
	/// The user-scoped members from here to GetSqlUserCondition pass usr through as given,
	/// including its null default, so the inner factory decides what a null user means.
	/// </summary>
	public virtual string GetUserRootIDs(IUser usr = null) => ((ITreeFactory)Factory).GetUserRootIDs(usr);

	public virtual void SetUserRootIDs(string value, IUser usr = null) => ((ITreeFactory)Factory).SetUserRootIDs(value, usr);

	public virtual string GetUserDefaultID(IUser usr = null) => ((ITreeFactory)Factory).GetUserDefaultID(usr);

	public virtual void SetUserDefaultID(string value, IUser usr = null) => ((ITreeFactory)Factory).SetUserDefaultID(value, usr);

	public virtual bool CanLimitUsers(IUser usr = null) => ((ITreeFactory)Factory).CanLimitUsers(usr);
	public virtual bool UserLimited(IUser usr = null) => ((ITreeFactory)Factory).UserLimited(usr);
	/// <summary>
	/// Two condition builders with identical parameters, each a separate override point; biz and
	/// not are forwarded unchanged.
	/// </summary>
	public virtual string GetUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false) => ((ITreeFactory)Factory).GetUserCondition(alias, usr, biz, not);
	public virtual string GetSqlUserCondition(string alias = "{0}", IUser usr = null, bool biz = false, bool not = false) => ((ITreeFactory)Factory).GetSqlUserCondition(alias, usr, biz, not);

	public virtual Type NodeType => Factory.NodeType;

	public virtual Type LeafType => Factory.LeafType;

	public virtual ITreeNode RootNode => Factory.RootNode;

	public string RootCondition => Factory.RootCondition;

	public virtual string RootTitle => Factory.RootTitle;

	public virtual string NodeTitle => Factory.NodeTitle;

	public virtual System.Drawing.Image NodeImage => Factory.NodeImage;

	public virtual bool UseCode => Factory.UseCode;
	public virtual bool AssignNewCode => Factory.AssignNewCode;
	public virtual int CodeMaxLen => Factory.CodeMaxLen;
	public virtual string JoinFetch => Factory.JoinFetch;

	/// <summary>
	/// Routes through the public NewNode(object) below, which is not virtual, and casts the TNode
	/// it returns to ITreeNode; the ITreeNode constraint on TNode makes the cast valid, and a null
	/// result stays null.
	/// </summary>
	ITreeNode ITreeFactory.NewNode(object param) => (ITreeNode)NewNode(param);
	/// <summary>
	/// Virtual, but the ITreeFactory.NewNode(object, DBSession) implementation further down calls
	/// the inner factory directly, so this override is not seen by callers typed as ITreeFactory.
	/// </summary>
	public virtual TNode NewNode(object param, DBSession dbs) => Factory.NewNode(param, dbs);

	public TNode NewLeaf(object param) => Factory.NewLeaf(param);
	public virtual TNode NewLeaf(object param, DBSession dbs) => Factory.NewLeaf(param, dbs);

	/// <summary>
	/// The list methods without a session are not virtual. The explicit ITreeFactory&lt;TNode&gt;
	/// implementations of GetRootList, GetTree and GetNodeList below call the inner factory
	/// directly, so overriding the DBSession overloads of those three does not affect interface
	/// callers.
	/// </summary>
	public IList<TNode> GetRootList(object param = null, bool cache = true) => Factory.GetRootList(param, cache);

	public async Task<IList<TNode>> GetRootListAsync(object param = null, bool cache = true) => await Factory.GetRootListAsync(param, cache);

	public virtual IList<TNode> GetRootList(DBSession dbs, object param = null, bool cache = true) => Factory.GetRootList(dbs, param, cache);
	public virtual async Task<IList<TNode>> GetRootListAsync(DBSession dbs, object param = null, bool cache = true) => await Factory.GetRootListAsync(dbs, param, cache);

	IList<TNode> ITreeFactory<TNode>.GetRootList(object param, bool cache) => Factory.GetRootList(param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetRootListAsync(object param, bool cache) => await Factory.GetRootListAsync(param, cache);

	IList<TNode> ITreeFactory<TNode>.GetRootList(DBSession dbs, object param, bool cache) => Factory.GetRootList(dbs, param, cache);

	async Task<IList<TNode>> ITreeFactory<TNode>.GetRootListAsync(DBSession dbs, object param, bool cache) => await Factory.GetRootListAsync(dbs, param, cache);

	/// <summary>
	/// Both condition strings and the cache flag reach the inner factory untouched.
	/// </summary>
	public IList<TNode> GetTree(string parentsCnd, string nodeCnd, bool cache) => Factory.GetTree(parentsCnd, nodeCnd, cache);

	public async Task<IList<TNode>> GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) => await Factory.GetTreeAsync(parentsCnd, nodeCnd, cache);

	public virtual IList<TNode> GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => Factory.GetTree(dbs, parentsCnd, nodeCnd, cache);
	public virtual async Task<IList<TNode>> GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => await Factory.GetTreeAsync(dbs, parentsCnd, nodeCnd, cache);

	IList<TNode> ITreeFactory<TNode>.GetTree(string parentsCnd, string nodeCnd, bool cache) => Factory.GetTree(parentsCnd, nodeCnd, cache);

	async Task<IList<TNode>> ITreeFactory<TNode>.GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) => await Factory.GetTreeAsync(parentsCnd, nodeCnd, cache);

	IList<TNode> ITreeFactory<TNode>.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => Factory.GetTree(dbs, parentsCnd, nodeCnd, cache);

	async Task<IList<TNode>> ITreeFactory<TNode>.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => await Factory.GetTreeAsync(dbs, parentsCnd, nodeCnd, cache);

	/// <summary>
	/// Not virtual; the DBSession overload below is the override point for user-filtered tree
	/// lists.
	/// </summary>
	public IList<TNode> GetTreeListForUser(IUser usr, string nodeCnd, bool cache) => Factory.GetTreeListForUser(usr, nodeCnd, cache);
	public async Task<IList<TNode>> GetTreeListForUserAsync(IUser usr, string nodeCnd, bool cache) => await Factory.GetTreeListForUserAsync(usr, nodeCnd, cache);

	public virtual IList<TNode> GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache) => Factory.GetTreeListForUser(dbs, usr, nodeCnd, cache);

	public virtual async Task<IList<TNode>> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache) => await Factory.GetTreeListForUserAsync(dbs, usr, nodeCnd, cache);

	/// <summary>
	/// Unlike the GetRootList, GetTree and GetNodeList implementations, these four explicit
	/// implementations call the wrapper's own public methods, so an override of the DBSession
	/// overloads above is seen by callers typed as ITreeFactory&lt;TNode&gt;.
	/// </summary>
	IList<TNode> ITreeFactory<TNode>.GetTreeListForUser(IUser usr, string nodeCnd, bool cache) => GetTreeListForUser(usr, nodeCnd, cache);

	async Task<IList<TNode>> ITreeFactory<TNode>.GetTreeListForUserAsync(IUser usr, string nodeCnd, bool cache) => await GetTreeListForUserAsync(usr, nodeCnd, cache);

	IList<TNode> ITreeFactory<TNode>.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache) => GetTreeListForUser(dbs, usr, nodeCnd, cache);

	async Task<IList<TNode>> ITreeFactory<TNode>.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache) => await GetTreeListForUserAsync(dbs, usr, nodeCnd, cache);

	public IList<TNode> GetNodeList(object param, bool cache) => Factory.GetNodeList(param, cache);

	public async Task<IList<TNode>> GetNodeListAsync(object param, bool cache) => await Factory.GetNodeListAsync(param, cache);

	public virtual IList<TNode> GetNodeList(DBSession dbs, object param, bool cache) => Factory.GetNodeList(dbs, param, cache);

	public virtual async Task<IList<TNode>> GetNodeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetNodeListAsync(dbs, param, cache);

	IList<TNode> ITreeFactory<TNode>.GetNodeList(object param, bool cache) => Factory.GetNodeList(param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetNodeListAsync(object param, bool cache) => await Factory.GetNodeListAsync(param, cache);
	IList<TNode> ITreeFactory<TNode>.GetNodeList(DBSession dbs, object param, bool cache) => Factory.GetNodeList(dbs, param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetNodeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetNodeListAsync(dbs, param, cache);

	public IList<TNode> GetLeafList(object param, bool cache) => Factory.GetLeafList(param, cache);

	public async Task<IList<TNode>> GetLeafListAsync(object param, bool cache) => await Factory.GetLeafListAsync(param, cache);
	public virtual IList<TNode> GetLeafList(DBSession dbs, object param, bool cache) => Factory.GetLeafList(dbs, param, cache);
	public virtual async Task<IList<TNode>> GetLeafListAsync(DBSession dbs, object param, bool cache) => await Factory.GetLeafListAsync(dbs, param, cache);


	/// <summary>
	/// A virtual ISession overload that the other list families here do not have; the matching
	/// ITreeFactory&lt;TNode&gt; implementation below routes to it.
	/// </summary>
	public virtual IList<TNode> GetLeafList(ISession s, object param, bool cache) => Factory.GetLeafList(s, param, cache);
	public virtual async Task<IList<TNode>> GetLeafListAsync(ISession s, object param, bool cache) => await Factory.GetLeafListAsync(s, param, cache);

	/// <summary>
	/// All six explicit GetLeafList implementations go through the wrapper's public methods, so
	/// overrides of the DBSession and ISession overloads apply to interface callers.
	/// </summary>
	IList<TNode> ITreeFactory<TNode>.GetLeafList(object param, bool cache) => GetLeafList(param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetLeafListAsync(object param, bool cache) => await GetLeafListAsync(param, cache);
	IList<TNode> ITreeFactory<TNode>.GetLeafList(DBSession dbs, object param, bool cache) => GetLeafList(dbs, param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetLeafListAsync(DBSession dbs, object param, bool cache) => await GetLeafListAsync(dbs, param, cache);
	IList<TNode> ITreeFactory<TNode>.GetLeafList(ISession s, object param, bool cache) => GetLeafList(s, param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetLeafListAsync(ISession s, object param, bool cache) => await GetLeafListAsync(s, param, cache);

	public IList<TNode> GetTreeList(object param, bool cache) => Factory.GetTreeList(param, cache);

	public async Task<IList<TNode>> GetTreeListAsync(object param, bool cache) => await Factory.GetTreeListAsync(param, cache);
	public virtual IList<TNode> GetTreeList(DBSession dbs, object param, bool cache) => Factory.GetTreeList(dbs, param, cache);

	public virtual async Task<IList<TNode>> GetTreeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetTreeListAsync(dbs, param, cache);

	public IList<TNode> GetXTreeList(object param, bool cache) => Factory.GetXTreeList(param, cache);

	public async Task<IList<TNode>> GetXTreeListAsync(object param, bool cache) => await Factory.GetXTreeListAsync(param, cache);
	public virtual IList<TNode> GetXTreeList(DBSession dbs, object param, bool cache) => Factory.GetXTreeList(dbs, param, cache);
	public virtual async Task<IList<TNode>> GetXTreeListAsync(DBSession dbs, object param, bool cache) => await Factory.GetXTreeListAsync(dbs, param, cache);

	/// <summary>
	/// GetTreeList and GetXTreeList follow the same routing as GetLeafList: interface calls land on
	/// the wrapper's public methods and so pick up overrides.
	/// </summary>
	IList<TNode> ITreeFactory<TNode>.GetTreeList(object param, bool cache) => GetTreeList(param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetTreeListAsync(object param, bool cache) => await GetTreeListAsync(param, cache);
	IList<TNode> ITreeFactory<TNode>.GetTreeList(DBSession dbs, object param, bool cache) => GetTreeList(dbs, param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetTreeListAsync(DBSession dbs, object param, bool cache) => await GetTreeListAsync(dbs, param, cache);
	IList<TNode> ITreeFactory<TNode>.GetXTreeList(object param, bool cache) => GetXTreeList(param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetXTreeListAsync(object param, bool cache) => await GetXTreeListAsync(param, cache);
	IList<TNode> ITreeFactory<TNode>.GetXTreeList(DBSession dbs, object param, bool cache) => GetXTreeList(dbs, param, cache);
	async Task<IList<TNode>> ITreeFactory<TNode>.GetXTreeListAsync(DBSession dbs, object param, bool cache) => await GetXTreeListAsync(dbs, param, cache);

	/// <summary>
	/// Not virtual and forwards straight to the inner factory, so ITreeFactory.NewNode(object),
	/// which calls it, cannot be changed by a subclass.
	/// </summary>
	public TNode NewNode(object param) => Factory.NewNode(param);

	/// <summary>
	/// These three explicit members call the inner factory directly and cast its TNode result to
	/// ITreeNode, so overrides of NewNode(object, DBSession) and NewLeaf(object, DBSession) are
	/// bypassed here.
	/// </summary>
	ITreeNode ITreeFactory.NewNode(object param, DBSession dbs) => (ITreeNode)Factory.NewNode(param, dbs);
	ITreeNode ITreeFactory.NewLeaf(object param) => (ITreeNode)Factory.NewLeaf(param);
	ITreeNode ITreeFactory.NewLeaf(object param, DBSession dbs) => (ITreeNode)Factory.NewLeaf(param, dbs);

	/// <summary>
	/// Goes to the inner factory's overload without a session rather than through the virtual
	/// DBSession overload below, so an override of that overload does not apply here.
	/// </summary>
	public long GetNewCode(ITreeNode child, ITreeNode parent) =>
		((ITreeFactory)Factory).GetNewCode(child, parent);
	public virtual long GetNewCode(ITreeNode child, ITreeNode parent, DBSession dbs) =>
		((ITreeFactory)Factory).GetNewCode(child, parent, dbs);

	public virtual IList GetAccessControlNodeList() => Factory.GetAccessControlNodeList();

	public virtual async Task<IList> GetAccessControlNodeListAsync() => await Factory.GetAccessControlNodeListAsync();

	/// <summary>
	/// These untyped ITreeFactory members for root, tree, user tree and node lists return
	/// non-generic IList from the inner factory's own untyped implementation, so no wrapper
	/// override takes part.
	/// </summary>
	IList ITreeFactory.GetRootList(object param, bool cache) => ((ITreeFactory)Factory).GetRootList(param, cache);
	async Task<IList> ITreeFactory.GetRootListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetRootListAsync(param, cache);
	IList ITreeFactory.GetRootList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetRootList(dbs, param, cache);
	async Task<IList> ITreeFactory.GetRootListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetRootListAsync(dbs, param, cache);
	IList ITreeFactory.GetTree(string parentsCnd, string nodeCnd, bool cache) => ((ITreeFactory)Factory).GetTree(parentsCnd, nodeCnd, cache);
	async Task<IList> ITreeFactory.GetTreeAsync(string parentsCnd, string nodeCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeAsync(parentsCnd, nodeCnd, cache);
	IList ITreeFactory.GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => ((ITreeFactory)Factory).GetTree(dbs, parentsCnd, nodeCnd, cache);
	async Task<IList> ITreeFactory.GetTreeAsync(DBSession dbs, string parentsCnd, string nodeCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeAsync(dbs, parentsCnd, nodeCnd, cache);
	IList ITreeFactory.GetTreeListForUser(IUser usr, string nodeCnd, bool cache) => ((ITreeFactory)Factory).GetTreeListForUser(usr, nodeCnd, cache);
	async Task<IList> ITreeFactory.GetTreeListForUserAsync(IUser usr, string nodeCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(usr, nodeCnd, cache);
	IList ITreeFactory.GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, bool cache) => ((ITreeFactory)Factory).GetTreeListForUser(dbs, usr, nodeCnd, cache);
	async Task<IList> ITreeFactory.GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, bool cache) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(dbs, usr, nodeCnd, cache);
	/// <summary>
	/// Overloads with a separate biz condition exist only on the untyped interface and are
	/// forwarded to the inner factory's ITreeFactory implementation.
	/// </summary>
	public IList GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache = true) => ((ITreeFactory)Factory).GetTreeListForUser(usr, nodeCnd, bizCnd, cache);

	public async Task<IList> GetTreeListForUserAsync(IUser usr, string nodeCnd, string bizCnd, bool cache = true) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache);

	public virtual IList GetTreeListForUser(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true) => ((ITreeFactory)Factory).GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache);
	public virtual async Task<IList> GetTreeListForUserAsync(DBSession dbs, IUser usr, string nodeCnd, string bizCnd, bool cache = true) => await ((ITreeFactory)Factory).GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache);
	IList ITreeFactory.GetNodeList(object param, bool cache) => ((ITreeFactory)Factory).GetNodeList(param, cache);
	async Task<IList> ITreeFactory.GetNodeListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetNodeListAsync(param, cache);
	IList ITreeFactory.GetNodeList(DBSession dbs, object param, bool cache) => ((ITreeFactory)Factory).GetNodeList(dbs, param, cache);
	async Task<IList> ITreeFactory.GetNodeListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetNodeListAsync(dbs, param, cache);
	IList ITreeFactory.GetLeafList(object param, bool cache) => ((ITreeFactory)Factory).GetLeafList(param, cache);
	async Task<IList> ITreeFactory.GetLeafListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetLeafListAsync(param, cache);
	/// <summary>
	/// Calls the wrapper's typed GetLeafList, so overrides apply, and casts the IList&lt;TNode&gt;
	/// result to non-generic IList; the returned object must also implement IList, as
	/// List&lt;TNode&gt; does, or the cast throws InvalidCastException.
	/// </summary>
	IList ITreeFactory.GetLeafList(DBSession dbs, object param, bool cache) => (IList)GetLeafList(dbs, param, cache);
	/// <summary>
	/// The asynchronous counterparts go to the inner factory's untyped method instead, so a typed
	/// override seen by the synchronous call above is not seen here.
	/// </summary>
	async Task<IList> ITreeFactory.GetLeafListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetLeafListAsync(dbs, param, cache);
	IList ITreeFactory.GetLeafList(ISession s, object param, bool cache) => (IList)GetLeafList(s, param, cache);
	async Task<IList> ITreeFactory.GetLeafListAsync(ISession s, object param, bool cache) => await ((ITreeFactory)Factory).GetLeafListAsync(s, param, cache);
	/// <summary>
	/// Same pattern for GetTreeList and GetXTreeList: synchronous untyped calls run through the
	/// wrapper's typed methods and cast the result, and asynchronous ones go straight to the inner
	/// factory.
	/// </summary>
	IList ITreeFactory.GetTreeList(object param, bool cache) => (IList)GetTreeList(param, cache);
	async Task<IList> ITreeFactory.GetTreeListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetTreeListAsync(param, cache);
	IList ITreeFactory.GetTreeList(DBSession dbs, object param, bool cache) => (IList)GetTreeList(dbs, param, cache);
	async Task<IList> ITreeFactory.GetTreeListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetTreeListAsync(dbs, param, cache);
	IList ITreeFactory.GetXTreeList(object param, bool cache) => (IList)GetXTreeList(param, cache);
	async Task<IList> ITreeFactory.GetXTreeListAsync(object param, bool cache) => await ((ITreeFactory)Factory).GetXTreeListAsync(param, cache);
	IList ITreeFactory.GetXTreeList(DBSession dbs, object param, bool cache) => (IList)GetXTreeList(dbs, param, cache);
	async Task<IList> ITreeFactory.GetXTreeListAsync(DBSession dbs, object param, bool cache) => await ((ITreeFactory)Factory).GetXTreeListAsync(dbs, param, cache);
	/// <summary>
	/// Here nodeCnd and bizCnd are typed object rather than string, and both reach the inner
	/// factory's untyped GetTreeList unchanged.
	/// </summary>
	public IList GetTreeList(object nodeCnd, object bizCnd, bool cache = true) => ((ITreeFactory)Factory).GetTreeList(nodeCnd, bizCnd, cache);

	public async Task<IList> GetTreeListAsync(object nodeCnd, object bizCnd, bool cache = true) => await ((ITreeFactory)Factory).GetTreeListAsync(nodeCnd, bizCnd, cache);

	public virtual IList GetTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) => ((ITreeFactory)Factory).GetTreeList(dbs, nodeCnd, bizCnd, cache);

	public virtual async Task<IList> GetTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) => await ((ITreeFactory)Factory).GetTreeListAsync(dbs, nodeCnd, bizCnd, cache);

	public IList GetXTreeList(object nodeCnd, object bizCnd, bool cache = true) => ((ITreeFactory)Factory).GetXTreeList(nodeCnd, bizCnd, cache);

	public async Task<IList> GetXTreeListAsync(object nodeCnd, object bizCnd, bool cache = true) => await ((ITreeFactory)Factory).GetXTreeListAsync(nodeCnd, bizCnd, cache);

	public virtual IList GetXTreeList(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) => ((ITreeFactory)Factory).GetXTreeList(dbs, nodeCnd, bizCnd, cache);

	public virtual async Task<IList> GetXTreeListAsync(DBSession dbs, object nodeCnd, object bizCnd, bool cache = true) => await ((ITreeFactory)Factory).GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache);

	/// <summary>
	/// Business-object lists come only as untyped IList; param defaults to null on the overloads
	/// without a session, while the DBSession overloads require it.
	/// </summary>
	public IList GetBizList(object param = null, bool cache = true) => ((ITreeFactory)Factory).GetBizList(param, cache);

	public async Task<IList> GetBizListAsync(object param = null, bool cache = true) => await ((ITreeFactory)Factory).GetBizListAsync(param, cache);
	public virtual IList GetBizList(DBSession dbs, object param, bool cache = true) => ((ITreeFactory)Factory).GetBizList(dbs, param, cache);

	public virtual async Task<IList> GetBizListAsync(DBSession dbs, object param, bool cache = true) => await ((ITreeFactory)Factory).GetBizListAsync(dbs, param, cache);

	/// <summary>
	/// Same shape as GetBizList: the forms without a session are fixed, and the DBSession forms are
	/// virtual.
	/// </summary>
	public IList GetOrphanBizList(object param = null, bool cache = true) => ((ITreeFactory)Factory).GetOrphanBizList(param, cache);

	public async Task<IList> GetOrphanBizListAsync(object param = null, bool cache = true) => await ((ITreeFactory)Factory).GetOrphanBizListAsync(param, cache);
	public virtual IList GetOrphanBizList(DBSession dbs, object param, bool cache = true) =>
		((ITreeFactory)Factory).GetOrphanBizList(dbs, param, cache);

	public virtual async Task<IList> GetOrphanBizListAsync(DBSession dbs, object param, bool cache = true) =>
		await ((ITreeFactory)Factory).GetOrphanBizListAsync(dbs, param, cache);

	/// <summary>
	/// Virtual, with the condition string forwarded unchanged.
	/// </summary>
	public virtual IList GetTreeProxyList(string cnd) => Factory.GetTreeProxyList(cnd);

	public virtual async Task<IList> GetTreeProxyListAsync(string cnd) => await Factory.GetTreeProxyListAsync(cnd);
	//---------------------------------- IFactory<TNode> interface

	public IList<TNode> GetList(object param) => ((IFactory<TNode>)Factory).GetList(param);
	/// <summary>
	/// None of the typed GetList family is virtual, so list loading through IFactory&lt;TNode&gt;
	/// can only be changed by wrapping a different inner factory.
	/// </summary>
	public async Task<IList<TNode>> GetListAsync(object param) => await ((IFactory<TNode>)Factory).GetListAsync(param);

	public IList<TNode> GetList(DBSession dbs, object param) => ((IFactory<TNode>)Factory).GetList(dbs, param);

	public async Task<IList<TNode>> GetListAsync(DBSession dbs, object param) => await ((IFactory<TNode>)Factory).GetListAsync(dbs, param);

	public IList<TNode> GetList(ISession s, object param) => ((IFactory<TNode>)Factory).GetList(s, param);

	public async Task<IList<TNode>> GetListAsync(ISession s, object param) => await ((IFactory<TNode>)Factory).GetListAsync(s, param);

	/// <summary>
	/// The untyped IFactory.GetList members cast the inner factory to IFactory and return its
	/// untyped result, never passing through the typed methods above.
	/// </summary>
	IList IFactory.GetList(object param) => ((IFactory)Factory).GetList(param);

	async Task<IList> IFactory.GetListAsync(object param) => await ((IFactory)Factory).GetListAsync(param);

	IList IFactory.GetList(DBSession dbs, object param) => ((IFactory)Factory).GetList(dbs, param);

	async Task<IList> IFactory.GetListAsync(DBSession dbs, object param) => await ((IFactory)Factory).GetListAsync(dbs, param);

	IList IFactory.GetList(ISession s, object param) => ((IFactory)Factory).GetList(s, param);
	async Task<IList> IFactory.GetListAsync(ISession s, object param) => await ((IFactory)Factory).GetListAsync(s, param);

	/// <summary>
	/// Forwards treePart, alias, nodeCnd and biz unchanged; this and the SQL variant below can each
	/// be overridden on its own.
	/// </summary>
	public virtual string GetTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false) => ((ITreeFactory)Factory).GetTreeCondition(treePart, alias, nodeCnd, biz);

	public virtual string GetSqlTreeCondition(ETreePart treePart, string alias, string nodeCnd, bool biz = false) => ((ITreeFactory)Factory).GetSqlTreeCondition(treePart, alias, nodeCnd, biz);

	/// <summary>
	/// Virtual; param defaults to null and is passed on together with both nodes as given, with no
	/// checks on src or dst made here.
	/// </summary>
	public virtual void Merge(ITreeNode src, ITreeNode dst, object param = null) => ((ITreeFactory)Factory).Merge(src, dst, param);
}
