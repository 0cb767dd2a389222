using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.DataTransfer.ProjectStepTemplate;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepResources
	/// </summary>
	[ServiceContract]
	public interface IProjectStepResourceService
	{
		#region Read
		/// <summary>
		/// Get ProjectStepResources By ProjectStepId
		/// </summary>
		/// <param name="ProjectStepId">ProjectStep identifier</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStepResource></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepResource> GetResourceByProjectStepId(int ProjectStepId, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStepResource by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepResource</returns>
		[OperationContract]
		DTOProjectStepResource GetResource(int id);

        /// <summary>
        /// Add ProjectStepResource
        /// </summary>
        /// <param name="ProjectStepResource">New ProjectStepResource</param>
        [OperationContract]
        void AddResource(DTOProjectStepResource ProjectStepResource);

        /// <summary>
        /// Delete ProjectStepResource
        /// </summary>
        /// <param name="id">ProjectStepResource identifier</param>
        [OperationContract]
        void DeleteResource(int id);

        /// <summary>
        /// Edit ProjectStepResource
        /// </summary>
        /// <param name="ProjectStepResource">The ProjectStepResource</param>
        [OperationContract]
        void EditResource(DTOProjectStepResource ProjectStepResource);

		/// <summary>
		/// Update Estimated Cost Resources By Project Step
		/// </summary>
		/// <param name="projectStepId">Project step identifier</param>
		/// <param name="projectCostCalcMethodId">Project calc method  identifier</param>
		[OperationContract]
		decimal UpdateEstimatedCostResourcesByProjectStep(int projectStepId, int projectCostCalcMethodId);
		#endregion Read
	}
}
