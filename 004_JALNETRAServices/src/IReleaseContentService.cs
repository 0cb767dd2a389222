using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.ReleaseContent;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ReleaseContents
	/// </summary>
	[ServiceContract]
	public interface IReleaseContentService
	{
		#region Read
		/// <summary>
		/// Get all ReleaseContents
		/// </summary>
		/// <returns>IEnumerable<DTOReleaseContent></returns>
		[OperationContract]
        IEnumerable<DTOReleaseContent> GetAll();

        /// <summary>
        /// Get Active ReleaseContents
        /// </summary>
        /// <returns>IEnumerable<DTOReleaseContent></returns>
        [OperationContract]
        IEnumerable<DTOReleaseContent> GetAllActive();

		/// <summary>
		/// Get ReleaseContents filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOReleaseContent></returns>
		[OperationContract]
        IEnumerable<DTOReleaseContent> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ReleaseContent by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOReleaseContent</returns>
		[OperationContract]
        DTOReleaseContent Get(int id);

        /// <summary>
        /// Add ReleaseContent
        /// </summary>
        /// <param name="ReleaseContent">New ReleaseContent</param>
        [OperationContract]
        void Add(DTOReleaseContent ReleaseContent);

        /// <summary>
        /// Delete ReleaseContent
        /// </summary>
        /// <param name="id">ReleaseContent identifier</param>
		/// <param name="user">User</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ReleaseContent
        /// </summary>
        /// <param name="ReleaseContent">The ReleaseContent</param>
        [OperationContract]
        void Edit(DTOReleaseContent ReleaseContent);

		/// <summary>
		/// Commit changes
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Save ReleaseContents By ReleaseId
		/// </summary>
		/// <param name="releaseId">Release identifier</param>
		/// <param name="releaseContent">ReleaseContent to save</param>
		[OperationContract]
		void SaveReleaseContentByReleaseId(int releaseId, List<DTOReleaseContent> releaseContent);

		/// <summary>
		/// Get ReleaseContents Tree by term
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="releaseId">Release identifier</param>
		/// <returns>IEnumerable<DTOProjectStepContentTreeView></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepContentTreeView> GetContentTreeViewByTerm(string term, int releaseId);
		#endregion Read
	}
}
