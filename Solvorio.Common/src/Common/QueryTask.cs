/*
 * Runs one named query and keeps its result: Run fetches either through CPersistable.GetList with
 * the QueryParam or by calling ResultFunc with a DBSession, then marks the cache entry for Name
 * and the cached types as valid. Run works on the calling thread; readyEvent is reset at its start
 * and set at its end, so GetResult, which calls Run and then waits, also blocks while another
 * thread's run is in progress. NeedRefresh asks CPersistable whether that cache entry still holds,
 * and Close cancels a running query and disposes both events.
 */
using System;
using System.Reflection;
using System.Threading;

namespace Solvorio.Common
{
    public class QueryTask<T> : IQueryTask
    {
        public QueryTask(string name, QueryParam qp, Type[] cacheValTypes = null)
        {
            Name = name;
            Param = qp;
            CacheValTypes = cacheValTypes;
        }

        /// <summary>
        /// When no types are given, params yields an empty array rather than null, so the typeof(T)
        /// fallback for cache checks does not apply.
        /// </summary>
        public QueryTask(string name, Func<DBSession, Object> resultFunc, params Type[] cacheValTypes)
        {
            Name = name;
            ResultFunc = resultFunc;
            CacheValTypes = cacheValTypes;
        }
        private Object result;
        public string Name { get; private set; }
        public QueryParam Param { get; private set; }
        public Func<DBSession, Object> ResultFunc { get; set; } = dbs => null;
        public object GetResult()
        {
            Run();
            // Waits up to 1,200,000 ms, that is 20 minutes; a timeout is reported like any other
            // failure.
            if (!readyEvent.WaitOne(1200000))
            {
                Exception = new Exception("Timeout expired");
            }
            if (Exception != null)
            {
                // The error is shown through a messenger type looked up by name at runtime, only
                // when that type can be found; either way the caller gets null.
                var messengerType = Type.GetType("Solvorio.Messenger.CMessengerMgr, Solvorio.Messenger");
                if (messengerType != null)
                {
                    var instance = messengerType.GetMethod("Instance").Invoke(null, new Type[] { });
                    messengerType.GetMethod("ShowAlert").Invoke(instance, new object[] { Exception.Message, 0 });
                }
                return null;
            }
            return result;
        }
        public Type[] CacheValTypes { get; private set; }
        public bool Running
        {
            get; private set;
        }
        public bool NeedRefresh
        {
            get  { return !CPersistable.ValidateCacheVal(Name, CacheValTypes ?? new Type[] { typeof(T) }); }
        }
        public Exception Exception
        {
            get; private set;
        }

        private System.Threading.ManualResetEvent readyEvent = new System.Threading.ManualResetEvent(false);
        private System.Threading.ManualResetEvent runningEvent = new System.Threading.ManualResetEvent(false);
        private readonly object runningLock = new object();
        private DBSession dbs;
        public void Run()
        {
            // Returns at once when a run is already in progress, or when this task holds a result
            // (readyEvent set by its last run) and the cache is still valid; GetResult then returns
            // that result. A new task of an already cached name runs once to get its own.
            if (Running || readyEvent.WaitOne(0) && !NeedRefresh)
                return;
            // Resetting here makes waiting callers block until this run finishes.
            readyEvent.Reset();
            lock (runningLock)
            {
                Running = true;
            }
            Exception = null;
            try
            {
                runningEvent.Set();
                if (Param != null)
                    result = CPersistable.GetList<T>(Param, false);
                else
                {
                    // An open session from an earlier run is reused, otherwise a new DBSession is
                    // created; it is closed after the function either way.
                    dbs = (dbs?.Session?.IsOpen ?? false) ? dbs : new DBSession(true, true);
                    try
                    {
                        // Exceptions from the function are passed on to the outer handler, so
                        // the cache is not marked valid and the error is reported.
                        result = ResultFunc(dbs);
                    }
                    finally
                    {
                        dbs?.Close();
                    }

                }
                // Reached only when fetching succeeded, so a failure leaves the cache entry
                // invalid and the next Run fetches again.
                CPersistable.UpdateCacheVal(Name, CacheValTypes ?? new Type[] { typeof(T) });
            }
            catch (Exception ex)
            {
                Exception = ex;
            }
            finally
            {
                // The events are changed inside try blocks that ignore errors, such as when Close
                // has already disposed them; readyEvent is set even after a failure, so waiting
                // callers wake at once instead of timing out.
                lock (runningLock)
                {
                    Running = false;
                }
                try
                {
                    runningEvent.Reset();
                }
                catch { }
                try
                {
                    readyEvent.Set();
                }
                catch { }
            }
        }

        public void Close()
        {
            if (Running)
            {
                // A running query is cancelled on its session before the events are released and
                // closed.
                if (dbs?.Session?.IsOpen ?? false)
                    dbs.Session.CancelQuery();
                runningEvent.WaitOne(2000);
            }
            readyEvent.Set();
            runningEvent.Close();
            readyEvent.Close();
        }
    }
}
