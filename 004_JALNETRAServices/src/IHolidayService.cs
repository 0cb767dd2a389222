/*
 * Defines WCF operations for holidays as DTOHoliday, with single and bulk adds, CSV import and
 * download operations, and the usual listing, lookup and writes.
 */
using JALNETRA.DataTransfer.Holiday;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IHolidayService
    {
        [OperationContract]
        IEnumerable<DTOHoliday> GetAll();

        [OperationContract]
        IEnumerable<DTOHoliday> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOHoliday Get(int id);

        [OperationContract]
        void Add(DTOHoliday Holiday);

        [OperationContract]
        void AddList(IEnumerable<DTOHoliday> lstHolidays);

        [OperationContract]
        void Delete(int id);

        [OperationContract]
        void Edit(DTOHoliday Holiday);

        /// <summary>
        /// The CSV file arrives as a byte array, so its full contents are buffered in one message
        /// rather than streamed.
        /// </summary>
        [OperationContract]
        string CSVImport(byte[] file);

        [OperationContract]
        string CSVDownload();

        [OperationContract]
        byte[] CSVDownloadError(string file);

        [OperationContract]
        void Save();

    }
}
