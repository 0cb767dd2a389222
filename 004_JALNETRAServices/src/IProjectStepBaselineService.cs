using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.ProjectStepBaseline;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepBaselines
	/// </summary>
	[ServiceContract]
	public interface IProjectStepBaselineService
	{
		#region Read
		/// <summary>
		/// Get all ProjectStepBaselines
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStepBaseline></returns>
		[OperationContract]
        IEnumerable<DTOProjectStepBaseline> GetAll();

        /// <summary>
        /// Get Active ProjectStepBaselines
        /// </summary>
        /// <returns>IEnumerable<DTOProjectStepBaseline></returns>
        [OperationContract]
        IEnumerable<DTOProjectStepBaseline> GetAllActive();

		/// <summary>
		/// Get ProjectStepBaselines filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStepBaseline></returns>
		[OperationContract]
        IEnumerable<DTOProjectStepBaseline> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStepBaselines by ProjectId
		/// </summary>
		/// <param name="projectId">ProjectId</param>
		/// <returns>IEnumerable<DTOProjectStepBaseline></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepBaseline> GetProjectStepBaselineByProjectId(int projectId);

		/// <summary>
		/// Get ProjectStepBaseline by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepBaseline</returns>
		[OperationContract]
        DTOProjectStepBaseline Get(int id);

        /// <summary>
        /// Add ProjectStepBaseline
        /// </summary>
        /// <param name="ProjectStepBaseline">New ProjectStepBaseline</param>
        [OperationContract]
        void Add(DTOProjectStepBaseline ProjectStepBaseline);

        /// <summary>
        /// Delete ProjectStepBaseline
        /// </summary>
        /// <param name="id">ProjectStepBaseline identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectStepBaseline
        /// </summary>
        /// <param name="ProjectStepBaseline">The ProjectStepBaseline</param>
        [OperationContract]
        void Edit(DTOProjectStepBaseline ProjectStepBaseline);

		/// <summary>
		/// Get all ProjectStepBaselinesTree by Baseline Id
		/// </summary>
		/// <param name="projectId">ProjectId</param>
		/// <param name="baselineIdA">BaselineId A</param>
		/// <param name="baselineIdB">BaselineId B</param>
		/// <returns>IEnumerable<DTOProjectStepBaselineTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepBaselineTreeView> GetProjectStepBaselineTreeView(int projectId, int baselineIdA, int baselineIdB);

		/// <summary>
		/// Check that baselines are not equal.
		/// </summary>
		/// <param name="baselineIdA">Baseline A Id</param>
		/// <param name="baselineIdB">Baseline B Id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckNotEqualBaseline(int baselineIdA, int baselineIdB);

		/// <summary>
		/// Check that baseline a has an older snapshot timestamp than baseline b .
		/// </summary>
		/// <param name="baselineIdA">Baseline A Id</param>
		/// <param name="baselineIdB">Baseline B Id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckSnapshotTimeBaseline(int baselineIdA, int baselineIdB);

		#endregion Read
	}

}
