/*
 * Declares the WCF contract for system groups. Flat reads return DTOSystemGroup and the
 * term-filtered tree read returns DTOSystemGroupTreeView, while Add, Edit, Delete and Save return
 * nothing.
 */
using JALNETRA.DataTransfer.SystemGroup;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemGroupService
    {
        [OperationContract]
        IEnumerable<DTOSystemGroup> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemGroup> GetAllActive();

        [OperationContract]
        IEnumerable<DTOSystemGroup> GetByTerm(string term, string sortBy, bool sortDirection);


        [OperationContract]
        IEnumerable<DTOSystemGroupTreeView> GetTreeByTerm(string term);

        [OperationContract]
        DTOSystemGroup Get(int id);

        [OperationContract]
        void Add(DTOSystemGroup SystemGroup);

        /// <summary>
        /// The second Delete argument is named user, and WCF uses parameter names as message
        /// element names, so renaming it changes the wire contract for existing clients.
        /// </summary>
        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOSystemGroup SystemGroup);

        [OperationContract]
        void Save();
    }
}
