/*
 * Defines WCF operations for event templates as DTOEventTemplate: listing, term search, lookup by
 * int id, and add, edit, delete and save.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventTemplateService
    {
        [OperationContract]
        IEnumerable<DTOEventTemplate> GetAll();

        [OperationContract]
        IEnumerable<DTOEventTemplate> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventTemplate Get(int id);

        /// <summary>
        /// Add returns an int to the caller while Edit returns void.
        /// </summary>
        [OperationContract]
        int Add(DTOEventTemplate Contract);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOEventTemplate Contract);

        [OperationContract]
        void Save();
    }
}
