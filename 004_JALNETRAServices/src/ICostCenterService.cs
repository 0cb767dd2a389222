/*
 * Defines WCF operations for cost centers as DTOCostCenter, keyed by string ids, with GetAll,
 * GetAllActive and GetAllExcept listings and a sorted term search.
 */
using JALNETRA.DataTransfer.CostCenter;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ICostCenterService
    {
        [OperationContract]
        IEnumerable<DTOCostCenter> GetAll();

        [OperationContract]
        IEnumerable<DTOCostCenter> GetAllExcept(string id);

        [OperationContract]
        IEnumerable<DTOCostCenter> GetAllActive();

        [OperationContract]
        IEnumerable<DTOCostCenter> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOCostCenter Get(string id);

        [OperationContract]
        void Add(DTOCostCenter CostCenter);

        /// <summary>
        /// Delete pairs the string id with a user string, unlike the int ids most sibling contracts
        /// use.
        /// </summary>
        [OperationContract]
        void Delete(string id, string user);

        [OperationContract]
        void Edit(DTOCostCenter CostCenter);

        [OperationContract]
        void Save();

    }
}
