using System;

namespace JALNETRA.Common.Cache
{
    /// <summary>
    /// Base of the cache services: each storage implements Add, Get, Remove and ClearAll;
    /// GetOrSet is built on Get and Add.
    /// </summary>
    public abstract class CacheServiceBase : ICacheService
    {
        public T GetOrSet<T>(string cacheKey, Func<T> getItem) where T : class
        {
            var item = Get<T>(cacheKey);
            if (item == null)
            {
                item = getItem();
                Add(cacheKey, item);
            }
            return item;
        }

        public abstract void Add<T>(string cacheKey, T item);

        public abstract T Get<T>(string cacheKey) where T : class;

        public abstract void Remove(string cacheKey);

        protected abstract void ClearAll();
    }
}
