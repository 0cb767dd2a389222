/*
 * WCF contract for budget items: full and active lists, sorted term search, get, add, edit and
 * delete. Delete also takes the acting user's login, and Save is a separate operation. Unlike the
 * area contract, Add and Edit here return nothing.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.BudgetItem;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IBudgetItemService
    {
        [OperationContract]
        IEnumerable<DTOBudgetItem> GetAll();

        [OperationContract]
        IEnumerable<DTOBudgetItem> GetAllActive();

        [OperationContract]
        IEnumerable<DTOBudgetItem> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOBudgetItem Get(int id);

        [OperationContract]
        void Add(DTOBudgetItem BudgetItem);

        [OperationContract]
        void Delete(int id, string systemUserLogin);

        [OperationContract]
        void Edit(DTOBudgetItem BudgetItem);

        [OperationContract]
        void Save();
    }
}
