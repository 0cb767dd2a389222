using JALNETRA.DataTransfer.Project;
using JALNETRA.DataTransfer.ProjectSupport;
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
	public interface IProjectSupportService
	{
		#region Read

		/// <summary>
		/// Get project by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectSupport</returns>
		[OperationContract]
        DTOProjectSupport Get(int id);

        /// <summary>
        /// Add project and initialize project layout
        /// </summary>
        /// <param name="Project">New project</param>
		/// <param name="user">User</param>
		/// <returns>integer</returns>
        [OperationContract]
        int Add(DTOProjectSupport Project, string user);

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
        void Edit(DTOProjectSupport Project, string user);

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
		/// <returns>IEnumerable<DTOProjectClosedSupportView></returns>
		[OperationContract]
		IEnumerable<DTOProjectClosedSupportView> GetClosedTreeViewByFilter(string term, DateTime fromDate, DateTime untilDate, string instance, int systemId, int areaId,
			string costCenterId, string projectManagerId, int projectTypeId, int projectDifficultyId, int projectCrititicyId, int[] projectStatus);

		/// <summary>
		/// Get project closed tree filtered by term and instance
		/// </summary>
		/// <param name="fromDate">From closed date</param>
		/// <param name="untilDate">Until closed date</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTOProjectClosedSupportView></returns>
		[OperationContract]
		IEnumerable<DTOProjectClosedSupportView> GetClosedTreeView(DateTime fromDate, DateTime untilDate, string instance);

        #endregion Read
    }
}
