/*
 * Defines the WCF contract through which clients list, search, fetch, add, edit and delete budget
 * status records, each exchanged as a DTOBudgetStatus.
 */
using JALNETRA.DataTransfer.BudgetStatus;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IBudgetStatusService
    {
        [OperationContract]
        IEnumerable<DTOBudgetStatus> GetAll();

        [OperationContract]
        IEnumerable<DTOBudgetStatus> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOBudgetStatus Get(int id);

        [OperationContract]
        void Add(DTOBudgetStatus BudgetStatus);

        /// <summary>
        /// Unlike Add and Edit, deletion sends no DTO: it is keyed by the int id and carries a
        /// systemUserLogin string alongside it.
        /// </summary>
        [OperationContract]
        void Delete(int id, string systemUserLogin);

        [OperationContract]
        void Edit(DTOBudgetStatus BudgetStatus);

        [OperationContract]
        void Save();

    }
}
