/*
 * Reads and writes per-user and default key/value settings stored as UserParam rows through
 * NHibernate, with two static caches in front. Cache entries are keyed by (key, user), and a null
 * or empty user becomes "", so default settings share one bucket. get fills the string cache with
 * every row of a user in one query, while GetCachedParam treats a setting as an entity ID and
 * caches the loaded object. Writers and deleters clear the matching cache entries after touching
 * the database, so later reads reload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NHibernate;
using NHibernate.Criterion;
using static Solvorio.Common.CalrenorOther;

namespace Solvorio.Common
{
    public class UserParam
    {
        #region Methods

        public int ID { get; set; }
        public string Key { get; set; }
        public string User { get; set; }
        public string Value { get; set; }

        public static void ClearCache()
        {
            cachedObjectParam.Clear();
            cachedParam.Clear();
        }

        /// <summary>
        /// Removes entries for this key under every user; an empty or null key instead removes
        /// entries whose key is empty. Keys are copied with ToList first because a dictionary
        /// cannot be changed while it is being enumerated.
        /// </summary>
        public static void ClearCache(string xKey)
        {
            foreach (var t in cachedParam?.Keys.Where(x => string.IsNullOrEmpty(xKey) && string.IsNullOrEmpty(x.Item1) || !string.IsNullOrEmpty(xKey) && x.Item1.Equals(xKey)).ToList())
                cachedParam.Remove(t);
            foreach (var t in cachedObjectParam?.Keys.Where(x => string.IsNullOrEmpty(xKey) && string.IsNullOrEmpty(x.Item1) || !string.IsNullOrEmpty(xKey) && x.Item1.Equals(xKey)).ToList())
                cachedObjectParam.Remove(t);
        }

        /// <summary>
        /// Removes all cached entries of one user across every key; nothing happens when Empty
        /// reports xUser as empty, so default entries are never cleared here.
        /// </summary>
        public static void ClearUserCache(string xUser)
        {
            if (Empty(xUser))
                return;
            foreach (var t in cachedParam?.Keys.Where(x => string.IsNullOrEmpty(xUser) && string.IsNullOrEmpty(x.Item2) || !string.IsNullOrEmpty(xUser) && xUser.Equals(x.Item2)).ToList())
                cachedParam.Remove(t);
            foreach (var t in cachedObjectParam?.Keys.Where(x => string.IsNullOrEmpty(xUser) && string.IsNullOrEmpty(x.Item2) || !string.IsNullOrEmpty(xUser) && xUser.Equals(x.Item2)).ToList())
                cachedObjectParam.Remove(t);
        }

        /// <summary>
        /// Removes only the one (key, user) entry from both caches, using the same "" user
        /// normalization as the readers so the tuple matches.
        /// </summary>
        public static void ClearCache(string xKey, string xUser)
        {
            if (string.IsNullOrEmpty(xKey))
                return;
            var k = Tuple.Create(xKey, string.IsNullOrEmpty(xUser) ? "" : xUser);
            cachedParam?.Remove(k);
            cachedObjectParam?.Remove(k);
        }

        /// <summary>
        /// Drops every cached object that is an IPersistable with this ID, whatever key it was
        /// stored under; ID 0 is ignored.
        /// </summary>
        public static void ClearCachedObject(int ID)
        {
            if (ID == 0)
                return;
            foreach (var t in cachedObjectParam?.Keys.Where(x =>
            {
                var v = cachedObjectParam[x] as IPersistable;
                if (v == null)
                    return false;

                return v.ID == ID;
            }).ToList())
            {
                cachedObjectParam.Remove(t);
            }
        }


        /// <summary>
        /// On a cache miss, runs the ISession overload inside a session obtained from
        /// RunWithDBISession; a hit is served by the cast below.
        /// </summary>
        public static T GetCachedParam<T>(string xKey, string xUser) where T : CPersistable
        {
            var k = Tuple.Create(xKey, string.IsNullOrEmpty(xUser) ? "" : xUser);
            if (!cachedObjectParam?.ContainsKey(k) ?? true)
                return RunWithDBISession(s => GetCachedParam<T>(s, xKey, xUser), true);

            //● اگر موجود بود، از همان مقدار قبلي با گذشتن از ثبت در بانک استفاده مي‌شود.
            return (T)cachedObjectParam[k];
        }

        public static T GetCachedParam<T>(DBSession dbs, string xKey,string xUser) where T : CPersistable => GetCachedParam<T>(dbs.Session, xKey, xUser);

        /// <summary>
        /// Reads the setting as an integer ID, loads that T and caches it, so later calls return
        /// the same instance. A null load is not cached, so a missing entity is queried again on
        /// every call. If an object of another type is cached under the same key, the cast throws
        /// InvalidCastException.
        /// </summary>
        public static T GetCachedParam<T>(ISession s, string xKey, string xUser) where T : CPersistable
        {
            var k = Tuple.Create(xKey, string.IsNullOrEmpty(xUser) ? "" : xUser);
            if (cachedObjectParam?.ContainsKey(k) ?? false)//پيش از اين مقدارش را خوانده ايم
            {
                //● اگر موجود بود، از همان مقدار قبلي با گذشتن از ثبت در بانک استفاده مي‌شود.
                return (T)cachedObjectParam[k];
            }

            // GetIntParam hands its second argument to get as the key and its third as the user,
            // so this argument order reaches get unchanged.
            var id = GetIntParam(s, xKey, xUser);
            var p = CPersistable.GetX<T>(s, id); //ذخيره در ميانه کش
            if (p != null)
                cachedObjectParam[k] = p;
            else return null;

            return (T)cachedObjectParam[k];
        }

        public static string get(string xKey, string xUser)
        {
            return get((ISession)null, xKey, xUser);
        }

        public static string get(DBSession dbs, string xKey, string xUser) => get(dbs?.Session, xKey, xUser);

        /// <summary>
        /// Returns "" for an empty key and the cached value on a hit. On a miss, one query loads
        /// every row of the user, or every row whose user is null, empty or blank when xUser is
        /// empty, and caches them all. TryGetValue sets Result to null on a miss, so a key with no
        /// row yields null and stays uncached. Any exception is swallowed and the current Result is
        /// returned.
        /// </summary>
        public static string get(ISession s, string xKey, string xUser)
        {
            var Result = "";
            try
            {
                if (string.IsNullOrEmpty(xKey))
                    return Result;
                var k = Tuple.Create(xKey, string.IsNullOrEmpty(xUser) ? "" : xUser);
                if (cachedParam.TryGetValue(k, out Result))
                {
                    return Result;
                }

                // A session is created only when the caller gave none, and only that session is
                // closed in the finally block.
                DBSession ldbs = s == null ? new DBSession(true, false) : null;
                var ss = s ?? ldbs.Session;
                try
                {
                    var I=CPersistable.GetList<UserParam>(ss,
                        string.IsNullOrEmpty(xUser)
                            ? "ltrim(isnull({0}.User, '')) = ''"
                            : Condition.Make("{0}.User", xUser), false);
                    foreach (var v in I)
                    {
                        // Cached under the requested user, not v.User, so blank-user rows all land
                        // in the "" bucket that lookups use.
                        var kk = Tuple.Create(v.Key, string.IsNullOrEmpty(xUser) ? "" : xUser);
                        if (cachedParam.ContainsKey(kk))
                            cachedParam[kk] = v.Value;
                        else cachedParam.Add(kk, v.Value);

                        if (kk.Equals(k))
                            Result = v.Value;
                    }
                }
                finally
                {
                    ldbs?.Close();
                }
            }
            catch { }
            return Result;
        }

        /// <summary>
        /// The first argument reaches get as the key and the second as the user.
        /// </summary>
        public static int GetIntParam(string xUser, string xKey)
        {
            return Val(get((ISession)null, xUser, xKey));
        }

        public static int GetIntParam(DBSession dbs, string xUser ,string xKey)
        {
            return Val(get(dbs?.Session,xUser,xKey));
        }

        public static int GetIntParam(ISession s, string xUser, string xKey)
        {
            return Val(get(s, xUser, xKey));
        }

        /// <summary>
        /// Runs in its own DBSession and commits only after the inner call returns, so an exception
        /// leaves nothing committed. Arguments run user, key, value, unlike SetUserParam's key,
        /// value, user.
        /// </summary>
        public static void SetParam(string xUser, string xKey, string xValue)
        {
            var dyt = new DBSession(false, true);
            SetParam(dyt,xUser,xKey,xValue);
            dyt.Commit();
        }

        /// <summary>
        /// Upserts within the caller's session without committing. The first row matching key and
        /// user gets the new value, with a null or empty user matching rows that have no user;
        /// otherwise a new row is saved. The cache entry is cleared before the caller commits.
        /// </summary>
        public static void SetParam(DBSession dbs, string xUser,string xKey,string xValue)
        {
            if (Empty(xKey))
                return;
            var hql = "Select up From UserParam up Where up.Key=? And " +
                (string.IsNullOrEmpty(xUser) ? "isnull(up.User,'') = ''" : "up.User=?");
            var q = dbs.Session.CreateQuery(hql).SetString(0, xKey);
            if (!string.IsNullOrEmpty(xUser))
                q.SetString(1, xUser);
            var up = q.SetMaxResults(1).List<UserParam>()?.FirstOrDefault();
            if (up == null)
            {
                up = new UserParam
                {
                    Key = xKey,
                    Value = xValue,
                    User = xUser
                };
                dbs.Session.Save(up);
            }
            else
            {
                up.Value = xValue;
                dbs.Session.Update(up);
            }

            ClearCache(xKey,xUser);

        }

        public static void SetUserParam(string xKey, string xValue, IUser xUser)
        {
            SetUserParam(xKey, xValue, xUser?.LoginName);
        }

        /// <summary>
        /// Like SetParam but owns its session. It updates the first matching row, deletes any other
        /// rows with the same key and user so only one remains, then commits and clears the cache.
        /// A null or empty login name writes the default setting. Every exception is swallowed, and
        /// in that case nothing is committed.
        /// </summary>
        public static void SetUserParam(string xKey, string xValue, string xLoginName)
        {
            if (string.IsNullOrEmpty(xKey))
                return;
            var dt = new DBSession(false, false);
            try
            {

                var s = "Select up From UserParam up Where "
               + "up.Key=? And " +
               (string.IsNullOrEmpty(xLoginName) ? "isnull(up.User,'') = ''" : "up.User=?");

                var q = dt.Session.CreateQuery(s).SetString(0, xKey);
                if (!string.IsNullOrEmpty(xLoginName))
                    q.SetString(1, xLoginName);
                UserParam userParam = q.SetMaxResults(1).List<UserParam>()?.FirstOrDefault();
        
                if (userParam == null)
                {
                    userParam = new UserParam { Key = xKey, Value = xValue, User = xLoginName
                    };
                    dt.Session.Save(userParam);
                }
                else
                {
                    userParam.Value = xValue;
                    dt.Session.Update(userParam);

                    // A failure in this duplicate cleanup is ignored so the update itself still
                    // commits.
                    try
                    {
                        s = "up.ID <> ? And up.Key=? And " +
                            (string.IsNullOrEmpty(xLoginName) ? "isnull(up.User, '') = ''" : "up.User=?");
                        q = dt.Session.CreateQuery("delete UserParam up Where " + s).SetInt32(0, userParam.ID).SetString(1, xKey);
                        if (!string.IsNullOrEmpty(xLoginName))
                            q.SetString(2, xLoginName);
                        q.ExecuteUpdate();
                    }
                    catch { }

                }

                dt.Commit();
                ClearCache(xKey, xLoginName);
            }
            catch
            {
            }
            finally
            {
                if (dt.Session.IsOpen)
                    dt.Close();
            }
        }

        /// <summary>
        /// With currentUser, deletes only the current user's row and does nothing when no user is
        /// current. Otherwise it deletes the key for all users and the default, and
        /// ClearCache(xKey) then clears every user's entry for it.
        /// </summary>
        public static void DeleteUserParam(string xKey,bool currentUser=true)
        {
            if (Empty(xKey))
                return;
            if (currentUser)
            {
                if (UserInfo.Current != null)
                {
                    // Values go in as N'...' literals; SqlText doubles single quotes, so a key
                    // such as it's becomes 'it''s' inside the literal.
                    DBOpr.DoNonQuerySQL(
                        "Delete From UserParam " +
                        "Where [Key]=N'" + SqlText(xKey) + "' " +
                        "And [User]=N'" + SqlText(UserInfo.Current.LoginName) + "'"
                        );
                    ClearCache(xKey, UserInfo.Current.LoginName);
                }
                return;
            }

            DBOpr.DoNonQuerySQL(
                "Delete From UserParam " +
                "Where [Key]=N'" + SqlText(xKey) + "' "
                );
            ClearCache(xKey);
        }

        public static void DeleteUserParam(string xKey, IUser xUser)
        {
            DeleteUserParam(xKey, xUser?.LoginName);
        }

        /// <summary>
        /// Targets exactly one user. A null or empty login name compares against isnull([User],''),
        /// matching rows with no user, because SqlText(null) is null and concatenates as an empty
        /// string.
        /// </summary>
        public static void DeleteUserParam(string xKey, string xUserLoginName)
        {
            if (Empty(xKey))
                return;
            DBOpr.DoNonQuerySQL(
                "Delete From UserParam " +
                "Where [Key]=N'" + SqlText(xKey) + "' " +
                "And isnull([User],'')=N'" + SqlText(xUserLoginName) + "'"
            );
            ClearCache(xKey, xUserLoginName);
        }

        private static string SqlText(string value) => value?.Replace("'", "''");

        public static string GetUserParam(string xKey, string xUser)
        {
            return get(xKey, xUser);
        }

        public static string GetUserParam(string xKey, IUser xUser)
        {
            return GetUserParam(xKey, xUser?.LoginName);
        }

        public static int GetUserIntParam(string xKey, IUser xUser)
        {
            return GetUserIntParam(xKey, xUser?.LoginName);
        }

        public static int GetUserIntParam(string xKey, string xUserLoginName)
        {
            return Val(GetUserParam(xKey, xUserLoginName));
        }

        /// <summary>
        /// Uses the current user's login name; with no current user the name is null, which reads
        /// the default setting.
        /// </summary>
        public static string GetUserParam(string xKey)
        {
            return GetUserParam(xKey, UserInfo.Current);
        }

        public static int GetUserIntParam(string xKey)
        {
            return GetUserIntParam(xKey, UserInfo.Current);
        }

        public static string GetDefaultParam(string xKey)
        {
            return GetUserParam(xKey, "");
        }

        public static int GetDefaultIntParam(string xKey)
        {
            return GetUserIntParam(xKey, "");
        }

        public static void SetUserParam(string xKey, string xValue)
        {
            SetUserParam(xKey, xValue, UserInfo.Current);
        }

        /// <summary>
        /// The cast picks the string overload, because a bare null would match both the IUser and
        /// string overloads and not compile.
        /// </summary>
        public static void SetDefaultParam(string xKey, string xValue)
        {
            SetUserParam(xKey, xValue, (string)null);
        }
        #endregion Methods

        /// <summary>
        /// String cache mapping (key, normalized user) to the raw value. Only get adds entries, and
        /// keys with no row are never stored.
        /// </summary>
        static Dictionary<Tuple<string,string>, string> cachedParam = new Dictionary<Tuple<string,string>, string>();
        static readonly Dictionary<Tuple<string,string>, object> cachedObjectParam = new Dictionary<Tuple<string,string>, object>();
    }

    /// <summary>
    /// Supplies the current user through a delegate set by the host; Current calls it on every
    /// access and is null while no delegate is set.
    /// </summary>
    public static class UserInfo
{
    public delegate IUser GetCurrentUserDelegate();
    public static GetCurrentUserDelegate GetCurrentUser { get; set; }
    public static IUser Current => GetCurrentUser?.Invoke();
}
}
