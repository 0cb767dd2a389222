/*
 * Applies a Page to any query by skipping the earlier pages and taking one page of rows.
 */
using System.Linq;

namespace JALNETRA.Data.Infrastructure
{
    public static class PagingExtensions
    {
        public static IQueryable<T> GetPage<T>(this IQueryable<T> queryable, Page page)
        {
            return queryable.Skip(page.Skip).Take(page.PageSize);
        }
    }
}
