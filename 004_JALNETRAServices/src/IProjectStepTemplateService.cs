using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.ProjectStepTemplate;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepTemplates
	/// </summary>
	[ServiceContract]
	public interface IProjectStepTemplateService
	{
		#region Read
		/// <summary>
		/// Get all ProjectStepTemplates
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStepTemplate></returns>
		[OperationContract]
        IEnumerable<DTOProjectStepTemplate> GetAll();

		/// <summary>
		/// Get ProjectStepTemplates filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStepTemplate></returns>
		[OperationContract]
        IEnumerable<DTOProjectStepTemplate> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStepTemplates Tree by term filtered by ProjectId
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="projectId">Project identifier</param>
		/// <returns>IEnumerable<DTOProjectStepTemplateTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepTemplateTreeView> GetTreeViewByTerm(string term, int projectId);

		/// <summary>
		/// Get ProjectStepTemplates Tree by filtered by ProjectId
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="projectId">Project identifier</param>
		/// <returns>IEnumerable<DTOProjectStepTemplateTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepTemplateTreeView> GetTreeViewExceptBy(int id, int projectId);

		/// <summary>
		/// Get ProjectStepTemplates with orders
		/// </summary>
		/// <param name="id">Id</param>
		/// <param name="projectId">Project identifier</param>
		/// <param name="parentId">Parent Id</param>
		/// <returns>IEnumerable<DTOProjectStepTemplateOrder></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepTemplateOrder> GetWithOrdersByParent(int id, int projectId, int parentId);

		/// <summary>
		/// Get ProjectStepTemplate by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepTemplate</returns>
		[OperationContract]
        DTOProjectStepTemplate Get(int id);

        /// <summary>
        /// Add ProjectStepTemplate
        /// </summary>
        /// <param name="ProjectStepTemplate">New ProjectStepTemplate</param>
        [OperationContract]
        int Add(DTOProjectStepTemplate ProjectStepTemplate);

        /// <summary>
        /// Delete ProjectStepTemplate
        /// </summary>
        /// <param name="id">ProjectStepTemplate identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectStepTemplate
        /// </summary>
        /// <param name="ProjectStepTemplate">The ProjectStepTemplate</param>
        [OperationContract]
        int Edit(DTOProjectStepTemplate ProjectStepTemplate);

		/// <summary>
		/// Change Publish State ProjectStepTemplate
		/// </summary>
		/// <param name="id">ProjectStepTemplate identifier</param>
		/// <param name="publish">ProjectStepTemplate publish state</param>
		[OperationContract]
		void ChangePublish(int id, bool publish);

		/// <summary>
		/// Change Testable State ProjectStepTemplate
		/// </summary>
		/// <param name="id">ProjectStepTemplate identifier</param>
		/// <param name="testeable">ProjectStepTemplate testeable state</param>
		[OperationContract]
		void ChangeTesteable(int id, bool testeable);

		/// <summary>
		/// Check that project step template not are deleted
		/// </summary>
		/// <param name="projectStepTemplateIds">Project Step Template Ids</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckProjectStepsTemplateNotDelete(int[] projectStepTemplateIds);
		#endregion Read
	}
}
