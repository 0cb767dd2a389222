/*
 * Declares the WCF contract for users' screen filters. Standard reads and writes handle
 * DTOSystemUserScreenFilter by int id or term. The demand pivot filter operations read by system
 * user id and tax id and write a DTOSystemUserScreenFilterWithValue that wraps
 * DTOCustomPivotFilter. Plain writes take the flat DTO and demand writes take the wrapped type, so
 * a caller picks the pair that matches the record it holds.
 */
using JALNETRA.DataTransfer.SystemUserScreenFilter;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemUserScreenFilterService
    {
        [OperationContract]
        IEnumerable<DTOSystemUserScreenFilter> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemUserScreenFilter> GetAllActive();

        [OperationContract]
        IEnumerable<DTOSystemUserScreenFilter> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSystemUserScreenFilter Get(int id);

        [OperationContract]
        void Add(DTOSystemUserScreenFilter SystemUserScreenFilter);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOSystemUserScreenFilter SystemUserScreenFilter);

        [OperationContract]
        void Save();

        
        [OperationContract]
        IEnumerable<DTOSystemUserScreenFilter> GetAllDemandCustomPivotFilterCached(string systemUserId, string taxId);
        /// <summary>
        /// By default, WCF names this closed generic data contract from its DTOCustomPivotFilter
        /// type argument, so changing the argument changes the wire type.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter>> GetAllDemandCustomPivotFilterByUser(string systemUserId, string taxId);

        [OperationContract]
        DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter> GetDemandCustomPivotFilterById(int id);

        [OperationContract]
        void AddDemandCustomPivotFilter(DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter> systemUserScreenFilter);

        [OperationContract]
        void EditDemandCustomPivotFilter(DTOSystemUserScreenFilterWithValue<DTOCustomPivotFilter> systemUserScreenFilter);
    }
}
