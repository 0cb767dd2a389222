using JALNETRA.DataTransfer.ProjectStep;
using JALNETRA.DataTransfer.ProjectStepTemplate;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepPredecessors
	/// </summary>
	[ServiceContract]
	public interface IProjectStepPredecessorService
	{
		#region Read
		/// <summary>
		/// Get ProjectStepPredecessors By ProjectStepId
		/// </summary>
		/// <param name="ProjectStepId">ProjectStep identifier</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStepPredecessor></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepPredecessor> GetPredecessorByProjectStepId(int ProjectStepId, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStepPredecessor by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepPredecessor</returns>
		[OperationContract]
		DTOProjectStepPredecessor GetPredecessor(int id);

        /// <summary>
        /// Add ProjectStepPredecessor
        /// </summary>
        /// <param name="ProjectStepPredecessor">New ProjectStepPredecessor</param>
        [OperationContract]
        void AddPredecessor(DTOProjectStepPredecessor ProjectStepPredecessor);

        /// <summary>
        /// Delete ProjectStepPredecessor
        /// </summary>
        /// <param name="id">ProjectStepPredecessor identifier</param>
        [OperationContract]
        void DeletePredecessor(int id);

        /// <summary>
        /// Edit ProjectStepPredecessor
        /// </summary>
        /// <param name="ProjectStepPredecessor">The ProjectStepPredecessor</param>
        [OperationContract]
        void EditPredecessor(DTOProjectStepPredecessor ProjectStepPredecessor);

		/// <summary>
		/// Add Quick Project Step Predecessors
		/// </summary>
		/// <param name="projectId">Project identifier</param>
		/// <param name="projectStepId">ProjectStep identifier</param>
		/// <param name="predecessors">Array of predecessors</param>
		/// <param name="userId">User identifier</param>
		[OperationContract]
		void AddQuickPredecessors(int projectId, int projectStepId, string predecessors, string userId);
		#endregion Read
	}
}
