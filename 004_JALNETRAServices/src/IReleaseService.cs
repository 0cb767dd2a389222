using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.Release;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage Releases
	/// </summary>
	[ServiceContract]
	public interface IReleaseService
	{
		#region Read
		/// <summary>
		/// Get all Releases
		/// </summary>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTORelease></returns>
		[OperationContract]
        IEnumerable<DTORelease> GetAll(string instance);

		/// <summary>
		/// Get Releases filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTORelease></returns>
		[OperationContract]
        IEnumerable<DTORelease> GetByTerm(string term, string sortBy, bool sortDirection, string instance);

		/// <summary>
		/// Get Release by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTORelease</returns>
		[OperationContract]
        DTORelease Get(int id);

        /// <summary>
        /// Add Release
        /// </summary>
        /// <param name="Release">New Release</param>
        [OperationContract]
        void Add(DTORelease Release);

        /// <summary>
        /// Delete Release
        /// </summary>
        /// <param name="id">Release identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit Release
        /// </summary>
        /// <param name="Release">The Release</param>
        [OperationContract]
        void Edit(DTORelease Release);

		/// <summary>
		/// Commit changes
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Get Opened Releases filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTORelease></returns>
		[OperationContract]
		IEnumerable<DTORelease> GetOpenedByTerm(string term, string sortBy, bool sortDirection, string instance);

		/// <summary>
		/// Get Closed Releases filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <param name="instance">Instance</param>
		/// <returns>IEnumerable<DTORelease></returns>
		[OperationContract]
		IEnumerable<DTORelease> GetClosedByTerm(string term, string sortBy, bool sortDirection, string instance);

		/// <summary>
		/// Get All Opened ProjectStatus For Given Release
		/// </summary>
		/// <param name="releaseId">Release Id</param>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
		IEnumerable<DTOProjectStatus> GetProjectStatusForOpenedRelease(int releaseId);

		/// <summary>
		/// Check that has a status in closed state for the given release
		/// </summary>
		/// <param name="releaseId">Release Id</param>
		/// <param name="projectStatusId">ProjectStatus Id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckClosedStatusForRelease(int releaseId, int projectStatusId);
		#endregion Read
	}
}
