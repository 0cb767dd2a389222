/*
 * Format strings for building cache key names: the first has one placeholder and the second has
 * three.
 */
namespace JALNETRA.Services.Cache
{
    public class CacheConstants
    {
        public const string PREFIX_PROP = "com.dorlatra.jalnetra.{0}";
        public const string PREFIX_USER_PROP = "com.dorlatra.jalnetra.{0}.{1}.{2}";
    }
}
