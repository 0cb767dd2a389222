using JALNETRA.DataTransfer.ProjectStep;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepFiles
	/// </summary>
	[ServiceContract]
	public interface IProjectStepFileService
	{
		#region Read
		/// <summary>
		/// Get ProjectStepFiles By ProjectStepId
		/// </summary>
		/// <param name="projectStepId">ProjectStep identifier</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOProjectStepFile></returns>
		[OperationContract]
		IEnumerable<DTOProjectStepFile> GetFileByProjectStepId(int projectStepId, string sortBy, bool sortDirection);

		/// <summary>
		/// Get ProjectStepFile by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepFile</returns>
		[OperationContract]
		DTOProjectStepFile GetFile(int id);

		/// <summary>
		/// Get ProjectStepFile with Binary by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOProjectStepFile</returns>
		[OperationContract]
		DTOProjectStepFile GetFileWithBinary(int id);

        /// <summary>
        /// Add ProjectStepFile
        /// </summary>
        /// <param name="TestFile">New ProjectStepFile</param>
        [OperationContract]
        void AddFile(DTOProjectStepFile TestFile);

        /// <summary>
        /// Delete ProjectStepFile
        /// </summary>
        /// <param name="id">ProjectStepFile identifier</param>
        [OperationContract]
        void DeleteFile(int id);

        /// <summary>
        /// Edit ProjectStepFile
        /// </summary>
        /// <param name="TestFile">The ProjectStepFile</param>
        [OperationContract]
        void EditFile(DTOProjectStepFile TestFile);
		#endregion Read
	}
}
