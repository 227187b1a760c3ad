/*
 * Holds an in-memory list of every T row, loaded at construction through CPersistable, and serves
 * lookups from it, reloading the whole list when it is empty or lacks a requested ID. Most reads
 * and writes of the list happen under one lock object. Once a table-dependency service is
 * attached, its OnChanged event empties the list so the next read reloads it. Update swaps a
 * single entry by ID without a full reload.
 */
using Solvorio.Common;
using WebCommon.SubscribeTableDependencies;

namespace WebCommon.Cache;

public class CalrenorCacheService<T> where T : IPersistable
{
    private IList<T> cachedData { get; set; }

    private readonly object _cacheLock = new object();

    private ISubscribeTableDependency _subscribeTableDependency;

    /// <summary>
    /// Set once by the constructor; it picks the GetX/GetXList loaders instead of Get/GetList for
    /// every load, including single-entity updates.
    /// </summary>
    private bool enableGetX = false;

    public CalrenorCacheService(bool xIncludeDeleted = false)
    {
	    // If T has no table, cachedData stays null.
	    if(!isTableExist)
			return;
	    enableGetX = xIncludeDeleted;
        cachedData = enableGetX ? CPersistable.GetXList<T>() :CPersistable.GetList<T>();
    }


    /// <summary>
    /// This is evaluated on every access rather than cached; a null table name for typeof(T) means
    /// there is nothing to load.
    /// </summary>
    private bool isTableExist => HBFactory.Instance().GetTableName(typeof(T)) == null ? false : true;
    
    public void SetTableDependency(ISubscribeTableDependency subscribeTableDependency)
    {
        _subscribeTableDependency = subscribeTableDependency;
        // The changed entity is ignored and the whole list is emptied; an empty list counts as
        // stale, so the next GetByID, GetAll or Get reloads it.
        _subscribeTableDependency.OnChanged += (object entity) =>
        {
            ClearCache();
        };
    }


    public void ClearCache()
    {
        lock (_cacheLock)
        {
            cachedData?.Clear();
        }
    }

    public void Update(T xEntity)
    {
        if (xEntity == null)
            return;
        lock (_cacheLock)
        {
            // The old entry is removed and the new one is appended, so a replaced entity moves to
            // the end of the list.
            var lItemToBeReplaced = cachedData.FirstOrDefault(s => s.ID == xEntity.ID);
            if (lItemToBeReplaced != null)
                cachedData.Remove(lItemToBeReplaced);
            cachedData.Add(xEntity);
        }
    }

    public void Update(int xID)
    {
	    if(xID == 0 || !isTableExist)
		    return;
        // This fetches a fresh copy from storage; a null result is ignored by the overload it is
        // passed to.
        var lEntity = enableGetX ? CPersistable.GetX<T>(xID): CPersistable.Get<T>(xID);
		Update(lEntity);
    }

    private IList<T> refreshCacheData()
    {
	    if(!isTableExist)
		    return null;
        // A shared lock object guards the list while a new list is assigned.
        lock (_cacheLock)
        {
           cachedData =  enableGetX ? CPersistable.GetXList<T>() :CPersistable.GetList<T>();
           return cachedData;
        }
    }


    public T GetByID(int xID)
    {
        lock (_cacheLock)
        {
            // A non-empty list that lacks the ID also triggers a reload: asking for ID 42 when it
            // is not cached reloads the whole table, searches again, and returns default if it is
            // still absent.
            if ((cachedData?.Count ?? 0) != 0)
            {
                var lCachedEntity = cachedData.FirstOrDefault(s => s.ID == xID);
                if (lCachedEntity != null)
                    return lCachedEntity;
            }
        }

        // The reload runs after the first lock is released; refreshCacheData takes the lock
        // itself.
        var lRefreshedCachedData = refreshCacheData();
        return lRefreshedCachedData == null ? default : lRefreshedCachedData.FirstOrDefault(s => s.ID == xID);
    }

    public IList<T> GetAll()
    {
        // This returns the live cached list itself, not a copy. An empty table leaves the list
        // empty, so every call reloads it.
        if ((cachedData?.Count ?? 0) != 0)
        {
            var lCachedEntities = cachedData;
            if (lCachedEntities != null)
                return lCachedEntities;
        }

        return refreshCacheData();
    }


    public IList<T> Get(Func<T, bool> xCnd = null)
    {
        // Without a condition this always reloads. With a condition it filters the cached list
        // under the lock into a new list.
        if (xCnd != null)
        {
            lock (_cacheLock)
            {
                if ((cachedData?.Count ?? 0) != 0)
                {
                    var lEntities = cachedData?.Where(xCnd).ToList();
                    if (lEntities != null)
                        return lEntities;
                }
            }
        }
        else
            return refreshCacheData();

        // This is reached only with a condition and an empty cache: it reloads, then filters.
        var lData = refreshCacheData();
        return lData?.Where(xCnd).ToList();
    }
}
