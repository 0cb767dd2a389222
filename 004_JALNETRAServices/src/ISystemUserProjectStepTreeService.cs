/*
 * Declares the WCF contract for per-user project step trees and their step views. A tree is
 * fetched, and its views are read or saved, by the triple of system user id, tax id and project
 * id. Trees are added and edited as whole DTOs, and Delete takes an int id and a user string.
 */
using JALNETRA.DataTransfer.SystemUserProjectStepTree;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemUserProjectStepTreeService
    {
        [OperationContract]
        IEnumerable<DTOSystemUserProjectStepTree> GetAll();

        [OperationContract]
        DTOSystemUserProjectStepTree Get(string systemUserId, string taxId, int projectId);

        [OperationContract]
        void Add(DTOSystemUserProjectStepTree SystemUserProjectStepTree);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOSystemUserProjectStepTree SystemUserProjectStepTree);


        [OperationContract]
        IEnumerable<DTOSystemUserProjectStepView> GetProjectStepViews(string systemUserId, string taxId, int projectId);

        [OperationContract]
        void SaveProjectStepView(string systemUserId, string taxId, int projectId, DTOSystemUserProjectStepView projectStepView);

        [OperationContract]
        void SaveProjectStepViewsList(string systemUserId, string taxId, int projectId, List<DTOSystemUserProjectStepView> projectStepViewList);
    }
}
