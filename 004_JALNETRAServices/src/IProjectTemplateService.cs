using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.ProjectTemplate;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectTemplates
	/// </summary>
	[ServiceContract]
	public interface IProjectTemplateService
	{
		#region Read
		/// <summary>
		/// Get all ProjectTemplates
		/// </summary>
		/// <returns>IEnumerable<DTOProjectTemplate></returns>
		[OperationContract]
        IEnumerable<DTOProjectTemplate> GetAll();

        /// <summary>
        /// Get Active ProjectTemplates
        /// </summary>
        /// <returns>IEnumerable<DTOProjectTemplate></returns>
        [OperationContract]
        IEnumerable<DTOProjectTemplate> GetAllActive();

		/// <summary>
		/// Get ProjectTemplates filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectTemplate></returns>
		[OperationContract]
        IEnumerable<DTOProjectTemplate> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectTemplate by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectTemplate</returns>
		[OperationContract]
        DTOProjectTemplate Get(int id);

        /// <summary>
        /// Add ProjectTemplate
        /// </summary>
        /// <param name="ProjectTemplate">New ProjectTemplate</param>
        [OperationContract]
        int Add(DTOProjectTemplate ProjectTemplate);

        /// <summary>
        /// Delete ProjectTemplate
        /// </summary>
        /// <param name="id">ProjectTemplate identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ProjectTemplate
        /// </summary>
        /// <param name="ProjectTemplate">The ProjectTemplate</param>
        [OperationContract]
        void Edit(DTOProjectTemplate ProjectTemplate);

		/// <summary>
		/// Commit changes
		/// </summary>
		[OperationContract]
		void Save();
		#endregion Read
	}
}
