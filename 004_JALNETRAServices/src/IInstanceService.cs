/*
 * Defines the WCF contract for instance records: listing, active-only listing, term search, fetch
 * by id, add, edit, delete, a separate Save operation and four tree-view listings. Every method
 * carries OperationContract, so clients see each one under its method name. Renaming a method or
 * one of its parameters therefore changes the wire contract that existing clients depend on.
 */
using JALNETRA.DataTransfer.Instance;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IInstanceService
    {
        [OperationContract]
        IEnumerable<DTOInstance> GetAll();

        [OperationContract]
        IEnumerable<DTOInstance> GetAllActive();

        [OperationContract]
        IEnumerable<DTOInstance> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        IEnumerable<DTOInstanceTreeView> GetTreeViewByTerm(string term);

        [OperationContract]
        DTOInstance Get(int id);

        [OperationContract]
        void Add(DTOInstance Instance);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOInstance Instance);

        [OperationContract]
        void Save();
        [OperationContract]
        IEnumerable<DTOInstanceTreeView> GetAllTreeView();
        /// <summary>
        /// This is the only tree-view listing that takes an id. The others take no argument, or
        /// only a term.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOInstanceTreeView> GetAllTreeViewExcept(int id);
        [OperationContract]
        IEnumerable<DTOInstanceTreeView> GetAllTreeViewActive();
    }
}
