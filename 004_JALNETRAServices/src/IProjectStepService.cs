using JALNETRA.DataTransfer.ProjectStep;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectSteps
	/// </summary>
	[ServiceContract]
	public interface IProjectStepService
	{
		#region Read
		/// <summary>
		/// Get all ProjectSteps
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStep></returns>
		[OperationContract]
        IEnumerable<DTOProjectStep> GetAll();

		/// <summary>
		/// Get ProjectSteps filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStep></returns>
		[OperationContract]
        IEnumerable<DTOProjectStep> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectSteps Tree by term filtered by ProjectId
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="projectId">Project identifier</param>
		/// <returns>IEnumerable<DTOProjectStepTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepTreeView> GetTreeViewByTerm(string term, int projectId);

		/// <summary>
		/// Get ProjectSteps Tree by filtered by ProjectId
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="projectId">Project identifier</param>
		/// <returns>IEnumerable<DTOProjectStepTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepTreeView> GetTreeViewExceptBy(int id, int projectId);

		/// <summary>
		/// Get ProjectSteps with orders
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="projectId">Project identifier</param>
		/// <param name="parentId">Parent Id</param>
		/// <returns>IEnumerable<DTOProjectStepOrder></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepOrder> GetWithOrdersByParent(int id, int projectId, int parentId);

		/// <summary>
		/// Get ProjectStep by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStep</returns>
		[OperationContract]
        DTOProjectStep Get(int id);

        /// <summary>
        /// Add ProjectStep
        /// </summary>
        /// <param name="ProjectStep">New ProjectStep</param>
        [OperationContract]
        int Add(DTOProjectStep ProjectStep);

        /// <summary>
        /// Delete ProjectStep
        /// </summary>
        /// <param name="id">ProjectStep identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectStep
        /// </summary>
        /// <param name="ProjectStep">The ProjectStep</param>
        [OperationContract]
        int Edit(DTOProjectStep ProjectStep);

		/// <summary>
		/// Change Publish State ProjectStep
		/// </summary>
		/// <param name="id">ProjectStep identifier</param>
		/// <param name="publish">ProjectStep publish state</param>
		[OperationContract]
		void ChangePublish(int id, bool publish);

		/// <summary>
		/// Change Testable State ProjectStep
		/// </summary>
		/// <param name="id">ProjectStep identifier</param>
		/// <param name="testeable">ProjectStep testeable state</param>
		[OperationContract]
		void ChangeTesteable(int id, bool testeable);

		/// <summary>
		/// Get Project Calendar For ProjectSetpsGanttView
		/// </summary>
		/// <param name="projectId">Project Id</param>
		/// <returns>IEnumerable<DTOProjectStepGanttView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepGanttView> GetGanttViewByProjectId(int projectId);

		/// <summary>
		/// Get Project Step Export MSProject Assignments
		/// </summary>
		/// <param name="projectId">Project Id</param>
		/// <returns>IEnumerable<DTOProjectStepExport2MSProjectAssignment></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepExport2MSProjectAssignment> GetExport2MSProjectAssignments(int projectId);

		/// <summary>
		/// Get Project Step Export MSProject Resources
		/// </summary>
		/// <param name="projectId">Project Id</param>
		/// <returns>IEnumerable<DTOProjectStepExport2MSProjectResource></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepExport2MSProjectResource> GetExport2MSProjectResources(int projectId);

		/// <summary>
		/// Check any project step childs exists
		/// </summary>
		/// <param name="projectStepId">Project Step Id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckAnyProjectStepChilds(int projectStepId);

		/// <summary>
		/// Check that project steps not are deleted
		/// </summary>
		/// <param name="projectStepIds">Project Step Ids</param>
		/// <returns>DTOProjectStepDeleteStatus</returns>
		[OperationContract]
		DTOProjectStepDeleteStatus CheckProjectStepsNotDelete(int[] projectStepIds);

		/// <summary>
		/// Get Opened View Drill Down
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetDynamicProjectStepOpenedViewDrillDown();

		/// <summary>
		/// Get Closed View Drill Down
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetDynamicProjectStepClosedViewDrillDown();

		/// <summary>
		/// Get ProjectSteps by ProjectId
		/// </summary>
		/// <param name="ProjectId">ProjectId</param>
		/// <returns>IEnumerable<DTOProjectStepNode></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepNode> GetStepNodeByProjectId(int ProjectId);

		/// <summary>
		/// Get all ProjectStepTriggers
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStepTrigger></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepTrigger> GetAllProjectStepTrigger();

		#endregion Read
	}
}
