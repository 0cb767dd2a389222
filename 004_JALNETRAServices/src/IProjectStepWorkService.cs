using JALNETRA.DataTransfer.ProjectStepWork;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.ProjectStatus;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepWorks
	/// </summary>
	[ServiceContract]
	public interface IProjectStepWorkService
	{
		#region Read
		/// <summary>
		/// Get all ProjectStepWorks
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStepWork></returns>
		[OperationContract]
        IEnumerable<DTOProjectStepWork> GetAll();

		/// <summary>
		/// Get ProjectStepWorks filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStepWork></returns>
		[OperationContract]
        IEnumerable<DTOProjectStepWork> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStepWork by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepWork</returns>
		[OperationContract]
        DTOProjectStepWork Get(int id);

        /// <summary>
        /// Add ProjectStepWork
        /// </summary>
        /// <param name="ProjectStepWork">New ProjectStepWork</param>
        [OperationContract]
        void Add(DTOProjectStepWork ProjectStepWork);

        /// <summary>
        /// Delete ProjectStepWork
        /// </summary>
        /// <param name="id">ProjectStepWork identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectStepWork
        /// </summary>
        /// <param name="ProjectStepWork">The ProjectStepWork</param>
        [OperationContract]
        void Edit(DTOProjectStepWork ProjectStepWork);

		/// <summary>
		/// Commit changes
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Get ProjectStepWorks filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="resourceId">Resource Id</param>
		/// <param name="selectedDate">Selected Date</param>
		/// <returns>IEnumerable<DTOProjectStepWorkView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepWorkView> GetProjectStepWorkViewByTerm(string term, string resourceId, DateTime selectedDate);

		/// <summary>
		/// Get all ProjectStatus for step work controls
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
		IEnumerable<DTOProjectStatus> GetAllProjectStatusForStepWork();

		/// <summary>
		/// Get all ProjectStatus for step work panel
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
		IEnumerable<DTOProjectStatus> GetAllProjectStatusForStepWorkPanel();

		/// <summary>
		/// Check that status is consistent with percentual completed
		/// </summary>
		/// <param name="projectStepWorkStatusId">Project Step Work Status Id</param>
		/// <param name="percentualCompleted">Percentual Completed</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckStatusAndPercentualForStepWork(int projectStepWorkStatusId, decimal percentualCompleted);


		/// <summary>
		/// Get Work View Drill Down
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetDynamicProjectStepWorkViewDrillDown();

		/// <summary>
		/// Check that status not is deleted
		/// </summary>
		/// <param name="projectStepWorkStatusId">Project status identifier</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckStatusForStepWork(int projectStepWorkStatusId);

		/// <summary>
		/// Get used hours works by resource
		/// </summary>
		/// <param name="resourceId">Project resource identifier</param>
		/// <param name="selectedDate">Selected Date</param>
		/// <returns>decimal</returns>
		[OperationContract]
		decimal GetUsedHoursProjectStepWorkByResource(string resourceId, DateTime selectedDate);
		#endregion Read
	}
}
