using JALNETRA.DataTransfer.ProjectStatus;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStatuss
	/// </summary>
	[ServiceContract]
	public interface IProjectStatusService
	{
		#region Read
		/// <summary>
		/// Get all ProjectStatuss
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
        IEnumerable<DTOProjectStatus> GetAll();

        /// <summary>
        /// Get Active ProjectStatuss
        /// </summary>
        /// <returns>IEnumerable<DTOProjectStatus></returns>
        [OperationContract]
        IEnumerable<DTOProjectStatus> GetAllActive();

		/// <summary>
		/// Get ProjectStatuss filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
        IEnumerable<DTOProjectStatus> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStatus by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStatus</returns>
		[OperationContract]
        DTOProjectStatus Get(int id);

        /// <summary>
        /// Add ProjectStatus
        /// </summary>
        /// <param name="ProjectStatus">New ProjectStatus</param>
        [OperationContract]
        void Add(DTOProjectStatus ProjectStatus);

        /// <summary>
        /// Delete ProjectStatus
        /// </summary>
        /// <param name="id">ProjectStatus identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectStatus
        /// </summary>
        /// <param name="ProjectStatus">The ProjectStatus</param>
        [OperationContract]
        void Edit(DTOProjectStatus ProjectStatus);

		/// <summary>
		/// Commit changes
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Get all ProjectStatuss
		/// </summary>
		/// <returns>IEnumerable<DTOProjectStatus></returns>
		[OperationContract]
		IEnumerable<DTOProjectStatus> GetAllProjectStatus();
		#endregion Read
	}
}
