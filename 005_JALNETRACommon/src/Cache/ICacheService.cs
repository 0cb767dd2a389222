using System;

namespace JALNETRA.Common.Cache
{
    /// <summary>
    /// A cache of items by key (system-wide or per user, as the factory chose).
    /// </summary>
    public interface ICacheService
    {
        /// <summary>
        /// The cached item, or on a miss the result of getItem, which is then cached.
        /// </summary>
        T GetOrSet<T>(string cacheKey, Func<T> getItem) where T : class;

        void Add<T>(string cacheKey, T item);

        void Remove(string cacheKey);
    }
}
