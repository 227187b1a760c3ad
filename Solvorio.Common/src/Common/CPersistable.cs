// CPersistable: the base of every stored business object. It saves, validates, deletes and reloads the object through
// NHibernate, tracks what changed since it was loaded, and offers the static HQL lookups (Get, GetList, Exist...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using MySqlConnector;
using NHibernate;
using NHibernate.Classic;
using NHibernate.Collection;
using NHibernate.Transform;
using Solvorio.Resource;

namespace Solvorio.Common
{
    public class CPersistable : IPersistable, IBizObject, ILifecycle
    {
        #region Stored properties

        public virtual int ID { get; set; }
        public virtual int ObjVer { get; set; }
        public virtual bool IsIdle { get; set; }
        public virtual bool IsSystemObj { get; set; }

        public virtual decimal Vald0 { get; set; }
        public virtual decimal Vald1 { get; set; }
        public virtual decimal Vald2 { get; set; }
        public virtual decimal Vald3 { get; set; }
        public virtual decimal Vald4 { get; set; }
        public virtual decimal Vald5 { get; set; }

        public virtual string Vals0 { get; set; }
        public virtual string Vals1 { get; set; }
        public virtual string Vals2 { get; set; }
        public virtual string Vals3 { get; set; }
        public virtual string Vals4 { get; set; }
        public virtual string Vals5 { get; set; }

        public virtual bool Valb0 { get; set; }
        public virtual bool Valb1 { get; set; }
        public virtual bool Valb2 { get; set; }
        public virtual bool Valb3 { get; set; }
        public virtual bool Valb4 { get; set; }
        public virtual bool Valb5 { get; set; }
        public virtual bool Valb6 { get; set; }

        /// <summary>
        /// Extra values of the object as one JSON text; ExtraValsObject reads and writes it.
        /// </summary>
        public virtual string ExtraVals { get; set; }

        #endregion

        #region State

        public bool IsActive { get => !IsIdle; set => IsIdle = !value; }
        public virtual bool IsNew => ID == 0;
        public virtual string ClassName { get => GetType().FullName; set { } }
        public virtual object Tag { get; set; }

        public virtual string LogDescription => ToString();
        public virtual string FullLogDescription => LogDescription;

        protected bool? _canEdit;
        protected bool? _canDelete;
        protected bool? _canIdle;
        /// <summary>
        /// Why CanEdit or CanDelete refused, for the UI to show.
        /// </summary>
        public string _msg;
        public virtual bool CanEdit { get => _canEdit ?? true; set => _canEdit = value; }
        public virtual bool CanDelete { get => _canDelete ?? true; set => _canDelete = value; }
        public virtual bool CanIdle { get => _canIdle ?? !IsIdle; set => _canIdle = value; }

        private Newtonsoft.Json.Linq.JObject extraValsObject;
        /// <summary>
        /// ExtraVals as a JSON object; changes to it are written back to ExtraVals before saving.
        /// </summary>
        public Newtonsoft.Json.Linq.JObject ExtraValsObject
            => extraValsObject ?? (extraValsObject = ExtraVals.Empty() ? new Newtonsoft.Json.Linq.JObject() : Newtonsoft.Json.Linq.JObject.Parse(ExtraVals));

        /// <summary>
        /// Actions run by the DBSession around the commit, keyed "AfterSave.", "AfterSaved.", "AfterDelete." or
        /// "AfterDeleted." plus a name.
        /// </summary>
        public Dictionary<string, Action<ISession>> PersisableAcions { get; set; }

        public void AddPersisableAcions(string key, Action<ISession> action)
        {
            PersisableAcions = PersisableAcions ?? new Dictionary<string, Action<ISession>>();
            PersisableAcions[key] = action;
        }

        /// <summary>
        /// The stored values as they were loaded, filled when NHibernate loads the object.
        /// </summary>
        public string[] LoadedProperties { get; set; }
        public object[] LoadedStates { get; set; }
        public NHibernate.Type.IType[] LoadedTypes { get; set; }

        public object GetLoadedState(string propertyName)
        {
            var i = Array.IndexOf(LoadedProperties ?? new string[0], propertyName);
            return i < 0 ? null : LoadedStates[i];
        }

        public NHibernate.Type.IType GetLoadedType(string propertyName)
        {
            var i = Array.IndexOf(LoadedProperties ?? new string[0], propertyName);
            return i < 0 ? null : LoadedTypes[i];
        }

        private bool? manualDirty;

        /// <summary>
        /// A value set by SetDirty wins; forceManual looks at that value only. Otherwise a new object is dirty, and a
        /// loaded one when a stored value differs from the loaded one (deep: also a changed child item).
        /// </summary>
        public bool IsDirty(bool forceManual = false, bool deep = true)
        {
            if (manualDirty.HasValue)
                return manualDirty.Value;
            if (forceManual)
                return false;
            if (IsNew)
                return true;
            return (LoadedProperties ?? new string[0]).Any(p => IsDirty(p, deep));
        }

        public bool IsDirty(bool checkChildItems) => IsDirty(false, checkChildItems);

        public bool IsDirty(string propertyName, bool deep = true)
        {
            if (IsNew)
                return true;
            var property = getProperty(propertyName);
            var i = Array.IndexOf(LoadedProperties ?? new string[0], propertyName);
            if (property == null || i < 0)
                return false;
            var loaded = LoadedStates[i];
            var current = property.GetValue(this, null);
            if (current is IPersistentCollection collection)
                return collection.IsDirty || deep && collection.WasInitialized && ((IEnumerable)current).OfType<IPersistable>().Any(x => x.IsDirty(false, true));
            if (current is byte[] bytes)
                return !(loaded is byte[] old && bytes.SequenceEqual(old));
            if (current is IEnumerable items && !(current is string))
                return deep && items.OfType<IPersistable>().Any(x => x.IsDirty(false, true));
            if (current is IBizObject biz || loaded is IBizObject)
                return (current as IBizObject)?.ID != (loaded as IBizObject)?.ID || deep && (current as IPersistable)?.IsDirty(false, false) == true;
            return !Equals(current, loaded);
        }

        /// <summary>
        /// true or false fixes what IsDirty answers; null returns it to comparing the values.
        /// </summary>
        public void SetDirty(bool? manualDirty)
        {
            this.manualDirty = manualDirty;
        }

        /// <summary>
        /// Puts back the values the object was loaded with.
        /// </summary>
        public void UndoDirty()
        {
            for (int i = 0; i < (LoadedProperties?.Length ?? 0); i++)
                getProperty(LoadedProperties[i])?.SetValue(this, LoadedStates[i]);
            manualDirty = null;
        }

        /// <summary>
        /// Logging of this object's changes is paused and resumed with the program's log.
        /// </summary>
        public void SuspendLogging() => Log.SuspendLogging();
        public void ResumeLogging() => Log.ResumeLogging();

        /// <summary>
        /// Whether the object holds child items; deep also counts the items' own items.
        /// </summary>
        public bool HasAnyItem(bool deep = true)
        {
            foreach (var p in GetType().GetProperties().Where(p => typeof(IEnumerable).IsAssignableFrom(p.PropertyType) && p.PropertyType.IsInterface && p.PropertyType.IsGenericType))
            {
                var items = (p.GetValue(this, null) as IEnumerable)?.OfType<IPersistable>().ToList();
                if (items?.Count > 0 && (!deep || items.Any(x => !x.IsIdle)))
                    return true;
            }
            return false;
        }

        #endregion

        #region Save, delete, idle, reload

        public virtual void Save() => CalrenorOther.DoWithDBSession(dbs => Save(dbs));
        public virtual void Save(DBSession dbs) => Save(dbs.Session);
        public virtual void Save(ISession s) => CalrenorOther.RunSync(() => SaveAsync(s, null));

        public virtual Task SaveAsync() => CalrenorOther.DoAsyncWithDBSession(dbs => SaveAsync(dbs, null));
        public virtual Task SaveAsync(DBSession dbs, object xParam) => SaveAsync(dbs.Session, xParam);

        /// <summary>
        /// Validates the object (a failure throws ValidationException) and saves it in the session; the session's
        /// commit writes it. xParam is what the overriding classes take (the current user for documents).
        /// </summary>
        public virtual async Task SaveAsync(ISession s, object xParam = null)
        {
            Validate(s, true);
            if (extraValsObject != null)
                ExtraVals = extraValsObject.ToString(Newtonsoft.Json.Formatting.None);
            await s.SaveOrUpdateAsync(this);
            changed(GetType());
        }

        public virtual int Delete() => CalrenorOther.RunWithDBSession(dbs => Delete(dbs), true);
        public virtual int Delete(DBSession dbs) => Delete(dbs.Session);

        public virtual int Delete(ISession s)
        {
            s.Delete(this);
            changed(GetType());
            return 1;
        }

        public virtual Task DeleteAsync() => CalrenorOther.DoAsyncWithDBSession(dbs => DeleteAsync(dbs));
        public virtual Task DeleteAsync(DBSession dbs) => DeleteAsync(dbs.Session);

        public virtual async Task DeleteAsync(ISession s)
        {
            await s.DeleteAsync(this);
            changed(GetType());
        }

        public virtual void SetIdle() => CalrenorOther.DoWithDBSession(dbs => SetIdle(dbs));
        public virtual void SetIdle(DBSession dbs) => SetIdle(dbs.Session);

        public virtual void SetIdle(ISession s)
        {
            IsIdle = true;
            Save(s);
        }

        /// <summary>
        /// A fresh copy of the object from the database, with its items loaded.
        /// </summary>
        public virtual object Reload() => CalrenorOther.RunWithDBISession(s => Reload(s));
        public virtual object Reload(DBSession dbs) => Reload(dbs.Session);

        public virtual object Reload(ISession s)
        {
            if (s.Contains(this))
                s.Refresh(this);
            var result = s.Contains(this) ? this : s.Get(GetType(), ID);
            (result as IPersistable)?.OnGetX(s);
            return result;
        }

        /// <summary>
        /// Loads what a full copy of the object needs (its items and references) while the session is open.
        /// </summary>
        public virtual void OnGetX(ISession s)
        {
            foreach (var p in GetType().GetProperties().Where(p => typeof(IPersistentCollection).IsAssignableFrom(p.PropertyType) || p.PropertyType.IsInterface && typeof(IEnumerable).IsAssignableFrom(p.PropertyType)))
            {
                if (p.GetIndexParameters().Length == 0 && p.GetGetMethod() != null && p.GetValue(this, null) is IPersistentCollection collection && !collection.WasInitialized)
                    NHibernateUtil.Initialize(collection);
            }
        }

        #endregion

        #region Validation

        private readonly List<ValidationException> validationExceptions = new List<ValidationException>();

        public void AddValidationException(ValidationException ve)
        {
            if (ve != null)
                validationExceptions.Add(ve);
        }

        public void AddValidationException(string msg)
        {
            if (!msg.Empty())
                validationExceptions.Add(new ValidationException(msg));
        }

        /// <summary>
        /// Takes over the problems that another object's OnValidate collected, each headed by title when one is given.
        /// </summary>
        public void AddValidationException(CPersistable other, string title = null)
        {
            foreach (var ve in other?.validationExceptions.ToList() ?? new List<ValidationException>())
                validationExceptions.Add(title.Empty() ? ve : new ValidationException(ve.PropertyName, title + ": " + ve.Message, ve));
        }

        /// <summary>
        /// Collects the object's problems through OnValidate and returns them one a line; with asException a problem
        /// is thrown as ValidationException.
        /// </summary>
        public virtual string Validate(bool asException = true) => CalrenorOther.RunWithDBISession(s => Validate(s, asException));
        public virtual string Validate(DBSession dbs, bool asException = true) => Validate(dbs.Session, asException);

        public virtual string Validate(ISession s, bool asException = true)
        {
            validationExceptions.Clear();
            OnValidate(s);
            if (asException)
                ThrowValidatoinExceptionIfExists();
            return validationMessage;
        }

        public List<ValidationException> ValidationExceptions => validationExceptions;

        private string validationMessage =>
            string.Join(Environment.NewLine, validationExceptions.Select(x => x.Message).Where(x => !x.Empty()).Distinct());

        /// <summary>
        /// Throws the problems collected so far as one ValidationException; a single one as it is, so that its kind
        /// (DocNoExistException) reaches the callers that catch it.
        /// </summary>
        public void ThrowValidatoinExceptionIfExists()
        {
            var msg = validationMessage;
            if (!msg.Empty())
                throw validationExceptions.Count == 1 ? validationExceptions[0] : new ValidationException(null, msg);
        }

        public virtual void OnValidate(ISession s)
        {
        }

        /// <summary>
        /// Whether another object of the same table holds the object's value of the field.
        /// </summary>
        public static bool ExistByField(ISession s, CPersistable obj, string fieldName) =>
            ValidateExistByField(s, obj, fieldName, fieldName) != null;

        /// <summary>
        /// A problem when another object of the same table holds the object's value of a field: notAllowEmpty and
        /// notAllowNull also refuse an empty value, caseSensitive compares strings as written; format is an extra
        /// condition on the other objects.
        /// </summary>
        public static ValidationException ValidateExistByField(ISession s, CPersistable obj, string title, string fieldName,
            bool notAllowEmpty = false, bool notAllowNull = false, bool caseSensitive = false, string format = null)
        {
            var value = obj.getProperty(fieldName)?.GetValue(obj, null);
            if (value == null || value is string str && str.Trim().Empty())
                return (value == null ? notAllowNull : notAllowEmpty) || notAllowEmpty ? new ValidationException(fieldName, "{0} وارد نشده است".Translate(title)) : null;
            string field = "{0}." + fieldName;
            string cnd;
            if (value is string text)
                cnd = caseSensitive ? Condition.Make(field, text) : Condition.Make("Lower(" + field + ")", text.ToLower());
            else if (value is IBizObject biz)
                cnd = field + ".ID = " + biz.ID;
            else if (value is bool b)
                cnd = field + " = " + (b ? 1 : 0);
            else
                cnd = field + " = " + Convert.ToString(value is Enum ? Convert.ToInt64(value) : value, System.Globalization.CultureInfo.InvariantCulture);
            var type = HBFactory.Instance().Config?.GetClassMapping(obj.GetType())?.RootClazz?.MappedClass ?? obj.GetType();
            if (Exist(s, type, Condition.Merge(cnd, "{0}.ID <> " + obj.ID, format)))
                return new ValidationException(fieldName, "{0} '{1}' تكراري است".Translate(title, value));
            return null;
        }

        /// <summary>
        /// ValidateExistByField with a condition on the other objects.
        /// </summary>
        public static ValidationException ValidateExistByField<T>(ISession s, T obj, string title, string fieldName,
            bool isTran, bool isPubTran, bool isStat, string condition) where T : CPersistable
            => ValidateExistByField(s, (CPersistable)obj, title, fieldName, true, true, true, condition);

        /// <summary>
        /// Refuses to go on when the object was changed (its version moved on) since the caller read it.
        /// </summary>
        public static void ValidateObjectVersion(int currentVersion, int readVersion, string description)
        {
            if (currentVersion != readVersion)
                throw new ValidationException("{0} توسط كاربر ديگري تغيير كرده است. دوباره بازخواني شود".Translate(description));
        }

        #endregion

        #region Lifecycle

        public virtual LifecycleVeto OnSave(ISession s)
        {
            return beforeWrite();
        }

        public virtual LifecycleVeto OnUpdate(ISession s)
        {
            return beforeWrite();
        }

        /// <summary>
        /// Before a row is written: what an override put into ExtraValsObject is stored too, and the class is marked
        /// changed.
        /// </summary>
        private LifecycleVeto beforeWrite()
        {
            if (extraValsObject != null)
                ExtraVals = extraValsObject.ToString(Newtonsoft.Json.Formatting.None);
            changed(GetType());
            return LifecycleVeto.NoVeto;
        }

        public virtual LifecycleVeto OnDelete(ISession s)
        {
            changed(GetType());
            return LifecycleVeto.NoVeto;
        }

        /// <summary>
        /// Keeps the loaded values, which IsDirty compares with.
        /// </summary>
        public virtual void OnLoad(ISession s, object id)
        {
            var entry = s.GetSessionImplementation().PersistenceContext.GetEntry(this);
            if (entry?.LoadedState == null)
                return;
            LoadedProperties = entry.Persister.PropertyNames;
            LoadedStates = (object[])entry.LoadedState.Clone();
            LoadedTypes = entry.Persister.PropertyTypes;
            manualDirty = null;
        }

        #endregion

        #region Log

        /// <summary>
        /// The stored values for the activity log, named by their display names; for an update only the changed ones,
        /// each with its old and new value. Properties marked [Loggable(false)] are left out.
        /// </summary>
        public TextValues[] GetLogState(bool forUpdate)
        {
            var meta = HBFactory.Instance().Factory?.GetClassMetadata(GetType());
            if (meta == null)
                return null;
            var result = new List<TextValues>();
            var values = meta.GetPropertyValues(this);
            for (int i = 0; i < meta.PropertyNames.Length; i++)
            {
                var property = getProperty(meta.PropertyNames[i]);
                if (meta.PropertyTypes[i].IsCollectionType || property?.GetCustomAttribute<LoggableAttribute>()?.Loggable == false)
                    continue;
                var title = property.GetCustomAttribute<System.ComponentModel.DisplayNameAttribute>()?.DisplayName ?? property.Name;
                if (!forUpdate)
                    result.Add(new TextValues(title, new[] { logValue(values[i]) }));
                else if (IsDirty(property.Name, false))
                    result.Add(new TextValues(title, new[] { logValue(GetLoadedState(property.Name)), logValue(values[i]) }));
            }
            return result.ToArray();
        }

        private static object logValue(object value) => value is IBizObject biz ? biz.ToString() : value;

        /// <summary>
        /// What the objects that refer to this one are: each referring table with its count of rows.
        /// </summary>
        public string[] GetSqlDependencies()
        {
            var table = HBFactory.Instance().GetTableName(GetType());
            var result = new List<string>();
            if (table == null || IsNew)
                return result.ToArray();
            using (var cnn = new MySqlConnection(HBFactory.Instance().ConnectionString()))
            {
                cnn.Open();
                var refs = new List<Tuple<string, string>>();
                var cmd = cnn.CreateCommand();
                cmd.CommandText = "select TABLE_NAME, COLUMN_NAME from information_schema.KEY_COLUMN_USAGE where TABLE_SCHEMA = database() and REFERENCED_TABLE_NAME = @table and REFERENCED_COLUMN_NAME = 'ID'";
                cmd.Parameters.AddWithValue("@table", table);
                using (var reader = cmd.ExecuteReader())
                    while (reader.Read())
                        refs.Add(Tuple.Create(reader.GetString(0), reader.GetString(1)));
                foreach (var r in refs)
                {
                    cmd = cnn.CreateCommand();
                    cmd.CommandText = "select count(*) from `" + r.Item1.Replace("`", "``") + "` where `" + r.Item2.Replace("`", "``") + "` = @id";
                    cmd.Parameters.AddWithValue("@id", ID);
                    var count = Convert.ToInt32(cmd.ExecuteScalar());
                    if (count > 0)
                        result.Add(r.Item1 + ": " + count);
                }
            }
            return result.ToArray();
        }

        #endregion

        #region Export and import

        public class ObjStateLoadingArgs : EventArgs
        {
            public bool Cancel { get; set; }
        }

        public class ObjStatePropertyLoadingArgs : ObjStateLoadingArgs
        {
            public PropertyInfo Property { get; set; }
            public object Value { get; set; }
        }

        /// <summary>
        /// Where LoadObjState writes: Data maps "Type#ID" to the object's stored values, references and items given as
        /// such keys; the callbacks can leave an object or a property out, or change a value.
        /// </summary>
        public class LoadObjStateArgs
        {
            public IDictionary<string, IDictionary<string, object>> Data { get; set; }
            public Stack<string> TmpStk { get; set; }
            public DBSession Dbs { get; set; }
            public Action<object, ObjStateLoadingArgs> LoadingCallback { get; set; }
            public Action<object, ObjStatePropertyLoadingArgs> PropLoadingCallback { get; set; }
        }

        public string ObjKey => GetType() + "#" + ID;

        /// <summary>
        /// Writes the object's stored values into args.Data; deep also writes the objects it refers to, withItems its
        /// child items. False when the loading callback leaves the object out.
        /// </summary>
        public bool LoadObjState(LoadObjStateArgs args, bool deep, bool withItems)
        {
            if (args.Data.ContainsKey(ObjKey) || args.TmpStk?.Contains(ObjKey) == true)
                return true;
            var e = new ObjStateLoadingArgs();
            args.LoadingCallback?.Invoke(this, e);
            if (e.Cancel)
                return false;
            var meta = HBFactory.Instance().Factory.GetClassMetadata(GetType());
            var state = new Dictionary<string, object>();
            var collections = new Dictionary<string, IEnumerable>();
            args.TmpStk?.Push(ObjKey);
            try
            {
                foreach (var name in meta.PropertyNames)
                {
                    var pe = new ObjStatePropertyLoadingArgs { Property = getProperty(name), Value = meta.GetPropertyValue(this, name) };
                    args.PropLoadingCallback?.Invoke(this, pe);
                    if (pe.Cancel || pe.Property == null)
                        continue;
                    if (pe.Value is CPersistable reference)
                    {
                        if (!deep || reference.LoadObjState(args, deep, withItems))
                            state[name] = reference.ObjKey;
                    }
                    else if (pe.Value is IEnumerable items && !(pe.Value is string) && !(pe.Value is byte[]))
                    {
                        if (withItems)
                            collections[name] = items;
                    }
                    else
                        state[name] = pe.Value is Enum ? pe.Value.ToString() : pe.Value;
                }
            }
            finally
            {
                args.TmpStk?.Pop();
            }
            // The entry follows the objects it refers to (but those on the stack, a cycle) and precedes its items, which
            // refer back to it: an import builds the entries in this order.
            args.Data[ObjKey] = state;
            foreach (var c in collections)
                state[c.Key] = c.Value.Cast<object>().Where(x => !(x is CPersistable item) || item.LoadObjState(args, deep, withItems))
                    .Select(x => x is CPersistable item ? item.ObjKey : x).ToArray();
            return true;
        }

        /// <summary>
        /// Fills a new object from the values LoadObjState wrote under key; references and items are taken from
        /// objects by their keys.
        /// </summary>
        public virtual void InitNew(string key, IDictionary<string, object> data, IDictionary<string, CPersistable> objects, DBSession dbs)
        {
            foreach (var kv in data)
            {
                var property = getProperty(kv.Key);
                if (property == null || !property.CanWrite || kv.Key == nameof(ID) || kv.Key == nameof(ObjVer))
                    continue;
                if (kv.Value is string refKey && refKey.Contains("#") && !isSimpleType(property.PropertyType))
                    property.SetValue(this, objects.TryGetValue(refKey, out var reference) ? reference : null, null);
                else if (kv.Value is IEnumerable keys && !(kv.Value is string) && !(kv.Value is byte[]))
                {
                    var items = property.GetValue(this, null);
                    if (items == null && property.PropertyType.IsInterface && property.PropertyType.IsGenericType)
                        property.SetValue(this, items = Activator.CreateInstance(typeof(BindingSet<>).MakeGenericType(property.PropertyType.GetGenericArguments())), null);
                    var add = items?.GetType().GetInterfaces().FirstOrDefault(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(ICollection<>))?.GetMethod("Add");
                    var element = add?.GetParameters()[0].ParameterType;
                    foreach (var value in keys)
                        if (value is IConvertible && objects.TryGetValue(Convert.ToString(value), out var item))
                            add?.Invoke(items, new object[] { item });
                        else if (element?.IsInstanceOfType(value) == true)
                            add.Invoke(items, new object[] { value });
                }
                else if (kv.Value == null || property.PropertyType.IsInstanceOfType(kv.Value))
                    property.SetValue(this, kv.Value, null);
                else
                {
                    var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    property.SetValue(this, type.IsEnum ? Enum.Parse(type, Convert.ToString(kv.Value))
                        : type == typeof(byte[]) ? Convert.FromBase64String(Convert.ToString(kv.Value)) : Convert.ChangeType(kv.Value, type), null);
                }
            }
        }

        // The most derived property of the name: one hidden with "new" (CPersonLeaf.BizRef) makes GetProperty ambiguous.
        private PropertyInfo getProperty(string name)
        {
            for (var type = GetType(); type != null; type = type.BaseType)
                if (type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly) is PropertyInfo property)
                    return property;
            return null;
        }

        private static bool isSimpleType(Type type) => type.IsValueType || type == typeof(string) || type == typeof(byte[]);

        #endregion

        #region GetOrNew

        /// <summary>
        /// How an imported copy of this object matches a stored one: the class's [GetOrNew] attribute.
        /// </summary>
        public virtual GetOrNewAttribute GetOrNewAttribute(IDictionary<string, object> sourceData)
        {
            return GetType().GetCustomAttribute<GetOrNewAttribute>(true)?.Clone();
        }

        #endregion

        #region Result cache

        private static readonly Dictionary<Type, long> changes = new Dictionary<Type, long>();
        private static readonly Dictionary<string, long> cacheVals = new Dictionary<string, long>();
        private static readonly Dictionary<string, object> cachedResults = new Dictionary<string, object>();
        private static long changeCount;

        internal static void changed(Type type)
        {
            lock (changes)
                changes[type] = ++changeCount;
        }

        private static long lastChange(Type[] types)
        {
            lock (changes)
                return changes.Where(c => types.Any(t => t != null && t.IsAssignableFrom(c.Key))).Select(c => c.Value).DefaultIfEmpty(0).Max();
        }

        /// <summary>
        /// Whether no object of these types was saved or deleted since UpdateCacheVal marked the named value.
        /// </summary>
        public static bool ValidateCacheVal(string name, Type[] types)
        {
            lock (cacheVals)
                return cacheVals.TryGetValue(name, out var at) && lastChange(types) <= at;
        }

        public static void UpdateCacheVal(string name, Type[] types)
        {
            var at = changeCount;
            lock (cacheVals)
                cacheVals[name] = at;
        }

        #endregion

        #region Queries

        private const string alias = "this_";

        /// <summary>
        /// The HQL of a query on type: a text starting with select or from is taken whole; otherwise it is the
        /// condition ({0} stands for the object), which may start with where, order by or group by.
        /// </summary>
        private static string makeHql(Type type, QueryParam qp, string fetch = null, string cntSelect = null)
        {
            var cnd = qp.Condition?.Trim() ?? "";
            var lower = cnd.ToLower();
            if (lower.StartsWith("select ") || lower.StartsWith("from "))
                return cnd;
            var from = qp.From;
            var a = alias;
            if (from.Empty())
                from = (qp.ClassName.Empty() ? type.FullName : qp.ClassName) + " " + a;
            else
            {
                var words = from.Trim().Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                // A From that names its alias {0} ("CBatch {0}") keeps the default alias.
                if (words.Length > 1 && words[1] != "{0}" && !new[] { "left", "inner", "join", "right", "where", "," }.Contains(words[1].ToLower()))
                    a = words[1].ToLower() == "as" && words.Length > 2 ? words[2] : words[1];
            }
            var select = cntSelect ?? qp.Select;
            // With joins and no select, the rows are still the objects themselves.
            if (select.Empty() && !qp.Join.Empty())
                select = "{0}";
            var hql = (select.Empty() ? "" : "Select " + select + " ") + "From " + from + " " + qp.Join + " " + fetch;
            if (!cnd.Empty())
                hql += lower.StartsWith("where ") || lower.StartsWith("order by") || lower.StartsWith("group by") ? " " + cnd : " Where " + cnd;
            if (!qp.Sort.Empty())
                hql += " Order By " + qp.Sort;
            return hql.Replace("{0}", a);
        }

        public static string MakeQuery(Type type, string join, string condition, string select)
            => makeHql(type, new QueryParam { Join = join, Condition = condition, Select = select }).Replace(alias, "mq_");

        private static QueryParam toParam(object param)
        {
            return param as QueryParam ?? new QueryParam { Condition = param as string };
        }

        private static IQuery makeQuery(ISession s, string hql, Type result, QueryParam qp, int? max)
        {
            var q = s.CreateQuery(hql.CalrenorPersianCharNormalization()).SetTimeout(1000);
            if (qp.ResultTransformer != null)
                q.SetResultTransformer(qp.ResultTransformer);
            else if (result == typeof(ViewModel))
                q.SetResultTransformer(new AliasToViewModelResultTransformer());
            else if (result == typeof(BViewModel))
                q.SetResultTransformer(new AliasToBViewModelResultTransformer());
            else if (result == typeof(CViewModel))
                q.SetResultTransformer(new AliasToCViewModelResultTransformer());
            else if (result == typeof(TextValue))
                q.SetResultTransformer(new TextValueResultTransformer());
            else if (hql.ToLower().Contains(" fetch ") && qp.Select.Empty())
                q.SetResultTransformer(Transformers.DistinctRootEntity);
            if (qp.Start > 0)
                q.SetFirstResult(qp.Start.Value);
            if (max != null || qp.Limit > 0)
                q.SetMaxResults(max ?? qp.Limit.Value);
            return q;
        }

        /// <summary>
        /// The query's rows of type T. Without a session a read-only one is opened for the query; cache keeps the
        /// rows of a sessionless query until an object of the type is saved or deleted. getX loads the objects fully.
        /// </summary>
        private static async Task<IList<T>> list<T>(ISession s, Type type, object param, string fetch, bool cache, bool getX, int? max, bool async, Type result = null)
        {
            // A proxy's rows (GenericDocProxy) are those of the entity that it is named after (CGenericDoc).
            if (typeof(PersistableProxy).IsAssignableFrom(type))
                type = type.Assembly.GetType(type.Namespace + ".C" + type.Name.Replace("Proxy", "")) ?? type;
            var qp = toParam(param);
            var hql = makeHql(type, qp, fetch);
            var key = (result ?? typeof(T)).FullName + "|" + type?.FullName + "|" + getX + "|" + max + "|" + qp.Start + "|" + qp.Limit + "|" + hql;
            var types = new[] { type };
            cache = cache && s == null && qp.ResultTransformer == null;
            if (cache && ValidateCacheVal(key, types))
                lock (cachedResults)
                    if (cachedResults.TryGetValue(key, out var cached))
                        return (IList<T>)cached;
            var dbs = s == null ? new DBSession(true) : null;
            var ss = s ?? dbs.Session;
            try
            {
                var q = makeQuery(ss, hql, result ?? typeof(T), qp, max);
                var rows = async ? await q.ListAsync<T>() : q.List<T>();
                if (getX)
                    foreach (var x in rows.OfType<IPersistable>())
                        x.OnGetX(ss);
                if (cache)
                {
                    UpdateCacheVal(key, types);
                    lock (cachedResults)
                        cachedResults[key] = rows;
                }
                return rows;
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + hql, ex);
            }
            finally
            {
                dbs?.Close();
            }
        }

        private static async Task<object> get(ISession s, Type type, object param, Type result, bool cache, bool getX, bool async)
        {
            if (param == null)
                return null;
            if (param is int || param is long)
            {
                var id = Convert.ToInt32(param);
                if (id == 0)
                    return null;
                if (s != null && !cache && HBFactory.Instance().Config?.GetClassMapping(type) != null)
                {
                    var x = async ? await s.GetAsync(type, id) : s.Get(type, id);
                    if (getX)
                        (x as IPersistable)?.OnGetX(s);
                    return x;
                }
                param = "{0}.ID = " + id;
            }
            return (await list<object>(s, type, param, null, cache, getX, 1, async, result)).FirstOrDefault();
        }

        private static T cast<T>(object x) => x == null ? default(T) : x is T t ? t : typeof(T) == typeof(object[]) ? (T)(object)new[] { x } : (T)Convert.ChangeType(x, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));

        private static T sync<T>(Task<T> task) => task.GetAwaiter().GetResult();

        // Get: the first object of type T (or of the given type) by ID, condition or QueryParam.
        public static T Get<T>(int id) => cast<T>(sync(get(null, typeof(T), id, typeof(T), false, false, false)));
        public static T Get<T>(DBSession dbs, int id) => Get<T>(dbs?.Session, id);
        public static T Get<T>(ISession s, int id) => cast<T>(sync(get(s, typeof(T), id, typeof(T), false, false, false)));
        // By an ID that may be missing (int?): none gives default(T).
        public static T Get<T>(object id) => cast<T>(sync(get(null, typeof(T), id, typeof(T), false, false, false)));
        public static T Get<T>(string condition, bool cache = false) => cast<T>(sync(get(null, typeof(T), condition ?? "", typeof(T), cache, false, false)));
        public static T Get<T>(DBSession dbs, string condition, bool cache = false) => Get<T>(dbs?.Session, condition, cache);
        public static T Get<T>(ISession s, string condition, bool cache = false) => cast<T>(sync(get(s, typeof(T), condition ?? "", typeof(T), cache, false, false)));
        public static T Get<T>(QueryParam qp, bool cache = false) => Get<T>((ISession)null, typeof(T), qp, cache);
        public static T Get<T>(DBSession dbs, QueryParam qp, bool cache = false) => Get<T>(dbs?.Session, typeof(T), qp, cache);
        public static T Get<T>(ISession s, QueryParam qp, bool cache = false) => Get<T>(s, typeof(T), qp, cache);
        public static T Get<T>(Type type, int id) => cast<T>(sync(get(null, type, id, typeof(T), false, false, false)));
        public static T Get<T>(Type type, QueryParam qp, bool cache = false) => Get<T>((ISession)null, type, qp, cache);
        public static T Get<T>(DBSession dbs, Type type, QueryParam qp, bool cache = false) => Get<T>(dbs?.Session, type, qp, cache);
        public static T Get<T>(ISession s, Type type, QueryParam qp, bool cache = false) => cast<T>(sync(get(s, type, qp, typeof(T), cache, false, false)));
        public static TResult Get<TResult, T>(QueryParam qp, bool cache = false) => Get<TResult>((ISession)null, typeof(T), qp, cache);
        public static TResult Get<TResult, T>(DBSession dbs, QueryParam qp, bool cache = false) => Get<TResult>(dbs?.Session, typeof(T), qp, cache);
        public static TResult Get<TResult, T>(ISession s, QueryParam qp, bool cache = false) => Get<TResult>(s, typeof(T), qp, cache);
        public static object Get(Type type, object param, bool cache = false) => Get((ISession)null, type, param, cache);
        public static object Get(DBSession dbs, Type type, object param, bool cache = false) => Get(dbs?.Session, type, param, cache);
        public static object Get(ISession s, Type type, object param, bool cache = false) => sync(get(s, type, param, type, cache, false, false));

        public static Task<T> GetAsync<T>(int id) => GetAsync<T>((ISession)null, id);
        public static Task<T> GetAsync<T>(DBSession dbs, int id) => GetAsync<T>(dbs?.Session, id);
        public static async Task<T> GetAsync<T>(ISession s, int id) => cast<T>(await get(s, typeof(T), id, typeof(T), false, false, true));
        public static Task<T> GetAsync<T>(string condition, bool cache = false) => GetAsync<T>((ISession)null, condition, cache);
        public static Task<T> GetAsync<T>(DBSession dbs, string condition, bool cache = false) => GetAsync<T>(dbs?.Session, condition, cache);
        public static async Task<T> GetAsync<T>(ISession s, string condition, bool cache = false) => cast<T>(await get(s, typeof(T), condition ?? "", typeof(T), cache, false, true));
        public static Task<T> GetAsync<T>(QueryParam qp, bool cache = false) => GetAsync<T>((ISession)null, typeof(T), qp, cache);
        public static Task<T> GetAsync<T>(DBSession dbs, QueryParam qp, bool cache = false) => GetAsync<T>(dbs?.Session, typeof(T), qp, cache);
        public static Task<T> GetAsync<T>(ISession s, QueryParam qp, bool cache = false) => GetAsync<T>(s, typeof(T), qp, cache);
        public static Task<T> GetAsync<T>(Type type, QueryParam qp, bool cache = false) => GetAsync<T>((ISession)null, type, qp, cache);
        public static Task<T> GetAsync<T>(DBSession dbs, Type type, QueryParam qp, bool cache = false) => GetAsync<T>(dbs?.Session, type, qp, cache);
        public static async Task<T> GetAsync<T>(ISession s, Type type, QueryParam qp, bool cache = false) => cast<T>(await get(s, type, qp, typeof(T), cache, false, true));
        public static Task<TResult> GetAsync<TResult, T>(QueryParam qp, bool cache = false) => GetAsync<TResult>((ISession)null, typeof(T), qp, cache);
        public static Task<TResult> GetAsync<TResult, T>(DBSession dbs, QueryParam qp, bool cache = false) => GetAsync<TResult>(dbs?.Session, typeof(T), qp, cache);
        public static Task<TResult> GetAsync<TResult, T>(ISession s, QueryParam qp, bool cache = false) => GetAsync<TResult>(s, typeof(T), qp, cache);
        public static Task<object> GetAsync(Type type, object param, bool cache = false) => GetAsync((ISession)null, type, param, cache);
        public static Task<object> GetAsync(DBSession dbs, Type type, object param, bool cache = false) => GetAsync(dbs?.Session, type, param, cache);
        public static Task<object> GetAsync(ISession s, Type type, object param, bool cache = false) => get(s, type, param, type, cache, false, true);

        // GetX: Get with the object fully loaded (OnGetX).
        public static T GetX<T>(int id) => GetX<T>((ISession)null, id);
        public static T GetX<T>(DBSession dbs, int id) => GetX<T>(dbs?.Session, id);
        public static T GetX<T>(ISession s, int id) => cast<T>(sync(get(s, typeof(T), id, typeof(T), false, true, false)));
        public static T GetX<T>(object id) => cast<T>(sync(get(null, typeof(T), id, typeof(T), false, true, false)));
        public static T GetX<T>(string condition) => GetX<T>((ISession)null, condition);
        public static T GetX<T>(DBSession dbs, string condition) => GetX<T>(dbs?.Session, condition);
        public static T GetX<T>(ISession s, string condition) => cast<T>(sync(get(s, typeof(T), condition ?? "", typeof(T), false, true, false)));
        public static T GetX<T>(QueryParam qp) => GetX<T>((ISession)null, qp);
        public static T GetX<T>(DBSession dbs, QueryParam qp) => GetX<T>(dbs?.Session, qp);
        public static T GetX<T>(ISession s, QueryParam qp) => cast<T>(sync(get(s, typeof(T), qp, typeof(T), false, true, false)));
        public static object GetX(Type type, object param) => GetX((ISession)null, type, param);
        public static object GetX(DBSession dbs, Type type, object param) => GetX(dbs?.Session, type, param);
        public static object GetX(ISession s, Type type, object param) => sync(get(s, type, param, type, false, true, false));

        public static Task<T> GetXAsync<T>(int id) => GetXAsync<T>((ISession)null, id);
        public static Task<T> GetXAsync<T>(DBSession dbs, int id) => GetXAsync<T>(dbs?.Session, id);
        public static async Task<T> GetXAsync<T>(ISession s, int id) => cast<T>(await get(s, typeof(T), id, typeof(T), false, true, true));
        public static Task<T> GetXAsync<T>(string cond) => GetXAsync<T>((ISession)null, cond);
        public static Task<T> GetXAsync<T>(DBSession dbs, string cond) => GetXAsync<T>(dbs?.Session, cond);
        public static async Task<T> GetXAsync<T>(ISession s, string cond) => cast<T>(await get(s, typeof(T), cond ?? "", typeof(T), false, true, true));
        public static Task<T> GetXAsync<T>(QueryParam qp) => GetXAsync<T>((ISession)null, qp);
        public static Task<T> GetXAsync<T>(DBSession dbs, QueryParam qp) => GetXAsync<T>(dbs?.Session, qp);
        public static async Task<T> GetXAsync<T>(ISession s, QueryParam qp) => cast<T>(await get(s, typeof(T), qp, typeof(T), false, true, true));
        public static Task<object> GetXAsync(Type type, object param) => GetXAsync((ISession)null, type, param);
        public static Task<object> GetXAsync(DBSession dbs, Type type, object param) => GetXAsync(dbs?.Session, type, param);
        public static Task<object> GetXAsync(ISession s, Type type, object param) => get(s, type, param, type, false, true, true);

        public static T GetFirst<T>(string hql) => Get<T>(hql);

        // GetList: the objects (or selected values) of type T or of the given type, by condition or QueryParam.
        public static List<T> GetList<T>() => GetList<T>((ISession)null, typeof(T), (string)null);
        public static List<T> GetList<T>(string condition, bool cache = false) => GetList<T>((ISession)null, typeof(T), condition, cache);
        public static List<T> GetList<T>(DBSession dbs, string condition = null, bool cache = false) => GetList<T>(dbs?.Session, typeof(T), condition, cache);
        public static List<T> GetList<T>(ISession s, string condition = null, bool cache = false) => GetList<T>(s, typeof(T), condition, cache);
        public static List<T> GetList<T>(QueryParam qp, bool cache = false) => GetList<T>((ISession)null, typeof(T), qp, cache);
        public static List<T> GetList<T>(DBSession dbs, QueryParam qp, bool cache = false) => GetList<T>(dbs?.Session, typeof(T), qp, cache);
        public static List<T> GetList<T>(ISession s, QueryParam qp, bool cache = false) => GetList<T>(s, typeof(T), qp, cache);
        public static List<T> GetList<T>(Type type, object param, bool cache = false) => GetList<T>((ISession)null, type, param, cache);
        public static List<T> GetList<T>(DBSession dbs, Type type, object param, bool cache = false) => GetList<T>(dbs?.Session, type, param, cache);
        public static List<T> GetList<T>(ISession s, Type type, object param, bool cache = false) => sync(list<T>(s, type, param ?? "", null, cache, false, null, false)).ToList();
        public static List<T> GetList<T>(DBSession dbs, string fetch, string condition, bool cache = false) => GetList<T>(dbs?.Session, typeof(T), fetch, condition, cache);
        public static List<T> GetList<T>(Type type, string fetch, string condition, bool cache = false) => GetList<T>((ISession)null, type, fetch, condition, cache);
        public static List<T> GetList<T>(string join, string condition, bool cache = false) => GetList<T>((ISession)null, typeof(T), new QueryParam { Join = join, Condition = condition }, cache);
        public static List<T> GetList<T>(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetList<T>(dbs?.Session, type, fetch, condition, cache);
        public static List<T> GetList<T>(ISession s, Type type, string fetch, string condition, bool cache = false) => sync(list<T>(s, type, condition ?? "", fetch, cache, false, null, false)).ToList();
        public static List<TResult> GetList<TResult, T>(QueryParam qp, bool cache = false) => GetList<TResult>((ISession)null, typeof(T), qp, cache);
        public static List<TResult> GetList<TResult, T>(DBSession dbs, QueryParam qp, bool cache = false) => GetList<TResult>(dbs?.Session, typeof(T), qp, cache);
        public static List<TResult> GetList<TResult, T>(ISession s, QueryParam qp, bool cache = false) => GetList<TResult>(s, typeof(T), qp, cache);
        public static List<TResult> GetList<TResult, T>(string condition, bool cache = false) => GetList<TResult>((ISession)null, typeof(T), condition, cache);
        public static IList GetList(Type type, object param, bool cache = false) => GetList((ISession)null, type, param, cache);
        public static IList GetList(DBSession dbs, Type type, object param, bool cache = false) => GetList(dbs?.Session, type, param, cache);
        public static IList GetList(ISession s, Type type, object param, bool cache = false) => GetList<object>(s, type, param, cache);
        public static IList GetList(Type type, string fetch, string condition, bool cache = false) => GetList((ISession)null, type, fetch, condition, cache);
        public static IList GetList(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetList(dbs?.Session, type, fetch, condition, cache);
        public static IList GetList(ISession s, Type type, string fetch, string condition, bool cache = false) => GetList<object>(s, type, fetch, condition, cache);
        public static IList GetList(ISession s, Type type, string fetch, QueryParam qp, bool cache = false) => sync(list<object>(s, type, qp, fetch, cache, false, null, false)).ToList();

        public static Task<IList<T>> GetListAsync<T>() => GetListAsync<T>((ISession)null, typeof(T), (string)null);
        public static Task<IList<T>> GetListAsync<T>(string condition, bool cache = false) => GetListAsync<T>((ISession)null, typeof(T), condition, cache);
        public static Task<IList<T>> GetListAsync<T>(DBSession dbs, string condition = null, bool cache = false) => GetListAsync<T>(dbs?.Session, typeof(T), condition, cache);
        public static Task<IList<T>> GetListAsync<T>(ISession s, string condition = null, bool cache = false) => GetListAsync<T>(s, typeof(T), condition, cache);
        public static Task<IList<T>> GetListAsync<T>(QueryParam qp, bool cache = false) => GetListAsync<T>((ISession)null, typeof(T), qp, cache);
        public static Task<IList<T>> GetListAsync<T>(DBSession dbs, QueryParam qp, bool cache = false) => GetListAsync<T>(dbs?.Session, typeof(T), qp, cache);
        public static Task<IList<T>> GetListAsync<T>(ISession s, QueryParam qp, bool cache = false) => GetListAsync<T>(s, typeof(T), qp, cache);
        public static Task<IList<T>> GetListAsync<T>(Type type, object param, bool cache = false) => GetListAsync<T>((ISession)null, type, param, cache);
        public static Task<IList<T>> GetListAsync<T>(DBSession dbs, Type type, object param, bool cache = false) => GetListAsync<T>(dbs?.Session, type, param, cache);
        public static Task<IList<T>> GetListAsync<T>(ISession s, Type type, object param, bool cache = false) => list<T>(s, type, param ?? "", null, cache, false, null, true);
        public static Task<IList<T>> GetListAsync<T>(Type type, string fetch, string condition, bool cache = false) => GetListAsync<T>((ISession)null, type, fetch, condition, cache);
        public static Task<IList<T>> GetListAsync<T>(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetListAsync<T>(dbs?.Session, type, fetch, condition, cache);
        public static Task<IList<T>> GetListAsync<T>(ISession s, Type type, string fetch, string condition, bool cache = false) => list<T>(s, type, condition ?? "", fetch, cache, false, null, true);
        public static Task<IList<TResult>> GetListAsync<TResult, T>(QueryParam qp, bool cache = false) => GetListAsync<TResult>((ISession)null, typeof(T), qp, cache);
        public static Task<IList<TResult>> GetListAsync<TResult, T>(DBSession dbs, QueryParam qp, bool cache = false) => GetListAsync<TResult>(dbs?.Session, typeof(T), qp, cache);
        public static Task<IList<TResult>> GetListAsync<TResult, T>(ISession s, QueryParam qp, bool cache = false) => GetListAsync<TResult>(s, typeof(T), qp, cache);
        public static Task<IList> GetListAsync(Type type, object param, bool cache = false) => GetListAsync((ISession)null, type, param, cache);
        public static Task<IList> GetListAsync(DBSession dbs, Type type, object param, bool cache = false) => GetListAsync(dbs?.Session, type, param, cache);
        public static async Task<IList> GetListAsync(ISession s, Type type, object param, bool cache = false) => (IList)await GetListAsync<object>(s, type, param, cache);
        public static Task<IList> GetListAsync(Type type, string fetch, string condition, bool cache = false) => GetListAsync((ISession)null, type, fetch, condition, cache);
        public static Task<IList> GetListAsync(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetListAsync(dbs?.Session, type, fetch, condition, cache);
        public static async Task<IList> GetListAsync(ISession s, Type type, string fetch, string condition, bool cache = false) => (IList)await GetListAsync<object>(s, type, fetch, condition, cache);

        // GetXList: GetList with the objects fully loaded (OnGetX).
        public static List<T> GetXList<T>() => GetXList<T>((ISession)null, typeof(T), null, null);
        public static List<T> GetXList<T>(string condition, bool cache = false) => GetXList<T>((ISession)null, typeof(T), null, condition, cache);
        public static List<T> GetXList<T>(DBSession dbs, string condition, bool cache = false) => GetXList<T>(dbs?.Session, typeof(T), null, condition, cache);
        public static List<T> GetXList<T>(ISession s, string condition, bool cache = false) => GetXList<T>(s, typeof(T), null, condition, cache);
        public static List<T> GetXList<T>(Type type, string fetch, string condition, bool cache = false) => GetXList<T>((ISession)null, type, fetch, condition, cache);
        public static List<T> GetXList<T>(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetXList<T>(dbs?.Session, type, fetch, condition, cache);
        public static List<T> GetXList<T>(ISession s, Type type, string fetch, string condition, bool cache = false) => sync(list<T>(s, type, condition ?? "", fetch, cache, true, null, false)).ToList();
        public static IList GetXList(Type type, string condition, bool cache = false) => GetXList<object>((ISession)null, type, null, condition, cache);
        public static IList GetXList(DBSession dbs, Type type, string condition, bool cache = false) => GetXList<object>(dbs?.Session, type, null, condition, cache);
        public static IList GetXList(ISession s, Type type, string condition, bool cache = false) => GetXList<object>(s, type, null, condition, cache);
        public static IList GetXList(Type type, string fetch, string condition, bool cache = false) => GetXList<object>((ISession)null, type, fetch, condition, cache);
        public static IList GetXList(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetXList<object>(dbs?.Session, type, fetch, condition, cache);
        public static IList GetXList(ISession s, Type type, string fetch, string condition, bool cache = false) => GetXList<object>(s, type, fetch, condition, cache);

        public static Task<IList<T>> GetXListAsync<T>(string condition, bool cache = false) => GetXListAsync<T>((ISession)null, typeof(T), null, condition, cache);
        public static Task<IList<T>> GetXListAsync<T>(ISession s, string condition, bool cache = false) => GetXListAsync<T>(s, typeof(T), null, condition, cache);
        public static Task<IList<T>> GetXListAsync<T>(Type type, string fetch, string condition, bool cache = false) => GetXListAsync<T>((ISession)null, type, fetch, condition, cache);
        public static Task<IList<T>> GetXListAsync<T>(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetXListAsync<T>(dbs?.Session, type, fetch, condition, cache);
        public static Task<IList<T>> GetXListAsync<T>(ISession s, Type type, string fetch, string condition, bool cache = false) => list<T>(s, type, condition ?? "", fetch, cache, true, null, true);
        /// <summary>
        /// activeOnly leaves out the idle objects.
        /// </summary>
        public static async Task<IList> GetXListAsync(Type type, string condition, bool cache = false, bool activeOnly = false)
            => (IList)await GetXListAsync<object>((ISession)null, type, null, activeOnly ? Condition.Merge(Condition.GetActiveCondition("{0}"), condition) : condition, cache);
        public static Task<IList> GetXListAsync(DBSession dbs, Type type, string condition, bool cache = false) => GetXListAsync(dbs?.Session, type, condition, cache);
        public static async Task<IList> GetXListAsync(ISession s, Type type, string condition, bool cache = false) => (IList)await GetXListAsync<object>(s, type, null, condition, cache);
        public static Task<IList> GetXListAsync(Type type, string fetch, string condition, bool cache = false) => GetXListAsync((ISession)null, type, fetch, condition, cache);
        public static Task<IList> GetXListAsync(DBSession dbs, Type type, string fetch, string condition, bool cache = false) => GetXListAsync(dbs?.Session, type, fetch, condition, cache);
        public static async Task<IList> GetXListAsync(ISession s, Type type, string fetch, string condition, bool cache = false) => (IList)await GetXListAsync<object>(s, type, fetch, condition, cache);

        // Exist: whether an object matches; the async form also gives the first match's ID.
        public static bool Exist<T>(string condition = null, string Joins = null) => Exist((ISession)null, typeof(T), condition, Joins);
        public static bool Exist<T>(DBSession dbs, string condition, string Joins = null) => Exist(dbs?.Session, typeof(T), condition, Joins);
        public static bool Exist<T>(ISession s, string condition, string Joins = null) => Exist(s, typeof(T), condition, Joins);
        public static bool Exist<T>(QueryParam qp) => Exist<T>((ISession)null, qp);
        public static bool Exist<T>(DBSession dbs, QueryParam qp) => Exist<T>(dbs?.Session, qp);
        public static bool Exist<T>(ISession s, QueryParam qp) => sync(exist(s, typeof(T), qp, false)).Item1;
        public static bool Exist(Type type, string condition, string Joins = null) => Exist((ISession)null, type, condition, Joins);
        public static bool Exist(DBSession dbs, Type type, string condition, string Joins = null) => Exist(dbs?.Session, type, condition, Joins);
        public static bool Exist(ISession s, Type type, string condition, string Joins = null) => sync(exist(s, type, new QueryParam { Condition = condition, Join = Joins }, false)).Item1;
        public static Task<Tuple<bool, int>> ExistAsync<T>(string condition) => ExistAsync((ISession)null, typeof(T), condition);
        public static Task<Tuple<bool, int>> ExistAsync<T>(ISession s, string condition) => ExistAsync(s, typeof(T), condition);
        public static Task<Tuple<bool, int>> ExistAsync(Type type, string condition) => ExistAsync((ISession)null, type, condition);
        public static Task<Tuple<bool, int>> ExistAsync(ISession s, Type type, string condition) => exist(s, type, new QueryParam { Condition = condition }, true);

        private static async Task<Tuple<bool, int>> exist(ISession s, Type type, QueryParam qp, bool async)
        {
            var ids = await list<int>(s, type, new QueryParam { Condition = qp.Condition, Join = qp.Join, Select = "{0}.ID", From = qp.From }, null, false, false, 1, async);
            return Tuple.Create(ids.Count > 0, ids.FirstOrDefault());
        }

        // HQL and SQL texts given whole.
        public static IList<T> GetHqlList<T>(string hql) => DBSession.GetList<T>(null, hql);
        public static IList GetList(string hql) => DBSession.GetList(null, hql);
        public static Task<IList<T>> GetHqlListAsync<T>(string hql) => DBSession.GetListAsync<T>(null, hql);
        public static IList<T> GetSqlList<T>(string sql) => sync(sqlList<T>(sql, false));
        public static Task<IList<T>> GetSqlListAsync<T>(string sql) => sqlList<T>(sql, true);

        private static async Task<IList<T>> sqlList<T>(string sql, bool async)
        {
            var dbs = new DBSession(true);
            try
            {
                var q = dbs.Session.CreateSQLQuery(sql.CalrenorPersianCharNormalization()).SetTimeout(1000);
                if (typeof(T) == typeof(ViewModel))
                    q.SetResultTransformer(new AliasToViewModelResultTransformer());
                else if (typeof(T) == typeof(CViewModel))
                    q.SetResultTransformer(new AliasToCViewModelResultTransformer());
                else if (typeof(T) == typeof(BViewModel))
                    q.SetResultTransformer(new AliasToBViewModelResultTransformer());
                // A scalar as the type asked (MariaDB's count is a long).
                else if (typeof(T).IsPrimitive || typeof(T) == typeof(decimal))
                    return (async ? await q.ListAsync<object>() : q.List<object>()).Select(v => (T)Convert.ChangeType(v, typeof(T))).ToList();
                return async ? await q.ListAsync<T>() : q.List<T>();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + sql, ex);
            }
            finally
            {
                dbs.Close();
            }
        }

        /// <summary>
        /// HQL bulk update of the objects of T with the ID (or of type by condition); versioned also moves their
        /// ObjVer on.
        /// </summary>
        public static Task<int> UpdateFieldsAsync<T>(ISession s, int id, string set, bool versioned = false)
            => UpdateFieldsAsync(s, typeof(T), "ID = " + id, set, versioned);

        public static int UpdateFields<T>(int id, string set, bool versioned = false)
            => sync(UpdateFieldsAsync(typeof(T), "ID = " + id, set, versioned));

        public static Task<int> UpdateFieldsAsync(Type type, string condition, string set, bool versioned = false)
            => CalrenorOther.RunAsyncWithDBISession(s => UpdateFieldsAsync(s, type, condition, set, versioned), true);

        public static async Task<int> UpdateFieldsAsync(ISession s, Type type, string condition, string set, bool versioned = false)
        {
            var count = await s.CreateQuery("Update " + (versioned ? "versioned " : "") + type.FullName + " Set " + set + (condition.Empty() ? "" : " Where " + condition))
                .ExecuteUpdateAsync();
            changed(type);
            return count;
        }

        #endregion
    }
}
