/*
 * Puts a subclassable front on an ITreeFactory. The constructor stores the wrapped factory, and
 * apart from the InitView overloads and CanInjectOn, each member passes its arguments straight to
 * that factory and returns its result unchanged. The wrapper keeps no state of its own beyond that
 * one reference. Most members are virtual, so a subclass can replace single operations while the
 * rest keep forwarding; the non-virtual ones always forward. InitView hands views the wrapper
 * itself rather than the inner factory, and CanInjectOn compares runtime types to decide whether
 * this wrapper may stand in for another factory.
 */
using System.Collections;
using System.Collections.Generic;
using Solvorio.Common;
using Solvorio.Tree;
using NHibernate;
using System;
using System.Drawing;
using System.Threading.Tasks;

namespace Solvorio.Tree
{
    public abstract class CTreeFactoryWrapper : ITreeFactoryWrapper
    {
        /// <summary>
        /// There is no null check here, so a null factory only shows up as a NullReferenceException
        /// on the first member that forwards. Factory has no setter, so the wrapped instance stays
        /// fixed for the wrapper's lifetime.
        /// </summary>
        public CTreeFactoryWrapper(ITreeFactory factory)
        {
            this.Factory = factory;
        }
        /// <summary>
        /// Typed as ITreeFactory so the tree-specific members can be called without casts;
        /// subclasses reach the inner factory through this property.
        /// </summary>
        protected ITreeFactory Factory { get; }

        /// <summary>
        /// The explicit implementation gives code that holds an IFactoryWrapper the inner factory,
        /// typed as IFactory, and not the wrapper itself.
        /// </summary>
        IFactory IFactoryWrapper.Factory { get => Factory; }

        /// <summary>
        /// This is non-virtual, so tags always come from the wrapped factory and a subclass cannot
        /// add or hide one.
        /// </summary>
        public bool HasTag<T>()
        {
            return this.Factory.HasTag<T>();
        }

        /// <summary>
        /// RootName is the only settable member. The setter writes into the wrapped factory, so
        /// every other holder of that same factory instance sees the new name, not just this
        /// wrapper.
        /// </summary>
        public string RootName
        {
            get => Factory.RootName;
            set => Factory.RootName = value;
        }

        /// <summary>
        /// These flags and names are read from the wrapped factory on each access and never cached,
        /// so each read returns what the inner factory reports at that moment.
        /// </summary>
        public virtual string System { get => Factory.System; }
        public virtual Type BizType { get => Factory.BizType; }
        public virtual string TableName { get => Factory.TableName; }
        public virtual string BizTableName { get => Factory.BizTableName; }
        public virtual bool AllowInsert { get => Factory.AllowInsert; }
        public virtual bool AllowEdit { get => Factory.AllowEdit; }
        public virtual bool AllowMerge { get => Factory.AllowMerge; }
        public virtual bool AllowDelete { get => Factory.AllowDelete; }

        /// <summary>
        /// The cast binds the call to IFactory's GetBiz, so the IFactory member runs even if
        /// ITreeFactory declares one with the same signature. The NewBiz and GetList forwards use
        /// the same cast.
        /// </summary>
        public virtual object GetBiz(object param)
        {
            return ((IFactory)Factory).GetBiz(param);
        }

        /// <summary>
        /// The session overloads pass the caller's DBSession or NHibernate ISession through as
        /// given. The wrapper neither opens nor disposes it, so the caller keeps ownership of the
        /// session.
        /// </summary>
        public virtual object GetBiz(DBSession dbs, object param)
        {
            return ((IFactory)Factory).GetBiz(dbs, param);
        }

        public virtual object GetBiz(ISession s, object param)
        {
            return ((IFactory)Factory).GetBiz(s, param);
        }

        public virtual object NewBiz(object param, DBSession dbs)
        {
            return ((IFactory)Factory).NewBiz(param, dbs);
        }

        /// <summary>
        /// Unlike the DBSession overload, this one is non-virtual. Overriding NewBiz(param, dbs)
        /// therefore does not change what callers of NewBiz(param) get.
        /// </summary>
        public object NewBiz(object param)
        {
            return ((IFactory)Factory).NewBiz(param);
        }

        public virtual string BizTitle { get => Factory.BizTitle; }

        public virtual string BizPluralTitle { get => Factory.BizPluralTitle; }

        public virtual string ManagerTitle { get => Factory.ManagerTitle; }

        public virtual string NewRootTitle { get => Factory.NewRootTitle; }

        public virtual string NewNodeTitle { get => Factory.NewNodeTitle; }

        public virtual string NewBizTitle { get => Factory.NewBizTitle; }

        public virtual Image BizImage { get => Factory.BizImage; }

        public virtual IList GetList(object param)
        {
            return ((IFactory)Factory).GetList(param);
        }

        /// <summary>
        /// Because this method is async and awaits the inner call, even an exception thrown
        /// synchronously by the inner factory is captured into the returned task and surfaces when
        /// that task is awaited.
        /// </summary>
        public virtual async Task<IList> GetListAsync(object param)
        {
            return await ((IFactory)Factory).GetListAsync(param);
        }

        public virtual async Task<IList> GetListAsync(DBSession dbs, object param)
        {
            return await ((IFactory)Factory).GetListAsync(dbs, param);
        }

        public string GetViewDataConditionMaker(IView view, object param)
        {
            return Factory.GetViewDataConditionMaker(view, param);
        }

        public virtual object GetViewData(IView view, object param)
        {
            return Factory.GetViewData(view, param);
        }

        public virtual async Task<object> GetViewDataAsync(IView view, object param)
        {
            return await Factory.GetViewDataAsync(view, param);
        }

        /// <summary>
        /// This assigns the wrapper, not Factory, so every later call the view makes on its factory
        /// goes through this class and any subclass overrides first.
        /// </summary>
        public virtual void InitView(IView view)
        {
            view.Factory = this;
        }
        /// <summary>
        /// param is ignored. The call goes to the virtual one-argument overload, so a subclass that
        /// overrides only InitView(view) also changes this path.
        /// </summary>
        public virtual void InitView(IView view, object param)
        { 
            InitView(view);
        }

        public virtual IList<IFactory> GetImportFactories()
        {
            return Factory.GetImportFactories();
        }

        public virtual void ImportFrom(IFactory factory, object param)
        {
            Factory.ImportFrom(factory, param);
        }

        /// <summary>
        /// Returns true when fac is not a wrapper at all, or when this wrapper's runtime type
        /// derives from fac's. Example: if fac is a plain factory, the second test gives true. If
        /// fac is a wrapper of class A and this is of class B : A, IsSubclassOf gives true. If both
        /// are of class A, the result is false, because IsSubclassOf is false for the same type.
        /// fac must not be null, since fac.GetType() is evaluated first.
        /// </summary>
        public bool CanInjectOn(IFactory fac)
        {
            return GetType().IsSubclassOf(fac.GetType()) ||
             !(fac is IFactoryWrapper);
        }

        public virtual CReport2 Report(FactoryReportParam param)
        {
            return Factory.Report(param);
        }

        public void Test()
        {
            Factory.Test();
        }

        /// <summary>
        /// Explicit IViewFactory entry that goes through the public virtual GetView below, so an
        /// override of GetView is also used when the call comes through IViewFactory.
        /// </summary>
        object IViewFactory.GetView(object param, EViewAction action)
        {
            return GetView(param, action);
        }

        public virtual void CheckTreeStructure()
        {
            Factory.CheckTreeStructure();
        }

        public virtual void CheckTreeStructure(DBSession dbs)
        {
            Factory.CheckTreeStructure(dbs);
        }

        public virtual void CheckTreeStructure(ISession s)
        {
            Factory.CheckTreeStructure(s);
        }

        public virtual bool AllowNewRoot { get => Factory.AllowNewRoot; }

        /// <summary>
        /// Both properties return the inner factory's delegate itself. Callers then invoke it once
        /// per ITreeNode, so the decision is made by the inner factory's code, not by this wrapper.
        /// </summary>
        public virtual Func<ITreeNode, bool> AllowNewChildNode { get => Factory.AllowNewChildNode; }

        public virtual Func<ITreeNode, bool> AllowNewChildBiz { get => Factory.AllowNewChildBiz; }

        public virtual bool AllowMove { get => Factory.AllowMove; }

        public virtual string OrderParam { get => Factory.OrderParam; }

        /// <summary>
        /// alias is passed through as given, including the "{0}" default, with no formatting here.
        /// C# takes default values from the static type at the call site, so if an override changes
        /// a default, calls made through a CTreeFactoryWrapper reference still pass "{0}". The same
        /// applies to every defaulted parameter below.
        /// </summary>
        public virtual string DefaultOrderBy(string alias = "{0}")
        {
            return Factory.DefaultOrderBy(alias);
        }

        /// <summary>
        /// usr defaults to null and is forwarded as null. Which user that means is settled by the
        /// inner factory, not here.
        /// </summary>
        public virtual string GetUserRootIDs(IUser usr = null)
        {
            return Factory.GetUserRootIDs(usr);
        }

        public virtual void SetUserRootIDs(string value, IUser usr = null)
        {
            Factory.SetUserRootIDs(value, usr);
        }

        public virtual string GetUserDefaultID(IUser usr = null)
        {
            return Factory.GetUserDefaultID(usr);
        }

        public virtual void SetUserDefaultID(string value, IUser usr = null)
        {
            Factory.SetUserDefaultID(value, usr);
        }

        public virtual bool CanLimitUsers(IUser usr = null)
        {
            return Factory.CanLimitUsers(usr);
        }

        public virtual bool UserLimited(IUser usr = null)
        {
            return Factory.UserLimited(usr);
        }

        /// <summary>
        /// GetUserCondition and GetSqlUserCondition take the same arguments and forward them in the
        /// same order to separately named inner methods. Each one keeps whatever difference the
        /// inner factory makes between the two.
        /// </summary>
        public virtual string GetUserCondition(string alias = "{0}", IUser usr = null
          , bool biz = false, bool not = false)
        {
            return Factory.GetUserCondition(alias, usr, biz, not);
        }

        public virtual string GetSqlUserCondition(string alias = "{0}", IUser usr = null
          , bool biz = false, bool not = false)
        {
            return Factory.GetSqlUserCondition(alias, usr, biz, not);
        }

        public virtual Type NodeType { get => Factory.NodeType; }

        public virtual Type LeafType { get => Factory.LeafType; }

        public virtual ITreeNode RootNode { get => Factory.RootNode; }

        /// <summary>
        /// Unlike the properties around them, RootCondition, RootTitle and NodeTitle are
        /// non-virtual, so a subclass cannot change them.
        /// </summary>
        public string RootCondition { get => Factory.RootCondition; }
        public string RootTitle { get => Factory.RootTitle; }

        public string NodeTitle { get => Factory.NodeTitle; }

        public virtual Image NodeImage { get => Factory.NodeImage; }

        public virtual bool UseCode { get => Factory.UseCode; }

        public virtual bool AssignNewCode { get => Factory.AssignNewCode; }

        public virtual int CodeMaxLen { get => Factory.CodeMaxLen; }

        public virtual string JoinFetch { get => Factory.JoinFetch; }

        public virtual ITreeNode NewNode(object param)
        {
            return Factory.NewNode(param);
        }

        public virtual ITreeNode NewNode(object param, DBSession dbs)
        {
            return Factory.NewNode(param, dbs);
        }

        public virtual ITreeNode NewLeaf(object param)
        {
            return Factory.NewLeaf(param);
        }

        public virtual ITreeNode NewLeaf(object param, DBSession dbs)
        {
            return Factory.NewLeaf(param, dbs);
        }

        public virtual long GetNewCode(ITreeNode child, ITreeNode parent)
        {
            return Factory.GetNewCode(child, parent);
        }
        public virtual long GetNewCode(ITreeNode child, ITreeNode parent, DBSession dbs)
        {
            return Factory.GetNewCode(child, parent, dbs);
        }

        public virtual IList GetAccessControlNodeList()
        {
            return Factory.GetAccessControlNodeList();
        }

        public virtual async Task<IList> GetAccessControlNodeListAsync()
        {
            return await Factory.GetAccessControlNodeListAsync();
        }

        /// <summary>
        /// cache defaults to true and is forwarded unchanged here and in every list method below.
        /// Only an explicit false from the caller changes what the inner factory receives.
        /// </summary>
        public virtual IList GetRootList(object param = null, bool cache = true)
        {
            return Factory.GetRootList(param, cache);
        }

        public virtual async Task<IList> GetRootListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetRootListAsync(param, cache);
        }

        public virtual IList GetRootList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetRootList(dbs, param, cache);
        }

        public virtual async Task<IList> GetRootListAsync(DBSession dbs, object param
          , bool cache = true)
        {
            return await Factory.GetRootListAsync(dbs, param, cache);
        }

        /// <summary>
        /// nodeCnd is optional here but required in the DBSession overload. Callers that pass a
        /// session must therefore give nodeCnd explicitly, even if it is null.
        /// </summary>
        public virtual IList GetTree(string parentsCnd, string nodeCnd = null, bool cache = true)
        {
            return Factory.GetTree(parentsCnd, nodeCnd, cache);
        }

        public virtual async Task<IList> GetTreeAsync(string parentsCnd
          , string nodeCnd = null, bool cache = true)
        {
            return await Factory.GetTreeAsync(parentsCnd, nodeCnd, cache);
        }

        public virtual IList GetTree(DBSession dbs, string parentsCnd, string nodeCnd, bool cache = true)
        {
            return Factory.GetTree(dbs, parentsCnd, nodeCnd, cache);
        }

        public virtual async Task<IList> GetTreeAsync(DBSession dbs
          , string parentsCnd, string nodeCnd, bool cache = true)
        {
            return await Factory.GetTreeAsync(dbs, parentsCnd, nodeCnd, cache);
        }

        /// <summary>
        /// With three arguments, a bool in third place picks this overload, while a string or null
        /// picks the bizCnd form. For example, GetTreeListForUser(u, "a", false) binds here, and
        /// GetTreeListForUser(u, "a", null) binds to the four-parameter form, because null cannot
        /// convert to bool.
        /// </summary>
        public virtual IList GetTreeListForUser(IUser usr = null, string nodeCnd = null, bool cache = true)
        {
            return Factory.GetTreeListForUser(usr, nodeCnd, cache);
        }

        public virtual async Task<IList> GetTreeListForUserAsync(IUser usr = null
          , string nodeCnd = null, bool cache = true)
        {
            return await Factory.GetTreeListForUserAsync(usr, nodeCnd, cache);
        }

        public virtual IList GetTreeListForUser(DBSession dbs, IUser usr
          , string nodeCnd = null, bool cache = true)
        {
            return Factory.GetTreeListForUser(dbs, usr, nodeCnd, cache);
        }

        public virtual async Task<IList> GetTreeListForUserAsync(DBSession dbs
          , IUser usr, string nodeCnd = null, bool cache = true)
        {
            return await Factory.GetTreeListForUserAsync(dbs, usr, nodeCnd, cache);
        }

        public virtual IList GetTreeListForUser(IUser usr, string nodeCnd, string bizCnd, bool cache = true)
        {
            return Factory.GetTreeListForUser(usr, nodeCnd, bizCnd, cache);
        }

        public virtual async Task<IList> GetTreeListForUserAsync(IUser usr
          , string nodeCnd, string bizCnd, bool cache = true)
        {
            return await Factory.GetTreeListForUserAsync(usr, nodeCnd, bizCnd, cache);
        }

        public virtual IList GetTreeListForUser(DBSession dbs, IUser usr
          , string nodeCnd, string bizCnd, bool cache = true)
        {
            return Factory.GetTreeListForUser(dbs, usr, nodeCnd, bizCnd, cache);
        }

        public virtual async Task<IList> GetTreeListForUserAsync(DBSession dbs
          , IUser usr, string nodeCnd, string bizCnd, bool cache = true)
        {
            return await Factory.GetTreeListForUserAsync(dbs, usr, nodeCnd, bizCnd, cache);
        }

        public virtual IList GetNodeList(object param = null, bool cache = true)
        {
            return Factory.GetNodeList(param, cache);
        }

        public virtual async Task<IList> GetNodeListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetNodeListAsync(param, cache);
        }

        public virtual IList GetNodeList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetNodeList(dbs, param, cache);
        }

        public virtual async Task<IList> GetNodeListAsync(DBSession dbs, object param
          , bool cache = true)
        {
            return await Factory.GetNodeListAsync(dbs, param, cache);
        }

        public virtual IList GetLeafList(object param = null, bool cache = true)
        {
            return Factory.GetLeafList(param, cache);
        }

        public virtual async Task<IList> GetLeafListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetLeafListAsync(param, cache);
        }

        public virtual IList GetLeafList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetLeafList(dbs, param, cache);
        }

        public virtual async Task<IList> GetLeafListAsync(DBSession dbs, object param
          , bool cache = true)
        {
            return await Factory.GetLeafListAsync(dbs, param, cache);
        }

        public virtual IList GetLeafList(ISession s, object param, bool cache = true)
        {
            return Factory.GetLeafList(s, param, cache);
        }

        public virtual async Task<IList> GetLeafListAsync(ISession s, object param
          , bool cache = true)
        {
            return await Factory.GetLeafListAsync(s, param, cache);
        }

        public virtual IList GetTreeList(object param = null, bool cache = true)
        {
            return Factory.GetTreeList(param, cache);
        }

        public virtual async Task<IList> GetTreeListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetTreeListAsync(param, cache);
        }

        public virtual IList GetTreeList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetTreeList(dbs, param, cache);
        }

        public virtual async Task<IList> GetTreeListAsync(DBSession dbs, object param
          , bool cache = true)
        {
            return await Factory.GetTreeListAsync(dbs, param, cache);
        }

        /// <summary>
        /// With two arguments, where the first is not typed DBSession, GetTreeList(p, false) binds
        /// to the (param, cache) overload, because bool to bool is a better conversion than bool to
        /// object. GetTreeList(n, null), or any non-bool second argument, binds here. GetXTreeList
        /// resolves the same way.
        /// </summary>
        public virtual IList GetTreeList(object nodeCnd, object bizCnd, bool cache = true)
        {
            return Factory.GetTreeList(nodeCnd, bizCnd, cache);
        }

        public virtual async Task<IList> GetTreeListAsync(object nodeCnd
          , object bizCnd, bool cache = true)
        {
            return await Factory.GetTreeListAsync(nodeCnd, bizCnd, cache);
        }

        public virtual IList GetTreeList(DBSession dbs, object nodeCnd
          , object bizCnd, bool cache = true)
        {
            return Factory.GetTreeList(dbs, nodeCnd, bizCnd, cache);
        }

        public virtual async Task<IList> GetTreeListAsync(DBSession dbs
          , object nodeCnd, object bizCnd, bool cache = true)
        {
            return await Factory.GetTreeListAsync(dbs, nodeCnd, bizCnd, cache);
        }

        public virtual IList GetXTreeList(object param = null, bool cache = true)
        {
            return Factory.GetXTreeList(param, cache);
        }

        public virtual async Task<IList> GetXTreeListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetXTreeListAsync(param, cache);
        }

        public virtual IList GetXTreeList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetXTreeList(dbs, param, cache);
        }

        public virtual async Task<IList> GetXTreeListAsync(DBSession dbs, object param
          , bool cache = true)
        {
            return await Factory.GetXTreeListAsync(dbs, param, cache);
        }

        public virtual IList GetXTreeList(object nodeCnd, object bizCnd, bool cache = true)
        {
            return Factory.GetXTreeList(nodeCnd, bizCnd, cache);
        }

        public virtual async Task<IList> GetXTreeListAsync(object nodeCnd
          , object bizCnd, bool cache = true)
        {
            return await Factory.GetXTreeListAsync(nodeCnd, bizCnd, cache);
        }

        public virtual IList GetXTreeList(DBSession dbs, object nodeCnd
          , object bizCnd, bool cache = true)
        {
            return Factory.GetXTreeList(dbs, nodeCnd, bizCnd, cache);
        }

        public virtual async Task<IList> GetXTreeListAsync(DBSession dbs
          , object nodeCnd, object bizCnd, bool cache = true)
        {
            return await Factory.GetXTreeListAsync(dbs, nodeCnd, bizCnd, cache);
        }

        public virtual IList GetBizList(object param = null, bool cache = true)
        {
            return Factory.GetBizList(param, cache);
        }

        public virtual async Task<IList> GetBizListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetBizListAsync(param, cache);
        }

        public virtual IList GetBizList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetBizList(dbs, param, cache);
        }

        public virtual async Task<IList> GetBizListAsync(DBSession dbs, object param
          , bool cache = true)
        {
            return await Factory.GetBizListAsync(dbs, param, cache);
        }

        public virtual IList GetOrphanBizList(object param = null, bool cache = true)
        {
            return Factory.GetOrphanBizList(param, cache);
        }

        public virtual async Task<IList> GetOrphanBizListAsync(object param = null
          , bool cache = true)
        {
            return await Factory.GetOrphanBizListAsync(param, cache);
        }

        public virtual IList GetOrphanBizList(DBSession dbs, object param, bool cache = true)
        {
            return Factory.GetOrphanBizList(dbs, param, cache);
        }

        public virtual async Task<IList> GetOrphanBizListAsync(DBSession dbs
          , object param, bool cache = true)
        {
            return await Factory.GetOrphanBizListAsync(dbs, param, cache);
        }

        public virtual IList GetTreeProxyList(string cnd)
        {
            return Factory.GetTreeProxyList(cnd);
        }

        public virtual async Task<IList> GetTreeProxyListAsync(string cnd)
        {
            return await Factory.GetTreeProxyListAsync(cnd);
        }

        public virtual string GetTreeCondition(ETreePart treePart
          , string alias, string nodeCnd, bool biz = false)
        {
            return Factory.GetTreeCondition(treePart, alias, nodeCnd, biz);
        }

        public virtual string GetSqlTreeCondition(ETreePart treePart
          , string alias, string nodeCnd, bool biz = false)
        {
            return Factory.GetSqlTreeCondition(treePart, alias, nodeCnd, biz);
        }

        /// <summary>
        /// This wrapper makes no AllowMerge check before forwarding; src, dst and param go to the
        /// inner factory unchanged.
        /// </summary>
        public virtual void Merge(ITreeNode src, ITreeNode dst, object param = null)
        {
            Factory.Merge(src, dst, param);
        }

        /// <summary>
        /// Public virtual entry; overriding this changes calls made directly and those made through
        /// the IViewFactory interface.
        /// </summary>
        public virtual object GetView(object param, EViewAction action)
        {
            return Factory.GetView(param, action);
        }

        /// <summary>
        /// These session GetList overloads and the ISession GetListAsync are non-virtual, while
        /// GetList(param) and the other GetListAsync overloads are virtual. A subclass can
        /// therefore reshape only the overloads that do not take an ISession or a DBSession.
        /// </summary>
        public IList GetList(DBSession dbs, object param)
        {
            return ((IFactory)Factory).GetList(dbs, param);
        }

        public IList GetList(ISession s, object param)
        {
            return ((IFactory)Factory).GetList(s, param);
        }

        public async Task<IList> GetListAsync(ISession s, object param)
        {
            return await ((IFactory)Factory).GetListAsync(s, param);
        }

    }
}
