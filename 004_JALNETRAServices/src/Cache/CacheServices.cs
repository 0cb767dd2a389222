/*
 * Four cache stores share the CacheServiceBase shape of Add, Get, Remove and ClearAll: a
 * process-wide dictionary, the ASP.NET session, SystemCache database rows and per-user property
 * rows. The memory and database stores keep items as JSON with an expiry of SystemCacheExpires
 * minutes. Get removes an entry whose time has passed and reports it as a miss. The session store
 * holds live objects and has no expiry. The user store scopes every row by tax id and user id,
 * keeps plain strings unencoded and commits each change at once through its unit of work.
 */
using JALNETRA.Common.Cache;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace JALNETRA.Services.Cache
{
    /// <summary>
    /// One dictionary shared by every CacheMemorySystemService in the process. Dictionary is not
    /// thread-safe, so every access takes the SyncRoot lock.
    /// </summary>
    internal static class SystemCacheMemory
    {
        internal static readonly object SyncRoot = new object();

        internal static Dictionary<string, CacheData> SystemCacheData =
            new Dictionary<string, CacheData>();
    }

    /// <summary>
    /// Holds the JSON text of one item and the local time after which Get treats it as missing.
    /// </summary>
    internal class CacheData
    {
        public string data { get; set; }
        public DateTime expires { get; set; }
    }

    public class CacheMemorySystemService : CacheServiceBase
    {
        /// <summary>
        /// Read each time an instance is built. A value that is not a whole number makes
        /// Convert.ToInt32 throw, so construction fails.
        /// </summary>
        private readonly int systemCacheExpires =
            Convert.ToInt32(Common.ConfigSettings
                .ReadConfigValue("SystemCacheExpires", "30"));

        public override void Add<T>(string cacheKey, T item)
        {
            // Each Add replaces the whole entry, so writing a key again restarts its expiry.
            // Example: with 30 minutes, an Add at 10:00 expires at 10:30, and a Get at 10:31 is a
            // miss. Serializing happens before the lock, so the lock covers only the store.
            var cacheData = new CacheData
            {
                data = JsonConvert.SerializeObject(item),
                expires = DateTime.Now.AddMinutes(systemCacheExpires)
            };
            lock (SystemCacheMemory.SyncRoot)
            {
                SystemCacheMemory.SystemCacheData[cacheKey] = cacheData;
            }
        }

        protected override void ClearAll()
        {
            lock (SystemCacheMemory.SyncRoot)
            {
                // ToList copies the pairs first, so the loop never enumerates the dictionary it is
                // removing from.
                foreach (var cacheData in SystemCacheMemory.SystemCacheData.ToList())
                {
                    SystemCacheMemory.SystemCacheData.Remove(cacheData.Key);
                }
            }
        }

        public override void Remove(string cacheKey)
        {
            lock (SystemCacheMemory.SyncRoot)
            {
                if (SystemCacheMemory.SystemCacheData.ContainsKey(cacheKey))
                {
                    SystemCacheMemory.SystemCacheData.Remove(cacheKey);
                }
                // After removal the key is written back with a null value, so it stays in the
                // dictionary. Get treats that null as a miss.
                SystemCacheMemory.SystemCacheData[cacheKey] = null;
            }
        }

        public override T Get<T>(string cacheKey)
        {
            CacheData cacheData;
            // The lookup, the expiry check and the removal of an expired entry all run under one
            // lock, so no other thread can change the entry between them.
            lock (SystemCacheMemory.SyncRoot)
            {
                if (!SystemCacheMemory.SystemCacheData.ContainsKey(cacheKey))
                    return default(T);

                cacheData = SystemCacheMemory.SystemCacheData[cacheKey];

                if (cacheData == null || cacheData.expires < DateTime.Now)
                {
                    // Remove takes SyncRoot again. A C# lock is reentrant for the thread already
                    // holding it, so this does not deadlock.
                    Remove(cacheKey);
                    return default(T);
                }
            }
            
            // Uses the CacheData read under the lock. Every Get builds a new object from the JSON,
            // so a caller changing the result does not change the cache. A missing or expired key
            // gives default(T).
            return JsonConvert.DeserializeObject<T>(cacheData.data);
        }
    }

    /// <summary>
    /// Keeps items in the current request's ASP.NET session, so it works only while
    /// HttpContext.Current has a session. Entries last as long as that session does.
    /// </summary>
    public class CacheSessionSystemService : CacheServiceBase
    {
        public override void Add<T>(string cacheKey, T item)
        {
            // The object itself is stored, not JSON, so later changes the caller makes to it are
            // seen by the next Get.
            HttpContext.Current.Session.Add(cacheKey, item);
        }

        protected override void ClearAll()
        {
            HttpContext.Current.Session.RemoveAll();
        }

        public override void Remove(string cacheKey)
        {
            HttpContext.Current.Session.Remove(cacheKey);
        }

        public override T Get<T>(string cacheKey)
        {
            // as T gives null both for a missing key and for an item of another type.
            return HttpContext.Current.Session[cacheKey] as T;
        }
    }

    /// <summary>
    /// Keeps entries as SystemCache rows keyed by the cache key, each with a JSON value and an
    /// expiry time.
    /// </summary>
    public class CacheSystemService : CacheServiceBase
    {
        private readonly ISystemCacheRepository _systemCacheRepository;
        private readonly int systemCacheExpires =
            Convert.ToInt32(Common.ConfigSettings
                .ReadConfigValue("SystemCacheExpires", "30"));

        public CacheSystemService()
        {
            _systemCacheRepository = new SystemCacheRepository();
        }

        #region Methods

        public override void Add<T>(string cacheKey, T item)
        {
            // Looking the key up first means a second Add for the same key updates the existing
            // row instead of inserting another.
            var systemCache = _systemCacheRepository.GetById(cacheKey);

            var jsonItem = JsonConvert.SerializeObject(item);

            if (systemCache == null)
            {
                var cache = new SystemCache
                {
                    PropKey = cacheKey,
                    PropValue = jsonItem,
                    PropExpiresOn = DateTime.Now.AddMinutes(systemCacheExpires)
                };
                _systemCacheRepository.Add(cache);
            }
            else
            {
                // Only the value changes, and PropExpiresOn keeps the time set at creation, so
                // re-adding a key does not extend its life. Example: a row created at 10:00 with
                // 30 minutes and updated at 10:20 still expires at 10:30.
                systemCache.PropValue = jsonItem;
                _systemCacheRepository.Update(systemCache);
            }
        }

        public override T Get<T>(string cacheKey)
        {
            var systemCache = _systemCacheRepository.GetById(cacheKey);

            if (systemCache == null)
                return default(T);

            // An expired row is deleted on read and reported as a miss, the same as an absent one.
            if(systemCache.PropExpiresOn < DateTime.Now)
            {
                Remove(systemCache.PropKey);
                return default(T);
            }

            return JsonConvert.DeserializeObject<T>(systemCache.PropValue);
        }

        public override void Remove(string cacheKey)
        {
            var sysCache = _systemCacheRepository.GetById(cacheKey);

            if (sysCache != null)
            {
                _systemCacheRepository.Delete(sysCache);
            }
        }

        protected override void ClearAll()
        {
            // x => true selects every row. ToList loads them all before any delete runs.
            var systemCaches = _systemCacheRepository.GetMany(x => true).ToList();

            foreach (var systemCache in systemCaches)
            {
                _systemCacheRepository.Delete(systemCache);
            }
        }

        #endregion
    }

    /// <summary>
    /// Stores values as SystemUserProperty rows for the one user id and tax id pair given at
    /// construction. Entries here have no expiry.
    /// </summary>
    public class CacheUserService : CacheServiceBase
    {
        private string _systemUserId;
        private string _taxId;

        private readonly ISystemUserPropertyRepository _systemUserPropertyRepository;
        private readonly IUnitOfWork _unitOfWork;

        public CacheUserService(string systemUserId, string taxId)
        {
            _systemUserId = systemUserId;
            _taxId = taxId;

            // The unit of work and the repository get the same DatabaseFactory. Save commits
            // through the unit of work after each Add, Remove and ClearAll.
            var databaseFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(databaseFactory);
            _systemUserPropertyRepository = new SystemUserPropertyRepository(databaseFactory);
        }

        #region Methods

        /// <summary>
        /// Insert the item to userCache
        /// </summary>
        /// <param name="cacheKey">The Value of the store(area,contract,etc)</param>
        public override void Add<T>(string cacheKey, T item)
        {
            // A null item leaves no entry, so Get reports a miss, as the other caches do.
            if (item == null)
            {
                Remove(cacheKey);
                return;
            }

            // A row matches only on all three of tax id, key and user id. If several match,
            // FirstOrDefault takes the first.
            var systemUserProperty = _systemUserPropertyRepository.GetMany(x => 
                x.TaxId == _taxId &&
               x.PropKey == cacheKey &&
               x.SystemUserId == _systemUserId).FirstOrDefault();

            string jsonItem;
            // Strings are stored as they are rather than JSON-quoted, so Get can hand them back
            // unchanged. Example: "abc" is stored as abc, while a list of 1 and 2 is stored as
            // [1,2].
            if (item is string)
            {
                jsonItem = item as string;
            }
            else
            {
                jsonItem = JsonConvert.SerializeObject(item);
            }

            if (systemUserProperty == null)
            {
                var cache = new SystemUserProperty
                {
                    TaxId = _taxId,
                    PropKey = cacheKey,
                    PropValue = jsonItem,
                    SystemUserId = _systemUserId
                };
                _systemUserPropertyRepository.Add(cache);
                Save();
            }
            else
            {
                systemUserProperty.PropValue = jsonItem;
                _systemUserPropertyRepository.Update(systemUserProperty);
                Save();
            }
        }

        /// <summary>
        /// Get the cached Item from database
        /// </summary>
        public override T Get<T>(string cacheKey)
        {
            var systemUserProperty = _systemUserPropertyRepository.GetMany(x => x.TaxId == _taxId &&
               x.PropKey == cacheKey &&
               x.SystemUserId == _systemUserId).FirstOrDefault();

            if (systemUserProperty == null)
                return default(T);

            // For T of string, as T returns the stored text directly. For other types it gives
            // null, and the text is parsed as JSON. Asking for object returns the raw string.
            return systemUserProperty.PropValue as T ?? JsonConvert.DeserializeObject<T>(systemUserProperty.PropValue);
        }

        /// <summary>
        /// Remove the userCache by passing the userCacheKey
        /// </summary>
        /// <param name="cacheKey">User cache key</param>
        public override void Remove(string cacheKey)
        {
            var systemUserProperty = _systemUserPropertyRepository.GetMany(x => x.TaxId == _taxId &&
               x.PropKey == cacheKey &&
               x.SystemUserId == _systemUserId).FirstOrDefault();

            if (systemUserProperty != null)
            {
                _systemUserPropertyRepository.Delete(systemUserProperty);
                Save();
            }
        }

        protected override void ClearAll()
        {
            // Deletes only this user's rows for this tax id, then commits once for all of them.
            var systemUserProperties = _systemUserPropertyRepository.GetMany(x => x.TaxId == _taxId &&
               x.SystemUserId == _systemUserId).ToList();

            foreach (var systemUserProperty in systemUserProperties)
            {
                _systemUserPropertyRepository.Delete(systemUserProperty);
            }
            Save();
        }

        private void Save()
        {
            _unitOfWork.Commit();
        }

        #endregion
    }
}
