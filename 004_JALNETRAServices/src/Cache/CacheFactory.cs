/*
 * Builds cache services. A user cache is tied to one system user id and tax id. The system cache's
 * store is picked from the SystemCache configuration value.
 */
using JALNETRA.Common;
using JALNETRA.Common.Cache;

namespace JALNETRA.Services.Cache
{
    public static class CacheFactory
    {
        public static ICacheService CreateNewUserCache(string systemUserId, string taxId)
        {
            return new CacheUserService(systemUserId, taxId);
        }

        public static ICacheService CreateNewSystemCache()
        {
            var systemCacheCredential = ConfigSettings.ReadConfigValue("SystemCache", "memory");
            // The string switch is exact and case-sensitive, so any value other than these three
            // names, such as "Session", gets the in-memory cache.
            switch (systemCacheCredential)
            {
                case "session":
                    return new CacheSessionSystemService();
                case "memory":
                    return new CacheMemorySystemService();
                case "database":
                    return new CacheSystemService();
                default:
                    return new CacheMemorySystemService();
            }
        }
    }
}
