/*
 * Declares the WCF contract for time unit records keyed by int id, with reads returning
 * DTOTimeUnit and writes returning nothing.
 */
using JALNETRA.DataTransfer.TimeUnit;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ITimeUnitService
    {
        /// <summary>
        /// The blank line before GetAll does not detach the attribute, so GetAll is still exposed
        /// as an operation.
        /// </summary>
        [OperationContract]

        IEnumerable<DTOTimeUnit> GetAll();

        [OperationContract]
        IEnumerable<DTOTimeUnit> GetAllActive();

        [OperationContract]
        IEnumerable<DTOTimeUnit> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOTimeUnit Get(int id);

        [OperationContract]
        void Add(DTOTimeUnit TimeUnit);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOTimeUnit TimeUnit);

        [OperationContract]
        void Save();
    }
}
