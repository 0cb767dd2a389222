/*
 * Declares the WCF contract for system entities. Every read returns DTOSystemEntityTreeView, while
 * Add and Edit take DTOSystemEntity, so data read from the service has to be mapped to the other
 * DTO before it is written back.
 */
using JALNETRA.DataTransfer.SystemEntity;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemEntityService
    {
        [OperationContract]
        IEnumerable<DTOSystemEntityTreeView> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemEntityTreeView> GetAllTreeView();

        [OperationContract]
        IEnumerable<DTOSystemEntityTreeView> GetAllTreeViewActive();

        [OperationContract]
        IEnumerable<DTOSystemEntityTreeView> GetAllExcept(int id);

        [OperationContract]
        IEnumerable<DTOSystemEntityTreeView> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSystemEntityTreeView Get(int id);

        [OperationContract]
        void Add(DTOSystemEntity SystemEntity);

        /// <summary>
        /// Delete takes the caller's login with the int id.
        /// </summary>
        [OperationContract]
        void Delete(int id, string systemUserLogin);

        [OperationContract]
        void Edit(DTOSystemEntity SystemEntity);

        [OperationContract]
        void Save();
    }
}
