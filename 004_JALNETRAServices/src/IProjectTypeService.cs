using JALNETRA.DataTransfer.ProjectType;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectTypes
	/// </summary>
	[ServiceContract]
	public interface IProjectTypeService
	{
		#region Read
		/// <summary>
		/// Get all ProjectTypes
		/// </summary>
		/// <returns>IEnumerable<DTOProjectType></returns>
		[OperationContract]
        IEnumerable<DTOProjectType> GetAll();

        /// <summary>
        /// Get Active ProjectTypes
        /// </summary>
        /// <returns>IEnumerable<DTOProjectType></returns>
        [OperationContract]
        IEnumerable<DTOProjectType> GetAllActive();

		/// <summary>
		/// Get ProjectTypes filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectType></returns>
		[OperationContract]
        IEnumerable<DTOProjectType> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectType by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectType</returns>
		[OperationContract]
        DTOProjectType Get(int id);

        /// <summary>
        /// Add ProjectType
        /// </summary>
        /// <param name="ProjectStatus">New ProjectType</param>
        [OperationContract]
        void Add(DTOProjectType ProjectStatus);

        /// <summary>
        /// Delete ProjectType
        /// </summary>
        /// <param name="id">ProjectType identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectType
        /// </summary>
        /// <param name="ProjectStatus">The ProjectType</param>
        [OperationContract]
        void Edit(DTOProjectType ProjectStatus);

		/// <summary>
		/// Commit changes
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Get all ProjectTypes
		/// </summary>
		/// <returns>IEnumerable<DTOProjectType></returns>
		[OperationContract]
		IEnumerable<DTOProjectType> GetAllProjectTypes();
		#endregion Read
	}
}
