/*
 * Declares the WCF contract for resource type records. Reads return DTOResourceType values or
 * sequences. Add, Edit, Delete and Save return nothing, so a caller learns of a failure only
 * through a fault.
 */
using JALNETRA.DataTransfer.ResourceType;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IResourceTypeService
    {
        [OperationContract]
        IEnumerable<DTOResourceType> GetAll();

        [OperationContract]
        IEnumerable<DTOResourceType> GetAllActive();

        [OperationContract]
        IEnumerable<DTOResourceType> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOResourceType Get(int id);

        [OperationContract]
        void Add(DTOResourceType ResourceType);

        /// <summary>
        /// Unlike Add and Edit, deletion takes the caller's login string along with the int id.
        /// </summary>
        [OperationContract]
        void Delete(int id, string systemUserLogin);

        [OperationContract]
        void Edit(DTOResourceType ResourceType);

        [OperationContract]
        void Save();

        [OperationContract]
        DTOResourceType GetDefault();
    }
}
