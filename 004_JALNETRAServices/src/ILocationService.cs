/*
 * Defines the WCF contract for location records, with listing, term search, fetch by id, add,
 * edit, delete and Save. Unlike most sibling contracts it declares no GetAllActive, so clients
 * have no active-only listing for locations.
 */
using JALNETRA.DataTransfer.Location;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ILocationService
    {
        [OperationContract]
        IEnumerable<DTOLocation> GetAll();

        [OperationContract]
        IEnumerable<DTOLocation> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        DTOLocation Get(int id);

        [OperationContract]
        void Add(DTOLocation location);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOLocation location);

        [OperationContract]
        void Save();
    }
}
