/*
 * Defines the base factory that creates, loads and lists business objects of type T through
 * CPersistable and DBSession, and that prepares views for them. It also defines a wrapper that
 * implements the same interfaces by forwarding almost every call to an inner IFactory<T>. CFactory
 * leaves creation, view building and view data to subclasses, and gives working defaults for
 * lookup, listing, titles and permissions. Its non-generic IFactory members and its
 * parameterless-session overloads all route into the typed, session-taking methods. Calling
 * InitView with a parameter links a data view's refresh to the async view-data method.
 */
using Solvorio.Resource;
using NHibernate;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Solvorio.Common
{
	/// <summary>
	/// Subclasses must supply System, NewBiz with a session, Test, GetView,
	/// GetViewDataConditionMaker and both GetViewData overloads that take an object.
	/// </summary>
	public abstract class CFactory<T> : IFactory<T>, IViewFactory
	{
		/// <summary>
		/// Explicit non-generic members forward to the typed methods. The list versions cast the
		/// result to IList, so the returned IList&lt;T&gt; must also implement the non-generic
		/// IList, or the cast throws InvalidCastException.
		/// </summary>
		object IFactory.NewBiz(object param, DBSession dbs) => NewBiz(param, dbs);
		object IFactory.NewBiz(object param) => NewBiz(param);
		object IFactory.GetBiz(object param) => GetBiz(param);
		object IFactory.GetBiz(DBSession dbs, object param) => GetBiz(dbs, param);
		object IFactory.GetBiz(ISession s, object param) => GetBiz(s, param);
		IList IFactory.GetList(object param) => (IList) GetList(param);
		IList IFactory.GetList(DBSession dbs, object param) => (IList) GetList(dbs, param);
		IList IFactory.GetList(ISession s, object param) => (IList) GetList(s, param);
		async System.Threading.Tasks.Task<IList> IFactory.GetListAsync(object param) => (IList) await GetListAsync(param);
		async System.Threading.Tasks.Task<IList> IFactory.GetListAsync(DBSession dbs, object param) => (IList) await GetListAsync(dbs, param);
		async System.Threading.Tasks.Task<IList> IFactory.GetListAsync(ISession s, object param) =>
			(IList) await GetListAsync(s, param);
		/// <summary>
		/// Importing is off by default: there are no import sources and ImportFrom does nothing
		/// until overridden.
		/// </summary>
		public virtual IList<IFactory> GetImportFactories() => null;
		public virtual void ImportFrom(IFactory factory, object param)
		{
		}
		/// <summary>
		/// True only when this factory's runtime type strictly derives from the other factory's
		/// runtime type, so two factories of the same class return false.
		/// </summary>
		public bool CanInjectOn(IFactory fac) => GetType().IsSubclassOf(fac?.GetType());

		public abstract string System { get; }
		public abstract T NewBiz(object param, DBSession dbs);

		/// <summary>
		/// Opens its own DBSession, builds the object through the abstract overload and closes the
		/// session before returning, so the object comes back detached from that session.
		/// </summary>
		public T NewBiz(object param)
		{
			var dbs = new DBSession(true, true);
			var ret = NewBiz(param, dbs);
			dbs.Close();
			return ret;
		}

		public abstract void Test();

		/// <summary>
		/// The three list overloads differ only in where the session comes from; each passes
		/// BizType and false to CPersistable.
		/// </summary>
		public virtual IList<T> GetList(ISession s, object param) =>
			CPersistable.GetList<T>(s, BizType, param, false);

		public virtual IList<T> GetList(DBSession dbs, object param) =>
			CPersistable.GetList<T>(dbs, BizType, param, false);

		public virtual IList<T> GetList(object param) => CPersistable.GetList<T>(BizType, param, false);

		public virtual async System.Threading.Tasks.Task<IList<T>> GetListAsync(ISession s, object param) =>
			await CPersistable.GetListAsync<T>(s, BizType, param, false);

		public virtual async System.Threading.Tasks.Task<IList<T>> GetListAsync(DBSession dbs, object param) =>
			await CPersistable.GetListAsync<T>(dbs, BizType, param, false);

		public virtual async System.Threading.Tasks.Task<IList<T>> GetListAsync(object param) =>
			await CPersistable.GetListAsync<T>(BizType, param, false);

		public virtual string BizTitle => "آيتم".Translate();

		/// <summary>
		/// Appends a suffix to the already translated singular title, joined by a zero-width
		/// non-joiner, and then translates the combined string again.
		/// </summary>
		public virtual string BizPluralTitle => (BizTitle + "\u200Cها").Translate();

		public virtual string NewBizTitle => "جديد".Translate();

		public virtual string ManagerTitle => "فهرست {0}".Translate(BizTitle);

		public virtual Type BizType => typeof(T);

		/// <summary>
		/// Reads the mapped table name for BizType from the NHibernate configuration that HBFactory
		/// holds.
		/// </summary>
		public virtual string BizTableName => HBFactory.Instance().Config.GetClassMapping(BizType).Table.Name;

		public virtual Image BizImage => ResourceMgr.Instance().GetIcon("biz");

		/// <summary>
		/// Insert and delete both follow AllowEdit unless a subclass overrides them, so setting
		/// AllowEdit to false turns off all three.
		/// </summary>
		public virtual bool AllowInsert => AllowEdit;

		public virtual bool AllowEdit => true;

		public virtual bool AllowMerge => false;

		public virtual bool AllowDelete => AllowEdit;

		/// <summary>
		/// Runs the ISession overload inside a session supplied by CalrenorOther.RunWithDBISession.
		/// </summary>
		public virtual T GetBiz(object param) => CalrenorOther.RunWithDBISession<T>(s => GetBiz(s, param), true);

		/// <summary>
		/// If dbs is null, a null session is passed on.
		/// </summary>
		public virtual T GetBiz(DBSession dbs, object param) => GetBiz(dbs?.Session, param);

		public virtual T GetBiz(ISession s, object param)
		{
			// Only a boxed int is treated as a primary key. Any other value goes through
			// Convert.ToString and a string lookup, so 42 looks up id 42, while 42L or "42" does a
			// lookup by the text "42".
			if (param is int)
				return (T) DBSession.Get(s, BizType, Convert.ToInt32(param));
			else
				return (T) CPersistable.Get(s, BizType, (object) Convert.ToString(param), false);
		}

		public abstract object GetView(object param, EViewAction action);

		public virtual CReport2 Report(FactoryReportParam param) => null;

		public abstract string GetViewDataConditionMaker(IView view, object param);

		public virtual void InitView(IView view)
		{
			view.Factory = this;
		}

		/// <summary>
		/// Each call adds another BeforeRefresh handler. On every refresh, that handler loads data
		/// asynchronously with the param captured here and assigns it as the view's DataSource.
		/// </summary>
		public virtual void InitView(IView view, object param)
		{
			InitView(view);
			if (view is IDataView)
				(view as IDataView).BeforeRefresh += async (s, e) =>
				{
					var dv = view as IDataView;
					var tmp = await GetViewDataAsync(view, param);
					dv.DataSource = tmp;
				};
		}

		public abstract object GetViewData(IView view, object param);

		public abstract System.Threading.Tasks.Task<object> GetViewDataAsync(IView view, object param);

		/// <summary>
		/// bizCnd is ignored. The cast to object picks the abstract (IView, object) overload
		/// instead of calling this one again; the async version below does the same.
		/// </summary>
		public virtual object GetViewData(IView view, string nodeCnd, string bizCnd) =>
			GetViewData(view, (object) nodeCnd);

		public virtual async System.Threading.Tasks.Task<object> GetViewDataAsync(IView view, string nodeCnd, string bizCnd) =>
			await GetViewDataAsync(view, (object) nodeCnd);
	}

	/// <summary>
	/// Decorator over an existing factory. Most members forward to Factory, and subclasses can
	/// override the virtual ones to change single behaviours. Unlike CFactory, it implements
	/// GetView instead of leaving it abstract.
	/// </summary>
	public abstract class CFactoryWrapper<T> : IFactory<T>, IViewFactory
	{
		public CFactoryWrapper(IFactory<T> factory)
		{
			Factory = factory;
		}

		protected IFactory<T> Factory { get; }

		public virtual string System => Factory.System;

		public virtual Type BizType => Factory.BizType;

		public virtual string BizTableName => Factory.BizTableName;

		public virtual bool AllowInsert => Factory.AllowInsert;

		public virtual bool AllowEdit => Factory.AllowEdit;

		public virtual bool AllowMerge => Factory.AllowMerge;

		public virtual bool AllowDelete => Factory.AllowDelete;

		T IFactory<T>.GetBiz(object param) => Factory.GetBiz(param);

		T IFactory<T>.GetBiz(DBSession dbs, object param) => Factory.GetBiz(dbs, param);

		T IFactory<T>.GetBiz(ISession s, object param) => Factory.GetBiz(s, param);

		object IFactory.GetBiz(object param) => Factory.GetBiz(param);

		object IFactory.GetBiz(DBSession dbs, object param) => Factory.GetBiz(dbs, param);

		object IFactory.GetBiz(ISession s, object param) => Factory.GetBiz(s, param);

		public virtual T NewBiz(object param, DBSession dbs) => Factory.NewBiz(param, dbs);

		public T NewBiz(object param) => Factory.NewBiz(param);

		public virtual string ManagerTitle => Factory.ManagerTitle;

		public virtual string NewBizTitle => Factory.NewBizTitle;

		IList<T> IFactory<T>.GetList(object param) => Factory.GetList(param);

		IList<T> IFactory<T>.GetList(DBSession dbs, object param) => Factory.GetList(dbs, param);

		IList<T> IFactory<T>.GetList(ISession s, object param) => Factory.GetList(s, param);

		async System.Threading.Tasks.Task<IList<T>> IFactory<T>.GetListAsync(object param) =>
			await Factory.GetListAsync(param);

		async System.Threading.Tasks.Task<IList<T>> IFactory<T>.GetListAsync(DBSession dbs, object param) =>
			await Factory.GetListAsync(dbs, param);

		async System.Threading.Tasks.Task<IList<T>> IFactory<T>.GetListAsync(ISession s, object param) =>
			await Factory.GetListAsync(s, param);

		public virtual T GetBiz(DBSession dbs, object param) => Factory.GetBiz(dbs, param);

		object IFactory.NewBiz(object param, DBSession dbs) => NewBiz(param, dbs);

		object IFactory.NewBiz(object param) => NewBiz(param);

		public virtual string BizTitle => Factory.BizTitle;

		public virtual string BizPluralTitle => Factory.BizPluralTitle;

		public virtual Image BizImage => Factory.BizImage;

		IList IFactory.GetList(object param) => ((IFactory) Factory).GetList(param);

		IList IFactory.GetList(DBSession dbs, object param) => ((IFactory) Factory).GetList(dbs, param);

		IList IFactory.GetList(ISession s, object param) => ((IFactory) Factory).GetList(s, param);

		async System.Threading.Tasks.Task<IList> IFactory.GetListAsync(object param) =>
			await ((IFactory) Factory).GetListAsync(param);

		async System.Threading.Tasks.Task<IList> IFactory.GetListAsync(DBSession dbs, object param) =>
			await ((IFactory) Factory).GetListAsync(dbs, param);

		async System.Threading.Tasks.Task<IList> IFactory.GetListAsync(ISession s, object param) =>
			await ((IFactory) Factory).GetListAsync(s, param);

		public virtual string GetViewDataConditionMaker(IView view, object param) =>
			Factory.GetViewDataConditionMaker(view, param);

		public virtual object GetViewData(IView view, object param) => Factory.GetViewData(view, param);

		public virtual async System.Threading.Tasks.Task<object> GetViewDataAsync(IView view, object param) =>
			await Factory.GetViewDataAsync(view, param);

		/// <summary>
		/// Views are bound to the wrapper, not to the inner factory. The overload that takes a
		/// parameter does not attach a refresh handler the way CFactory does.
		/// </summary>
		public virtual void InitView(IView view) => view.Factory = this;

		public virtual void InitView(IView view, object param) => InitView(view);

		object IViewFactory.GetView(object param, EViewAction action) =>
			GetView(param, action);

		/// <summary>
		/// Import sources and reports are not forwarded and default to null, but ImportFrom is
		/// passed on to the inner factory.
		/// </summary>
		public virtual IList<IFactory> GetImportFactories() => null;

		public virtual void ImportFrom(IFactory factory, object param)
		{
			Factory.ImportFrom(factory, param);
		}

		/// <summary>
		/// True when this wrapper's type strictly derives from fac's type, or whenever fac is not
		/// an IFactoryWrapper.
		/// </summary>
		public bool CanInjectOn(IFactory fac) => GetType().IsSubclassOf(fac.GetType()) || !(fac is IFactoryWrapper);

		public virtual CReport2 Report(FactoryReportParam param) => null;

		public void Test() => Factory.Test();

		public System.Collections.Generic.IList<T> GetList(object param) => Factory.GetList(param);

		public virtual System.Collections.Generic.IList<T> GetList(DBSession dbs, object param) =>
			Factory.GetList(dbs, param);

		public virtual object GetView(object param, EViewAction action) => Factory.GetView(param, action);
	}
}
