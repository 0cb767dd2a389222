using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectStatus;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage Projects
	/// </summary>
	[ServiceContract]
	public interface IProjectService
	{
		#region Read
		/// <summary>
		/// Get all projects
		/// </summary>
		/// <returns>IEnumerable<DTOProject></returns>
		[OperationContract]
        IEnumerable<DTOProject> GetAll();

		/// <summary>
		/// Get all project tree except given project
		/// </summary>
		/// <param name="id">Project identifier</param>
		/// <param name="instance">Project instance</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetAllTreeViewExcept(int id, string instance);

        /// <summary>
        /// Get Active projects
        /// </summary>
        /// <returns>IEnumerable<DTOProject></returns>
        [OperationContract]
        IEnumerable<DTOProject> GetAllActive();

		/// <summary>
		/// Get projects filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProject></returns>
		[OperationContract]
        IEnumerable<DTOProject> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get project tree filtered by term and instance
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetTreeViewByTerm(string term, string instance);

		/// <summary>
		/// Get project tree filtered by term, instance and custom filter
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="instance">Instance</param>
		/// <param name="systemId">System Id</param>
		/// <param name="areaId">Area Id</param>
		/// <param name="costCenterId">Cost Center Id</param>
		/// <param name="projectManagerId">Project Manager User Id</param>
		/// <param name="projectTypeId">Project Type Id</param>
		/// <param name="projectDifficultyId">Project Difficulty Id</param>
		/// <param name="projectCrititicyId">Project Criticity Id</param>
		/// <param name="projectStatus">Project Status</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetTreeViewByFilter(string term, string instance, int systemId, int areaId, string costCenterId, 
			string projectManagerId, int projectTypeId, int projectDifficultyId, int projectCrititicyId, int[] projectStatus);

		/// <summary>
		/// Get project by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProject</returns>
		[OperationContract]
        DTOProject Get(int id);

        /// <summary>
        /// Add project and initialize project layout
        /// </summary>
        /// <param name="Project">New project</param>
		/// <param name="projectTemplateId">Project template Id</param>
		/// <param name="user">User</param>
        [OperationContract]
        int Add(DTOProject Project, int projectTemplateId, string user);

        /// <summary>
        /// Delete Project
        /// </summary>
        /// <param name="id">project identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit Project
        /// </summary>
        /// <param name="Project">The project</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Edit(DTOProject Project, string user);

		/// <summary>
		/// Get project opened tree filtered by term, instance and custom filter
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="instance">Instance</param>
		/// <param name="systemId">System Id</param>
		/// <param name="areaId">Area Id</param>
		/// <param name="costCenterId">Cost Center Id</param>
		/// <param name="projectManagerId">Project Manager User Id</param>
		/// <param name="projectTypeId">Project Type Id</param>
		/// <param name="projectDifficultyId">Project Difficulty Id</param>
		/// <param name="projectCrititicyId">Project Criticity Id</param>
		/// <param name="projectStatus">Project Status</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetOpenedTreeViewByFilter(string term, string instance, int systemId, int areaId, string costCenterId,
			string projectManagerId, int projectTypeId, int projectDifficultyId, int projectCrititicyId, int[] projectStatus);

		/// <summary>
		/// Get project closed tree filtered by term, instance and custom filter
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="fromDate">From closed date</param>
		/// <param name="untilDate">Until closed date</param>
		/// <param name="instance">Instance</param>
		/// <param name="systemId">System Id</param>
		/// <param name="areaId">Area Id</param>
		/// <param name="costCenterId">Cost Center Id</param>
		/// <param name="projectManagerId">Project Manager User Id</param>
		/// <param name="projectTypeId">Project Type Id</param>
		/// <param name="projectDifficultyId">Project Difficulty Id</param>
		/// <param name="projectCrititicyId">Project Criticity Id</param>
		/// <param name="projectStatus">Project Status</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetClosedTreeViewByFilter(string term, DateTime fromDate, DateTime untilDate, string instance, int systemId, int areaId, 
			string costCenterId, string projectManagerId, int projectTypeId, int projectDifficultyId, int projectCrititicyId, int[] projectStatus);

		/// <summary>
		/// Get project all filtered by term and instance
		/// </summary>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetAllTreeView(string instance);

		/// <summary>
		/// Get project closed tree filtered by term and instance
		/// </summary>
		/// <param name="fromDate">From closed date</param>
		/// <param name="untilDate">Until closed date</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetClosedTreeView(DateTime fromDate, DateTime untilDate, string instance);

		/// <summary>
		/// Get project closed tree except by filtered by term and instance
		/// </summary>
		/// <param name="id">The project Id not to include in the tree</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetClosedTreeViewExcept(int id, string instance);

		/// <summary>
		/// Get project opened tree filtered by term and instance
		/// </summary>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTOProjectTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectTreeView> GetOpenedTreeView(string instance);

		/// <summary>
		/// Get all ProjectStatus for a given project
		/// </summary>
		/// <param name="projectId">ProjectStep Id</param>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
		IEnumerable<DTOProjectStatus> GetProjectStatusForProject(int projectId);

        /// <summary>
        /// Check that project has a status in closed state
        /// </summary>
        /// <param name="projectId">Project Id</param>
        /// <returns>bool</returns>
        [OperationContract]
        bool CheckClosedStatusForProject(int projectId);

		/// <summary>
		/// Check that project has support type
		/// </summary>
		/// <param name="projectId">Project Id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckSupportTypeForProject(int projectId);

		/// <summary>
		/// Check that project has a status in closed state
		/// </summary>
		/// <param name="projectStatusId">ProjectStatus Id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckStatusInClosedDateForProject(int projectStatusId);

		/// <summary>
		/// Get Opened View Drill Down
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetDynamicProjectOpenedViewDrillDown();

		/// <summary>
		/// Get Closed View Drill Down
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetDynamicProjectClosedViewDrillDown();

		/// <summary>
		/// Get Support Closed View Drill Down
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetDynamicSupportClosedViewDrillDown();

		#endregion Read
	}
}
