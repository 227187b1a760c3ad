/*
 * Stores named settings as key/value rows, read and written through an NHibernate session, with
 * two static caches in front: one for raw string values and one for persisted objects whose ID a
 * setting holds. Reads go through GetParam, which tries the string cache, then a registered
 * ParamConfig default, then the stored row; the int and object readers are built on it. SetParam
 * and DelParam write through a session and drop the key from both caches, but values changed by
 * other means stay stale until ClearCache is called. RegisterParams should run before reads so
 * that defaults and onLoad actions take effect.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System;
using Solvorio.Resource;
namespace Solvorio.Common
{
    [GetOrNew("Key", EGetOrNewMatchOptions.NewIfNotMatch)]
    public class Param
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string User { get; set; }
        /// <summary>
        /// Keyed by ParamConfig.Name; a later registration with the same name replaces the earlier
        /// one.
        /// </summary>
        public static Dictionary<string, ParamConfig> ParamConfigs = new Dictionary<string, ParamConfig>();
        /// <summary>
        /// Holds the value GetParam last resolved for each key, including defaults, so a key with
        /// no row caches its default or "".
        /// </summary>
        static Dictionary<string, string> cachedParam = new Dictionary<string, string>();
        /// <summary>
        /// Maps a setting key to the object whose ID that setting stores; only GetCachedParam fills
        /// it.
        /// </summary>
        static readonly Dictionary<string, object> cachedObjectParam = new Dictionary<string, object>();
        public static void RegisterParams(ParamConfig[] pcnfs)
        {
            if (pcnfs == null) return;
            foreach (var c in pcnfs)
                if (!c.Name.Empty()) ParamConfigs[c.Name] = c;
        }
        public static void ClearCache()
        {
            cachedObjectParam.Clear();
            cachedParam.Clear();
        }
        public static void ClearCache(string xKey)
        {
            cachedObjectParam?.Remove(xKey);
            cachedParam?.Remove(xKey);
        }
        public static void ClearCachedObject(int ID)
        {
            if (ID == 0) return;
            // Every key whose cached object has this ID is dropped, so several settings pointing
            // at one record all reload; the key list is built first because removing entries while
            // enumerating Keys would throw.
            var lst = cachedObjectParam?.Keys?.Where(x => (cachedObjectParam[x] as IPersistable)?.ID == ID)?.ToList();
            foreach (var key in lst) cachedObjectParam.Remove(key);
        }

        public static T GetCachedParam<T>(string xKey, bool throwExceptionIfNotDefined = false) where T : IPersistable
        {
            if (!(cachedObjectParam?.ContainsKey(xKey) ?? false))
                return CalrenorOther.RunWithDBISession(s => GetCachedParam<T>(s, xKey, throwExceptionIfNotDefined));
            return (T)cachedObjectParam[xKey];
        }
        public static T GetCachedParam<T>(DBSession dbs, string xKey) where T : IPersistable
            => GetCachedParam<T>(dbs.Session, xKey);
        public static T GetCachedParam<T>(NHibernate.ISession s, string xKey, bool throwExceptionIfNotDefined = false) where T : IPersistable
        {
            if (cachedObjectParam?.ContainsKey(xKey) ?? false)
                return (T)cachedObjectParam[xKey];
            // The setting is read as an int with cache and defaults on, and that number is the ID
            // passed to GetX; for example, a value of "42" loads record 42 of type T.
            var tmp = CPersistable.GetX<T>(s, Param.GetIntParam(s, xKey, true));
            // Only objects that were found are cached, so a missing one is looked up again on the
            // next call.
            if (tmp != null)
                cachedObjectParam[xKey] = tmp;
            else
            {
                // The message names the key and, if the key is registered, its translated Text.
                if (throwExceptionIfNotDefined)
                    throw new Exception("پارامتر {0} تعيين شود: {1}".Translate(xKey,
                      ParamConfigs.TryGetValue(xKey, out var cnf) ? cnf.Text?.Translate() : ""));
                return default;
            }
            return (T)cachedObjectParam[xKey];
        }

        public static string GetParam(string xKey, bool useCacheOrDefault = true)
        {
            return GetParam((NHibernate.ISession)null, xKey, useCacheOrDefault);
        }
        public static string GetParam(DBSession dbs, string xKey, bool useCacheOrDefault = true)
        {
            return GetParam(dbs?.Session, xKey, useCacheOrDefault);
        }
        public static string GetParam(NHibernate.ISession s, string xKey, bool useCacheOrDefault = true)
        {
            if (string.IsNullOrEmpty(xKey)) return "";
            // A cached entry wins over the database, and a cached null comes back as "".
            if (useCacheOrDefault && cachedParam.TryGetValue(xKey, out var value)) return value ?? "";
            string retVal = "";
            try
            {
                if (ParamConfigs.TryGetValue(xKey, out var cnf))
                {
                    // The default applies only when useCacheOrDefault is true; with false, a
                    // missing or empty row yields "".
                    if (!string.IsNullOrEmpty(cnf?.DefaultValue))
                        retVal = useCacheOrDefault ? cnf.DefaultValue : retVal;
                }
                // With no caller session, a temporary DBSession is opened here and closed in
                // finally; a session passed by the caller is left open.
                var dbs = s == null ? new DBSession(true) : null;
                s ??= dbs.Session;
                try
                {
                    // When HBFactory reports no connection, the row is read by a direct SQL query
                    // instead, with single quotes in the key doubled so the literal stays intact.
                    var x = HBFactory.Instance().Connected ? s.Get<Param>(xKey)?.Value :
                        Convert.ToString(DBOpr.GetSqlScaler($"Select PValue From Param Where PKey='{xKey.Replace("'", "''")}'"));
                    // An empty stored value does not override the default.
                    if (!string.IsNullOrEmpty(x))
                        retVal = x;
                    if (useCacheOrDefault)
                    {
                        // Values are cached only when useCacheOrDefault is true, and onLoad runs
                        // after each such load from the store.
                        if (cachedParam.ContainsKey(xKey)) cachedParam[xKey] = retVal; else cachedParam.Add(xKey, retVal);
                        cnf?.onLoad?.Invoke();
                    }
                }
                finally { dbs?.Close(); }
            }
            catch { }
            // Errors during the lookup are swallowed, so the caller gets whatever default or ""
            // was reached.
            return retVal ?? "";
        }
        public static bool ExistsParamByValue(IPersistable obj)
        {
            // New objects have no stored ID yet, so they never match.
            if (obj != null && !obj.IsNew)
                return ExistsParamByValue(obj.ID.ToString());
            return false;
        }
        public static bool ExistsParamByValue(string xValue)
        {
            // A value containing a quote is rejected rather than escaped, because it is placed
            // into the query text as is.
            if (string.IsNullOrEmpty(xValue) || xValue.Contains("'")) return false;
            try
            {
                // True when some row's PValue equals xValue; query errors give false.
                return !CalrenorOther.Empty(Convert.ToString(DBOpr.GetSqlScaler($"Select PKey From Param Where PValue='{xValue}'")));
            }
            catch { }
            return false;
        }
        public static int GetIntParam(string xKey, bool useCacheOrDefault = true)
            => GetParam((NHibernate.ISession)null, xKey, useCacheOrDefault).Val();
        public static int GetIntParam(DBSession dbs, string xKey, bool useCacheOrDefault = true)
            => GetParam(dbs?.Session, xKey, useCacheOrDefault).Val();
        public static int GetIntParam(NHibernate.ISession s, string xKey, bool useCacheOrDefault = true)
            => GetParam(s, xKey, useCacheOrDefault).Val();
        /// <summary>
        /// Uses its own DBSession and commits it; the overload that takes dbs leaves committing to
        /// the caller.
        /// </summary>
        public static void SetParam(string xKey, string xValue)
        {
            var dbs = new DBSession();
            SetParam(dbs, xKey, xValue);
            dbs.Commit();
        }
        public static void SetParam(DBSession dbs, string xKey, string xValue)
        {
            if (xKey.Empty())
                return;
            // The row is looked up by key; a new row is saved and an existing one updated.
            var p = (Param)dbs.Session.Get(typeof(Param), xKey);
            if (p == null)
            {
                p = new Param { Key = xKey, Value = xValue };
                dbs.Session.Save(p);
            }
            else
            {
                p.Value = xValue;
                dbs.Session.Update(p);
            }
            // Only this key's cache entries are dropped; objects cached under other keys with the
            // same ID stay.
            ClearCache(xKey);
        }
        public static void DelParam(string xKey)
        {
            if (xKey.Empty())
                return;
            // Opens and commits its own session, like SetParam.
            var dbs = new DBSession();
            DelParam(dbs, xKey);
            dbs.Commit();
        }
        public static void DelParam(DBSession dbs, string xKey)
        {
            if (xKey.Empty())
                return;
            var p = (Param)dbs.Session.Get(typeof(Param), xKey);
            if (p != null)
                dbs.Session.Delete(p);
            // Both caches are cleared even when no row existed.
            if (cachedObjectParam.ContainsKey(xKey))
                cachedObjectParam.Remove(xKey);
            if (cachedParam.ContainsKey(xKey))
                cachedParam.Remove(xKey);
        }
    }
    /// <summary>
    /// Describes a setting for registration: its key, display text, description, a default used
    /// when the stored value is empty, and an action run after each cached load.
    /// </summary>
    public class ParamConfig
    {
        public ParamConfig() { }
        // A setting with no title of its own shows its key.
        public ParamConfig(string name) : this(name, name) { }
        public ParamConfig(string name, string text) : this(name, text, null) { }
        /// <summary>
        /// The parameter called key becomes Name, and the one called name becomes Text.
        /// </summary>
        public ParamConfig(string key, string name, string description = null, string value = null, Action onLoad = null)
        {
            Name = key;
            Text = name;
            Description = description;
            DefaultValue = value;
            this.onLoad = onLoad;
        }
        public string Name { get; set; }
        public string Text { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Joins text and description with " : " when both are set, otherwise returns whichever is
        /// set; for example, "Port" and "" give "Port".
        /// </summary>
        public string TextDescription => !Text.Empty() && !Description.Empty() ? $"{Text} : {Description}" : Text + Description;
        public string DefaultValue { get; set; }
        public string Value { get; set; }
        public Action onLoad { get; set; }
    }
}
