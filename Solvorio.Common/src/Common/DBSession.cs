/*
 * Wraps NHibernate sessions so callers get a session with an open transaction at ReadUncommitted,
 * plus a static count of how many such sessions are open. The static query helpers take an
 * optional ISession: when it is null they open a read-only DBSession for that one query and close
 * it in a finally block. DBSessionInterceptor moves keyed actions off CPersistable entities as
 * they are saved, updated or deleted, then runs them either inside the transaction or after it
 * commits. CObjectID gives new entities an ID by saving an IDGuide row in the same session.
 * SqlSession runs raw commands on its own SqlConnection and transaction.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using NHibernate;
using NHibernate.Engine;
using NHibernate.Id;
using NHibernate.Transform;
using System.Threading;
using Solvorio.Resource;

namespace Solvorio.Common
{
    # region Live Session                               //#### Live Session
    public class DBSession : IDisposable
    {
        /// <summary>
        /// Shared by all instances. Open adds one, and Commit, Rollback and Close subtract one when
        /// they close a session, so the value counts sessions opened here that are not yet closed.
        /// </summary>
        public static int OpenSessionCount { get; set; }
        /// <summary>
        /// Set only by the first constructor, and only when the session is writable and
        /// useInterceptor is true. Open reads it to decide how to open the session, so it must be
        /// assigned before Open runs.
        /// </summary>
        public DBSessionInterceptor Interceptor { get; set; }
        private ISession session;

        /// <summary>
        /// Begun in Open. It stays null for a wrapped session or when the factory is not connected,
        /// and Close uses that null to leave such sessions alone.
        /// </summary>
        private ITransaction tx;


        /// <summary>
        /// Example: new DBSession(true) gets no interceptor, and its flush mode is Never, so
        /// committing it does not write pending changes. The default new DBSession() gets an
        /// interceptor and flushes normally.
        /// </summary>
        public DBSession(bool readOnly = false, bool useInterceptor = true)
        {
            // Must come before Open, which returns early unless hb.Connected is true.
            hb = HBFactory.Instance();
            if (!readOnly && useInterceptor)
            {
                Interceptor = new DBSessionInterceptor() { DBSession = this };
            }

            Open();

            // If the factory was not connected, Open left session null, so the flush mode is set
            // only when a session exists.
            if (readOnly && session != null)
            {
                session.FlushMode = FlushMode.Never;
            }
        }

        /// <summary>
        /// Wraps an existing session with no transaction and no factory; Close and Dispose leave
        /// the session to its owner.
        /// </summary>
        public DBSession(NHibernate.ISession session)
        {
            this.session = session;
        }

        public void ExecuteNonQuerySQL(string sql)
        {
            ExecuteNonQuerySQL(this.Session, sql);
        }
        /// <summary>
        /// Enlisting the command in the session's current transaction makes the raw SQL run on the
        /// same connection and transaction as the session's pending ORM work.
        /// </summary>
        public static void ExecuteNonQuerySQL(NHibernate.ISession s, string sql)
        {
            var cmd = s.Connection.CreateCommand();
            cmd.CommandText = sql;
            s.GetCurrentTransaction().Enlist(cmd);
            cmd.ExecuteNonQuery();
        }

        public ISession Session
        {
            get { return session; }
        }

        private HBFactory hb;
        public HBFactory Hb
        {
            get { return hb; }
            set { hb = value; }
        }

        /// <summary>
        /// When the factory is not connected this returns without doing anything. Session and tx
        /// then stay null, and later calls that use them will fail.
        /// </summary>
        private void Open(bool log = true)
        {
            if (!hb.Connected) return;

            if (Interceptor != null)
            {
                // Attaching the interceptor per session means its save, delete and transaction
                // callbacks see only this session's entities.
                session = hb.Factory.WithOptions().Interceptor(Interceptor).OpenSession();
            }
            else
            {
                session = hb.Factory.OpenSession();
            }
            // Every session from Open starts a transaction at once, at ReadUncommitted, so reads
            // can see uncommitted rows of other transactions.
            tx = session.BeginTransaction(IsolationLevel.ReadUncommitted);
            OpenSessionCount += 1;
        }

        /// <summary>
        /// Commits and closes the session in every case. A failure whose message contains the
        /// delete-failure marker becomes a friendlier exception that lists what depends on the row.
        /// </summary>
        public void Commit()
        {
            try
            {
                tx.Commit();
            }
            catch (Exception ex)
            {
                // Other commit errors are rethrown unchanged. The finally block still closes the
                // session.
                if (!ex.Message.Contains("could not delete: ["))
                {
                    throw ex;
                }

                // The failed session is closed and counted down here, so the finally block sees
                // IsOpen false and does not subtract a second time.
                session.Close();
                OpenSessionCount -= 1;

                // Example: the message "could not delete: [Order#42]" becomes "Order#42]", then
                // "Order#42" when cut at the first ']'. cls is then "Order" and id is "42".
                string keydata = ex.Message.Replace("could not delete: [", "");
                keydata = keydata.Substring(0, keydata.IndexOf(']'));
                string cls = keydata.Split('#')[0];
                string id = keydata.Split('#')[1];
                // A fresh read-only session is needed because the original one was closed above.
                DBSession dbs = new DBSession(true);
                try
                {
                    // For the example this runs "Select i From Order i Where i.ID=42" and takes
                    // the first row, or null.
                    CPersistable x = dbs.GetFirstResult("Select i From " + cls + " i Where i.ID=" + id) as CPersistable;
                    dbs.Close();

                    // If the row is not found, a translated generic message is thrown with the
                    // original error as inner exception.
                    if (x == null)
                    {
                        throw new Exception("آيتم انتخاب شده قابل حذف نمی باشد. اطلاعات وابسته وجود دارد".Translate(), ex);
                    }
                    else
                    {
                        var dependencies = x.GetSqlDependencies();

                        // With seven dependencies the message shows the first five on separate
                        // lines, then "...". With none, the original exception is rethrown.
                        throw dependencies.Length > 0

                        ? new Exception(x.FullLogDescription + " " + "حذف نمي شود".Translate() + Environment.NewLine + Environment.NewLine
                        + "اطلاعات وابسته".Translate() + ":" + Environment.NewLine + string.Join(Environment.NewLine, dependencies.Take(5)) + (dependencies.Length > 5 ? Environment.NewLine + "..." : ""))

                          : ex;
                    }
                }
                finally
                {
                    // Closes the lookup session when the query threw before the normal Close call
                    // above.
                    if (dbs.Session.IsOpen) dbs.Close();
                }

            }
            finally
            {
                // Runs after both success and failure. The IsOpen check keeps the counter from
                // being decremented twice.
                if (session.IsOpen)
                {
                    session.Close();
                    OpenSessionCount -= 1;
                }
            }
        }

        /// <summary>
        /// Same flow as Commit, using the async commit and the async first-result lookup.
        /// </summary>
        public async Task CommitAsync()
        {
            try
            {
                await tx.CommitAsync();
            }
            catch (Exception ex)
            {
                if (!ex.Message.Contains("could not delete: ["))
                {
                    throw ex;
                }

                session.Close();
                OpenSessionCount -= 1;

                string keydata = ex.Message.Replace("could not delete: [", "");
                keydata = keydata.Substring(0, keydata.IndexOf(']'));
                string cls = keydata.Split('#')[0];
                string id = keydata.Split('#')[1];
                DBSession dbs = new DBSession(true);
                try
                {
                    // GetFirstResultAsync limits the query to one row and returns that row, or
                    // null.
                    CPersistable x = await dbs.GetFirstResultAsync("Select i From " + cls + " i Where i.ID=" + id) as CPersistable;
                    dbs.Close();

                    if (x == null)
                    {
                        throw new Exception("آيتم انتخاب شده قابل حذف نمی باشد. اطلاعات وابسته وجود دارد".Translate(), ex);
                    }
                    else
                    {
                        var dependencies = x.GetSqlDependencies();

                        throw dependencies.Length > 0

                        ? new Exception(x.FullLogDescription + " " + "حذف نمي شود".Translate() + Environment.NewLine + Environment.NewLine
                        + "اطلاعات وابسته".Translate() + ":" + Environment.NewLine + string.Join(Environment.NewLine, dependencies.Take(5)) + (dependencies.Length > 5 ? Environment.NewLine + "..." : ""))

                          : ex;
                    }
                }
                finally
                {
                    if (dbs.Session.IsOpen) dbs.Close();
                }

            }
            finally
            {
                if (session.IsOpen)
                {
                    session.Close();
                    OpenSessionCount -= 1;
                }
            }
        }

        /// <summary>
        /// A TransactionException from the rollback is ignored, so the session is still closed and
        /// counted down. Calling this on a session that is already closed does nothing.
        /// </summary>
        public void Rollback()
        {
            if (session != null && session.IsOpen)
            {
                try
                {
                    tx.Rollback();
                }
                catch (TransactionException)
                {
                }
                session.Close();
                OpenSessionCount -= 1;
            }
        }

        public async Task RollbackAsync()
        {
            if (session != null && session.IsOpen)
            {
                try
                {
                    await tx.RollbackAsync();
                }
                catch (TransactionException)
                {
                }
                session.Close();
                OpenSessionCount -= 1;
            }
        }

        /// <summary>
        /// Because this rolls back, closing or disposing a session without calling Commit first
        /// discards its work. After Commit the session is no longer open, so this does nothing.
        /// </summary>
        public void Close()
        {
            // A session handed in by its owner (no transaction here) is left to that owner.
            if (session != null && session.IsOpen && tx != null)
            {
                tx.Rollback();

                session.Close();
                OpenSessionCount -= 1;
            }
        }

        /// <summary>
        /// Async form of Close with the same guard: only sessions opened here, which have a
        /// transaction, are rolled back and closed.
        /// </summary>
        public async Task CloseAsync()
        {
            if (session != null && session.IsOpen && tx != null)
            {
                await tx.RollbackAsync();

                session.Close();
                OpenSessionCount -= 1;
            }
        }

        /// <summary>
        /// SaveOrUpdate only schedules the write. It reaches the database at flush, normally during
        /// Commit.
        /// </summary>
        public void Save(object xo)
        {
            this.Session.SaveOrUpdate(xo);
        }
        public async Task SaveAsync(object xo)
        {
            await this.Session.SaveOrUpdateAsync(xo);
        }

        /// <summary>
        /// Looks the object up by type and integer ID through NHibernate's Get on this instance's
        /// session.
        /// </summary>
        public object Get(System.Type xType, int xID)
        {
            return DBSession.Get(this.session, xType, xID);
        }
        public static object Get(NHibernate.ISession s, System.Type xType, int xID)
        {
            return s.Get(xType, xID);
        }

        public IList<T> GetList<T>(string xHql)
        {
            return DBSession.GetList<T>(this.session, xHql);
        }

        // CPersistable's queries in this session: objects of type T by ID, a QueryParam, or a condition or QueryParam on T.
        public T Get<T>(int id) => CPersistable.Get<T>(session, id);
        public List<T> GetList<T>(QueryParam qp) => CPersistable.GetList<T>(session, typeof(T), qp);
        public List<TResult> GetList<TResult, T>(object param) => CPersistable.GetList<TResult>(session, typeof(T), param);
        /// <summary>
        /// When s is null, the query runs in a temporary read-only session that is closed before
        /// the list is returned. HQL text is normalized first, and the timeout is 1000 seconds. A
        /// transformer is chosen only when T is exactly one of the four listed types, so a subtype
        /// gets none.
        /// </summary>
        public static IList<T> GetList<T>(NHibernate.ISession s, string xHql, bool GetX = false)
        {
            DBSession dbsr = null;
            try
            {
                var s0 = s;
                // dbsr is set only in this branch, so the finally block closes only a session
                // created here and never the caller's.
                if (s == null) s0 = (dbsr = new DBSession(true)).Session;
                var s1 = s0;

                IQuery q = s1.CreateQuery(xHql.CalrenorPersianCharNormalization()).SetTimeout(1000);

                if (typeof(T) == typeof(ViewModel))
                {
                    q.SetResultTransformer(new AliasToViewModelResultTransformer());
                }
                else if (typeof(T) == typeof(BViewModel))
                {
                    q.SetResultTransformer(new AliasToBViewModelResultTransformer());
                }
                else if (typeof(T) == typeof(CViewModel))
                {
                    q.SetResultTransformer(new AliasToCViewModelResultTransformer());
                }
                else if (typeof(T) == typeof(TextValue))
                {
                    q.SetResultTransformer(new TextValueResultTransformer());
                }
                var lst = q.List<T>();
                // With GetX set, each result that implements IPersistable gets OnGetX with the
                // same session the query used, while it is still open.
                if (GetX && lst != null && lst.Any())
                {
                    foreach (var x in lst.OfType<IPersistable>())
                    {
                        x.OnGetX(s1);
                    }
                }
                return lst;
            }
            catch (Exception ex)
            {
                // Any failure, including an unknown entity in the HQL, is wrapped with the query
                // text appended so the failing HQL shows in the error.
                throw new Exception("خطا در اجراي كوئري: " + xHql, ex);
            }
            finally
            {
                dbsr?.Close();
            }
        }

        public async Task<IList<T>> GetListAsync<T>(string xHql)
        {
            return await DBSession.GetListAsync<T>(this.session, xHql);
        }
        /// <summary>
        /// Async twin of the static GetList&lt;T&gt;. It has the same null-session fallback,
        /// transformer choice and GetX pass.
        /// </summary>
        public static async Task<IList<T>> GetListAsync<T>(NHibernate.ISession s, string xHql, bool GetX = false)
        {
            DBSession dbs = null;
            try
            {
                var s0 = s;
                if (s == null) s0 = (dbs = new DBSession(true)).Session;
                var s1 = s0;

                IQuery q = s1.CreateQuery(xHql.CalrenorPersianCharNormalization()).SetTimeout(1000);

                if (typeof(T) == typeof(ViewModel))
                {
                    // ViewModel here is mapped with the ViewModel transformer, as in the
                    // synchronous GetList.
                    q.SetResultTransformer(new AliasToViewModelResultTransformer());
                }
                else if (typeof(T) == typeof(BViewModel))
                {
                    q.SetResultTransformer(new AliasToBViewModelResultTransformer());
                }
                else if (typeof(T) == typeof(CViewModel))
                {
                    q.SetResultTransformer(new AliasToCViewModelResultTransformer());
                }
                else if (typeof(T) == typeof(TextValue))
                {
                    q.SetResultTransformer(new TextValueResultTransformer());
                }
                var lst = await q.ListAsync<T>();
                if (GetX && lst != null && lst.Any())
                {
                    foreach (var x in lst.OfType<IPersistable>())
                    {
                        x.OnGetX(s1);
                    }
                }

                return lst;
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + xHql, ex);
            }
            finally
            {
                if (dbs != null) dbs.Close();
            }
        }

        public async Task<IList> GetListAsync(string xHql)
        {
            return await DBSession.GetListAsync(this.Session, xHql);
        }
        /// <summary>
        /// Unlike the other static helpers this one has no null fallback, so s must be an open
        /// session.
        /// </summary>
        public static async Task<IList> GetListAsync(NHibernate.ISession s, string xHql)
        {
            try
            {
                return await s.CreateQuery(xHql.CalrenorPersianCharNormalization()).SetTimeout(1000)
                    .ListAsync();
            }
            catch (Exception ex)
            {
                // The error message is built through Translate with the HQL passed as its format
                // argument.
                throw new Exception("خطا در اجراي كوئري: {0}".Translate(xHql), ex);
            }

        }

        public IList GetList(string xHql)
        {
            return DBSession.GetList(this.Session, xHql);
        }
        /// <summary>
        /// Returns untyped rows. The temporary read-only session is created only when s is null and
        /// closed in the finally block.
        /// </summary>
        public static IList GetList(NHibernate.ISession s, string xHql)
        {
            var dbs = s == null ? new DBSession(true) : null;
            var s1 = s ?? dbs.Session;
            try
            {
                return s1.CreateQuery(xHql.CalrenorPersianCharNormalization()).SetTimeout(1000)
                    .List();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: {0}".Translate(xHql), ex);
            }
            finally
            {
                dbs?.Close();
            }
        }

        public object GetFirstResult(string xHql)
        {
            return DBSession.GetFirstResult(this.Session, xHql);
        }
        public static object GetFirstResult(NHibernate.ISession s, string xHql)
        {
            // Same pattern as GetList: a temporary session exists only when the caller passed
            // null.
            var dbs = s == null ? new DBSession(true) : null;
            var s1 = s ?? dbs.Session;
            try
            {
                // SetMaxResults(1) limits the query to one row, and the first row is taken, since a query over an
                // interface that several hierarchies implement returns a row from each; null when none match.
                return s1.CreateQuery(xHql.CalrenorPersianCharNormalization()).SetTimeout(1000)
                    .SetMaxResults(1)
                    .List().Cast<object>().FirstOrDefault();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + xHql, ex);
            }
            finally
            {
                dbs?.Close();
            }
        }
        public async Task<object> GetFirstResultAsync(string xHql)
        {
            return await DBSession.GetFirstResultAsync(this.session, xHql);
        }
        /// <summary>
        /// With SetMaxResults(1), UniqueResultAsync gets at most one row and returns it, or null
        /// when nothing matches.
        /// </summary>
        public static async Task<object> GetFirstResultAsync(NHibernate.ISession s, string xHql)
        {
            var dbs = s == null ? new DBSession(true) : null;
            var s1 = s ?? dbs.Session;
            try
            {
                return await s1.CreateQuery(xHql.CalrenorPersianCharNormalization()).SetTimeout(1000)
                    .SetMaxResults(1)
                   .UniqueResultAsync();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + xHql, ex);
            }
            finally
            {
                dbs?.Close();
            }
        }

        public IList GetSQLList(string xSql, string[] xColumnAliases, NHibernate.Type.IType[] xTypes)
        {
            return DBSession.GetListSQL(this.Session, xSql, xColumnAliases, xTypes);
        }
        /// <summary>
        /// Runs the query with the session that CalrenorOther.RunWithDBISession supplies to the
        /// callback, using the session-taking overload below.
        /// </summary>
        public static IList GetListSQL(string xSql, string[] xColumnAliases, NHibernate.Type.IType[] xTypes)
        {
            return CalrenorOther.RunWithDBISession(s => GetListSQL(s, xSql, xColumnAliases, xTypes));
        }
        /// <summary>
        /// Aliases and types are paired by index, so xTypes needs at least as many entries as
        /// xColumnAliases. Declaring the scalars makes NHibernate read those columns with the given
        /// types.
        /// </summary>
        public static IList GetListSQL(NHibernate.ISession s, string xSql, string[] xColumnAliases, NHibernate.Type.IType[] xTypes)
        {
            var dbs = s == null ? new DBSession(true) : null;
            var s1 = s ?? dbs.Session;
            try
            {
                NHibernate.ISQLQuery q = s1.CreateSQLQuery(xSql.CalrenorPersianCharNormalization());
                q.SetTimeout(1000);
                for (int i = 0; i < xColumnAliases.Length; i++)
                {
                    q.AddScalar(((string)xColumnAliases.GetValue(i)), ((NHibernate.Type.IType)xTypes.GetValue(i)));
                }
                return q.List();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + xSql, ex);
            }
            finally
            {
                dbs?.Close();
            }
        }

        public IList GetSQLList(string xSql)
        {
            return DBSession.GetListSQL(this.session, xSql);
        }
        public static IList GetListSQL(string xSql)
        {
            return CalrenorOther.RunWithDBISession(s => GetListSQL(s, xSql));
        }
        /// <summary>
        /// No scalars are declared, so NHibernate works out column types from the result set.
        /// </summary>
        public static IList GetListSQL(NHibernate.ISession s, string xSql)
        {
            var dbs = s == null ? new DBSession(true) : null;
            var s1 = s ?? dbs.Session;
            try
            {
                return s1.CreateSQLQuery(xSql.CalrenorPersianCharNormalization()).SetTimeout(1000)
                    .List();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + xSql, ex);
            }
            finally
            {
                dbs?.Close();
            }
        }

        public IList<T> GetSQLList<T>(string xSql)
        {
            return DBSession.GetListSQL<T>(this.session, xSql);
        }
        public static IList<T> GetListSQL<T>(string xSql)
        {
            return CalrenorOther.RunWithDBISession(s => GetListSQL<T>(s, xSql));
        }
        /// <summary>
        /// Each row is returned typed as T, so T must match what the SQL yields: a single value for
        /// one column, or an object array for several.
        /// </summary>
        public static IList<T> GetListSQL<T>(NHibernate.ISession s, string xSql)
        {
            var dbs = s == null ? new DBSession(true) : null;
            var s1 = s ?? dbs.Session;
            try
            {
                return s1.CreateSQLQuery(xSql.CalrenorPersianCharNormalization()).SetTimeout(1000)
                    .List<T>();
            }
            catch (Exception ex)
            {
                throw new Exception("خطا در اجراي كوئري: " + xSql, ex);
            }
            finally
            {
                dbs?.Close();
            }
        }


        /// <summary>
        /// Dispose rolls back through Close, so a using block that never calls Commit undoes its
        /// changes.
        /// </summary>
        public void Dispose()
        {
            this.Close();
        }

    }
    # endregion                                         //#### Live Session

    # region Interceptor                                //#### Interceptor
    /// <summary>
    /// Collects post-save and post-delete actions from CPersistable entities during flush and runs
    /// them at transaction completion. Its DBSession property must be set, which the DBSession
    /// constructor does.
    /// </summary>
    public class DBSessionInterceptor : EmptyInterceptor
    {
        public DBSession DBSession { get; set; }

        /// <summary>
        /// Created when the first action is collected and keyed by the action's key, so a key
        /// collected once stays until it runs.
        /// </summary>
        Dictionary<string, Action<ISession>> PersisableAcions;

        /// <summary>
        /// Returns false to tell NHibernate the entity state was not changed. Inserts collect keys
        /// starting with "AfterSave", which also matches "AfterSaved." keys.
        /// </summary>
        public override bool OnSave(object entity, object id, object[] state, string[] propertyNames, NHibernate.Type.IType[] types)
        {
            CPersistable prs = entity as CPersistable;
            if (prs != null)
            {
                AddPersisableAcions("AfterSave", prs);
            }
            return false;
        }

        /// <summary>
        /// Updates of dirty entities collect the same "AfterSave" keys as inserts.
        /// </summary>
        public override bool OnFlushDirty(object entity, object id, object[] currentState, object[] previousState, string[] propertyNames, NHibernate.Type.IType[] types)

        {
            CPersistable prs = entity as CPersistable;
            if (prs != null)
            {
                AddPersisableAcions("AfterSave", prs);
            }
            return false;
        }

        /// <summary>
        /// Deletes collect keys starting with "AfterDelete", which covers both "AfterDelete." and
        /// "AfterDeleted." keys.
        /// </summary>
        public override void OnDelete(object entity, object id, object[] state, string[] propertyNames, NHibernate.Type.IType[] types)
        {
            CPersistable prs = entity as CPersistable;
            if (prs != null)
            {
                AddPersisableAcions("AfterDelete", prs);
            }
        }


        /// <summary>
        /// Runs "AfterSave." and "AfterDelete." actions with the live session, so they can do
        /// further work in the same transaction. "AfterSaved." keys do not match here because the
        /// tenth character is 'd', not '.'.
        /// </summary>
        public override void BeforeTransactionCompletion(ITransaction tx)

        {
            if (tx.IsActive && tx != null && !tx.WasCommitted && tx != null && !tx.WasRolledBack)
            {
                DocPersisableAcions("AfterSave.", this.DBSession.Session);
                DocPersisableAcions("AfterDelete.", this.DBSession.Session);
            }

        }
        /// <summary>
        /// Runs the "AfterSaved." and "AfterDeleted." actions only after a successful commit,
        /// passing a null session because the transaction is finished. After a rollback they stay
        /// in the dictionary.
        /// </summary>
        public override void AfterTransactionCompletion(ITransaction tx)
        {
            if (tx != null && tx.WasCommitted)
            {
                DocPersisableAcions("AfterSaved.", null);
                DocPersisableAcions("AfterDeleted.", null);
            }
        }

        /// <summary>
        /// The prefix match ignores case. Each matched action is removed from the entity, so it is
        /// handed over only once. If two entities carry the same key, only the first one's action
        /// is kept.
        /// </summary>
        private void AddPersisableAcions(string keyPrefix, CPersistable prs)
        {
            if (string.IsNullOrEmpty(keyPrefix) || !(prs?.PersisableAcions?.Any() ?? false)) return;
            var any = prs.PersisableAcions.Where(x => x.Key.ToUpper().StartsWith(keyPrefix.ToUpper()));
            if (any != null && any.Any())
            {
                PersisableAcions = PersisableAcions ?? new Dictionary<string, Action<ISession>>();
                foreach (var kvp in any.ToList())
                {

                    prs.PersisableAcions.Remove(kvp.Key);
                    if (!PersisableAcions.ContainsKey(kvp.Key)) PersisableAcions.Add(kvp.Key, kvp.Value);
                }
            }
        }
        /// <summary>
        /// Matches are copied to a list first because removing entries from a dictionary while
        /// enumerating it would throw. If an action throws, its key and any later keys stay in
        /// place.
        /// </summary>
        private void DocPersisableAcions(string keyPrefix, ISession s)
        {
            if (PersisableAcions == null) return;
            foreach (var kvp in (from x in PersisableAcions where x.Key.ToUpper().StartsWith(keyPrefix.ToUpper()) select x).ToList())
            {
                kvp.Value?.Invoke(s);
                PersisableAcions.Remove(kvp.Key);
            }
        }
    }
    # endregion                                         //#### Interceptor

    # region ObjectID
    /// <summary>
    /// Keeps an entity's nonzero ID. Otherwise it saves a new IDGuide in the same session and
    /// returns the ID that save gave the IDGuide. The object must be a CPersistable, or the cast
    /// throws.
    /// </summary>
    public class CObjectID : IIdentifierGenerator
    {
        public object Generate(ISessionImplementor session, object obj)
        {
            if (((CPersistable)obj).ID != 0) return ((CPersistable)obj).ID;
            else
            {
                IDGuide idg = new IDGuide();
                idg.ClassName = ((CPersistable)obj).ClassName;
                idg.CreateDate = HBFactory.Instance().GetSQLDateTime(false);
                ((ISession)session).SaveOrUpdate(idg);
                return idg.ID;
            }
        }

        public async Task<object> GenerateAsync(ISessionImplementor session, object obj, CancellationToken cancellationToken)
        {
            if (((CPersistable)obj).ID != 0) return ((CPersistable)obj).ID;
            else
            {
                IDGuide idg = new IDGuide();
                idg.ClassName = ((CPersistable)obj).ClassName;
                idg.CreateDate = HBFactory.Instance().GetSQLDateTime(false);
                // Same as Generate, but the IDGuide is saved with the async save method.
                await ((ISession)session).SaveOrUpdateAsync(idg);
                return idg.ID;
            }
        }
    }
    #endregion

    # region CRS
    /// <summary>
    /// The constructor opens the connection and begins the transaction, and every command shares
    /// both. Commit and Rollback close the connection, so further commands need Open to be called
    /// again.
    /// </summary>
    public class SqlSession
    {
        SqlServer.SqlConnection cn;
        SqlServer.SqlTransaction trans;
        public SqlSession()
        {
            cn = new SqlServer.SqlConnection(HBFactory.Instance().ConnectionString());
            Open();
        }

        public void Open()
        {
            cn.Open();
            // The transaction is begun on the connection at ReadUncommitted, the same level
            // DBSession uses.
            trans = cn.BeginTransaction(IsolationLevel.ReadUncommitted);
        }

        public void ExecuteNonQuerySQL(string sql)
        {
            SqlServer.SqlCommand cmd = new SqlServer.SqlCommand();

            // The timeout of 900 seconds applies to each command run through this method.
            cmd.CommandTimeout = 900;
            cmd.Connection = cn;
            cmd.Transaction = trans;
            cmd.CommandText = sql;

            cmd.ExecuteNonQuery();
        }

        public void Commit()
        {
            trans.Commit();
            cn.Close();
        }

        public void Rollback()
        {
            trans.Rollback();
            cn.Close();
        }

    }
    # endregion

    # region ObjectID
    /// <summary>
    /// Plain holder that CObjectID saves to get a new ID, recording the class name and creation
    /// time with it.
    /// </summary>
    public class IDGuide
    {
        private int iD;
        private string className;
        private DateTime createDate;

        public int ID
        {
            get
            {
                return iD;
            }
            set
            {
                iD = value;
            }
        }
        public string ClassName
        {
            get
            {
                return className;
            }
            set
            {
                className = value;
            }
        }
        public DateTime CreateDate
        {
            get
            {
                return createDate;
            }
            set
            {
                createDate = value;
            }
        }
    }
    # endregion                                                         //#### ObjectID
}
