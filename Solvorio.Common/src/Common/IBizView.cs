/*
 * Declares the contracts that tie input controls, factories, views and form-field containers
 * together. An IFactory supplies business objects and lists through overloads that take an
 * NHibernate ISession, a DBSession or neither, and it also prepares an IView and builds a CReport2
 * from a FactoryReportParam. IFormFieldControl extends ICalrenorControl with a FormField and
 * condition text. IFormFieldContainer groups FormFields and IFormViews and builds a combined
 * condition and a ViewModel from them. The remaining interfaces describe views, command sets and
 * business objects, including those with attachments.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
using NHibernate;
namespace Solvorio.Common
{
    public interface ICalrenorControl
    {
        string Title { get; set; }
        string Text { get; set; }
        Image Image { get; set; }

        event EventHandler Changed;
        bool HasValue { get; }

        object Value { get; set; }
        bool ReadOnly { get; set; }
        bool Visible { get; set; }
        bool Enabled { get; set; }
        /// <summary>
        /// Because value defaults to null, an implementer cannot tell an omitted argument from an
        /// explicit null.
        /// </summary>
        void Reset(object value = null);
    }

    public interface IFormFieldControl : ICalrenorControl
    {
        FormField Field { get; set; }
        /// <summary>
        /// FromValue and ToValue are get-only here. Through this interface, only Value can be
        /// assigned.
        /// </summary>
        object FromValue { get; }
        object ToValue { get; }
        bool AutoCheck { get; set; }
        string ConditionTitle { get; }
        /// <summary>
        /// alias prefixes the column names. sql selects SQL output rather than a display condition.
        /// </summary>
        string GetCondition(string alias = null, bool ignoreCustom = false, bool sql = false);

        /// <summary>
        /// These are settable delegates, not events. Assigning one replaces any earlier handler
        /// instead of adding to it.
        /// </summary>
        Action<IFormFieldControl> OnValidated { get; set; }
        Action<IFormFieldControl> OnChanged { get; set; }

        void Refresh();
    }

#pragma warning disable 0108
    /// <summary>
    /// Warning 0108 is disabled because IFactory&lt;T&gt; below hides these members on purpose with
    /// typed versions.
    /// </summary>
    public interface IFactory : IViewFactory
    {
        string System { get; }
        Type BizType { get; }
        string BizTableName { get; }
        bool AllowInsert { get; }
        bool AllowEdit { get; }
        bool AllowMerge { get; }
        bool AllowDelete { get; }
        object GetBiz(ISession s, object param);
        /// <summary>
        /// A call with a literal null as the first argument matches both this overload and the
        /// ISession one. It needs a cast unless one of the two types converts to the other.
        /// </summary>
        object GetBiz(DBSession dbs, object param);
        object GetBiz(object param);
        /// <summary>
        /// The argument order here is (param, dbs), which is the reverse of GetBiz and GetList.
        /// </summary>
        object NewBiz(object param, DBSession dbs);
        object NewBiz(object param);
        string BizTitle { get; }
        string BizPluralTitle { get; }
        string NewBizTitle { get; }
        string ManagerTitle { get; }
        Image BizImage { get; }
        /// <summary>
        /// Each GetList overload has a Task-returning twin that takes the same arguments.
        /// </summary>
        IList GetList(object param);
        Task<IList> GetListAsync(object param);
        IList GetList(DBSession dbs, object param);
        Task<IList> GetListAsync(DBSession dbs, object param);
        IList GetList(ISession s, object param);
        Task<IList> GetListAsync(ISession s, object param);
        string GetViewDataConditionMaker(IView view, object param);
        object GetViewData(IView view, object param);
        Task<object> GetViewDataAsync(IView view, object param);
        void InitView(IView view);
        void InitView(IView view, object param);

        IList<IFactory> GetImportFactories();
        void ImportFrom(IFactory factory, object param);
        bool CanInjectOn(IFactory fac);
        CReport2 Report(FactoryReportParam param);

        void Test();
    }

    /// <summary>
    /// Implementers must supply both the object-typed and the T-typed members, since the new
    /// declarations hide rather than replace the base members.
    /// </summary>
    public interface IFactory<T> : IFactory, IViewFactory
    {
        /// <summary>
        /// Which version a call reaches depends on the static type of the reference. Through an
        /// IFactory it gets the object-typed member, and through an IFactory&lt;T&gt; it gets the
        /// typed one.
        /// </summary>
        new T GetBiz(object param);
        new T GetBiz(DBSession dbs, object param);
        new T GetBiz(ISession s, object param);
        new T NewBiz(object param, DBSession dbs);
        new T NewBiz(object param);
        new IList<T> GetList(object param);
        new Task<IList<T>> GetListAsync(object param);
        new IList<T> GetList(DBSession dbs, object param);
        new Task<IList<T>> GetListAsync(DBSession dbs, object param);
        new IList<T> GetList(ISession s, object param);
        new Task<IList<T>> GetListAsync(ISession s, object param);
    }
#pragma warning restore 0108



    public interface IConditionView
    {
        object ConditionParam { get; set; }
    }

    public partial interface IView : IConditionView
    {
        EViewAction Action { get; set; }
        void SetAction(EViewAction action);
        string Caption { get; set; }
        Image Image { get; set; }
        void Close();
        string ToolTipText { get; set; }
        string ToolTipTitle { get; set; }
        /// <summary>
        /// Result and ResultValue are get-only, so callers can only read what the view produced.
        /// </summary>
        object Result { get; }
        object ResultValue { get; }
        object Parent { get; set; }
        IView Owner { get; set; }
        void SetParigoName(string id);
    }

    public interface IDataView : IView, IConditionView
    {
        object DataSource { get; set; }
        /// <summary>
        /// A CancelEventHandler lets a handler set Cancel on its CancelEventArgs before a refresh.
        /// </summary>
        event System.ComponentModel.CancelEventHandler BeforeRefresh;
    }

    public interface IEditView : IView, IConditionView
    {
        /// <summary>
        /// The "-ing" events use OperatingEventHandler, while ItemSaved and ItemDeleted use a
        /// different delegate, OperationEventHandler.
        /// </summary>
        event OperatingEventHandler ItemAdding;
        event OperatingEventHandler ItemSaving;
        event OperatingEventHandler ItemEditing;
        event OperatingEventHandler ItemDeleting;
        event OperationEventHandler ItemSaved;
        event OperationEventHandler ItemDeleted;
        void Refresh();
    }

    public interface IFactoryReportDialog
    {
        IFactory Factory { get; set; }
        FactoryReportParam Param { get; }
        string SearchText { set; }
    }

    public interface IBizObject
    {
        int ID { get; set; }
        bool IsIdle { get; set; }
        bool IsActive { get; set; }
        /// <summary>
        /// Any class satisfies this member through its public ToString, which is inherited from
        /// object when it is not overridden.
        /// </summary>
        string ToString();
    }

    public interface IBizObjects
    {
        IList DataSource { get; set; }
    }


    public interface IBizView
    {
        object BizObject { get; set; }
    }

    /// <summary>
    /// The mutators return the container itself so that calls can be chained.
    /// </summary>
    public interface IFormFieldContainer
    {
        /// <summary>
        /// A field can be located either by the FormField instance or by its name.
        /// </summary>
        int IndexOf(FormField item);
        int IndexOf(string itemName);
        IFormFieldContainer Insert(int index, FormField item);
        IFormFieldContainer Add(FormField item);
        IFormFieldContainer AddRange(IEnumerable<FormField> items);
        IFormFieldContainer Reset();
        Task<IFormFieldContainer> RequeryAsync();
        IFormFieldContainer OnReset(Action<IFormFieldContainer> action);
        IFormFieldContainer OnRequeryAsync(Func<IFormFieldContainer, Task<object>> action);
        IFormFieldContainer OnRequeryResult(Action<object> action);
        Task<object> GetMasterDataAsync();

        FormFieldCollection Fields { get; }
        /// <summary>
        /// When only alias is passed, fields arrives as an empty array, not null.
        /// </summary>
        string GetCondition(string alias = null, params string[] fields);
        string GetConditionTitle();
        /// <summary>
        /// With no names given, fieldNames is an empty array.
        /// </summary>
        ViewModel GetValues(params string[] fieldNames);
        IFormFieldContainer SetValues(ViewModel values);
        /// <summary>
        /// The indexer is get-only. Fields are added through Add, Insert or AddRange.
        /// </summary>
        FormField this[string name]  { get; }

        bool CustomQueryMode { get; set; }

        List<IFormView> Views { get; }
        IFormView CurrentView { get; set; }
        IFormFieldContainer AddView(IFormView view);
        bool IsCurrentView(string viewName);
        void BuildControls();
    }

    public interface IFormView
    {
        string Name { get; }
        List<ViewColumn> Columns { get; }
        IFormView AddColumn(ViewColumn column);
        IFormView AddColumnIF(bool condition, ViewColumn column);
        /// <summary>
        /// With the Func&lt;bool&gt; overload, the implementer decides whether and when to evaluate
        /// the condition. With the bool overload, the caller has already evaluated it.
        /// </summary>
        IFormView AddColumnIF(Func<bool> ifFunc, ViewColumn column);
        
        EViewType ViewType { get; set; }
        string Title { get; set; }
        bool IsDefault { get; set; }

        object UI { get; set; }
    }


    public interface ICommandSet
    {
        string Name { get; }
        string SubSys { get; }
        string Title { get; }
        bool IsDefault { get; }
        bool IsPermitted { get; }
        bool ActiveByDefault { get; }
    }

    public interface ICommandSet2 : ICommandSet
    {
        /// <summary>
        /// Because param defaults to null, omitting it and passing null look the same to the
        /// implementer.
        /// </summary>
        object InvokeMgrMethod(string name, object[] param = null);
    }

    /// <summary>
    /// Combines the NHibernate lifecycle callbacks with the business-object contract for records
    /// that carry attachments.
    /// </summary>
    public interface IAttachmentMaster : NHibernate.Classic.ILifecycle, IPersistable, IBizObject
    {
        /// <summary>
        /// Only AttachmentCount is settable; DocDescription and ModifiableAttachments are
        /// read-only.
        /// </summary>
        int AttachmentCount { get; set; }
        string DocDescription { get; }
        bool ModifiableAttachments { get; }
    }
}
