/*
 * Defines the WCF contract for project baselines. It offers listing, active-only listing, term
 * search, fetch by id, add, edit and delete, and lists baselines and step baselines by project id.
 * SetBaseline takes a project id, a name, a rationale and a user in one call.
 */
using JALNETRA.DataTransfer.ProjectBaseline;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IProjectBaselineService
    {
        [OperationContract]
        IEnumerable<DTOProjectBaseline> GetAll();

        [OperationContract]
        IEnumerable<DTOProjectBaseline> GetAllActive();

        [OperationContract]
        IEnumerable<DTOProjectBaseline> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        IEnumerable<DTOProjectBaseline> GetProjectBaselineByProjectId(int projectId);

        [OperationContract]
        IEnumerable<DTOProjectStepBaseline> GetProjectStepBaselineByProjectId(int projectId);

        [OperationContract]
        DTOProjectBaseline Get(int id);

        [OperationContract]
        void Add(DTOProjectBaseline ProjectBaseline);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOProjectBaseline ProjectBaseline);

        /// <summary>
        /// This contract declares no Save operation, so SetBaseline and the add, edit and delete
        /// calls are its only write operations.
        /// </summary>
        [OperationContract]
        void SetBaseline(int projectId, string name, string rationale, string user);
    }
}
