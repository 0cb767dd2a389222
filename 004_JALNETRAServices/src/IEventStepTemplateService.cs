/*
 * Defines the WCF contract for event step templates: CRUD and term search on DTOEventStepTemplate
 * plus four queries scoped to an event template id that return tree-view, node and order shapes.
 * It parallels the contract event step service, with template ids in place of event ids.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Contract;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IEventStepTemplateService
    {
        [OperationContract]
        IEnumerable<DTOEventStepTemplate> GetAll();

        [OperationContract]
        IEnumerable<DTOEventStepTemplate> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOEventStepTemplate Get(int id);

        [OperationContract]
        int Add(DTOEventStepTemplate Contract);

        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Both Add and Edit return an int to the caller.
        /// </summary>
        [OperationContract]
        int Edit(DTOEventStepTemplate Contract);

        [OperationContract]
        void Save();

        [OperationContract]
        IEnumerable<DTOEventStepTemplateTreeView> GetTreeViewByTerm(string term, int EventTemplateId);

        [OperationContract]
        IEnumerable<DTOEventStepTemplateNode> GetStepNodeByEventTemplateId(int EventTemplateId);

        [OperationContract]
        IEnumerable<DTOEventStepTemplateTreeView> GetTreeViewExceptBy(int id, int EventTemplateId);

        /// <summary>
        /// Takes step, event template and parent ids together.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOEventStepTemplateOrder> GetWithOrdersByParent(int id, int EventTemplateId, int parentId);
    }
}
