/*
 * Describes one page of a query result, defaulting to page 1 with 10 rows.
 */
namespace JALNETRA.Data.Infrastructure
{
    public class Page
    {
        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public Page()
        {
            PageNumber = 1;
            PageSize = 10;
        }

        public Page(int pageNumber, int pageSize)
        {
            PageNumber = pageNumber;
            PageSize = pageSize;
        }

        public int Skip
        {
            // Pages are numbered from 1, so page 3 with size 10 skips 20 rows.
            get { return (PageNumber - 1) * PageSize; }
        }
    }
}
