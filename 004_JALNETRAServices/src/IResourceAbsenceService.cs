using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.ResourceAbsence;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ResourceAbsences
	/// </summary>
	[ServiceContract]
	public interface IResourceAbsenceService
	{
		#region Read
		/// <summary>
		/// Get all ResourceAbsences
		/// </summary>
		/// <returns>IEnumerable<DTOResourceAbsence></returns>
		[OperationContract]
        IEnumerable<DTOResourceAbsence> GetAll();

        /// <summary>
        /// Get Active ResourceAbsences
        /// </summary>
        /// <returns>IEnumerable<DTOResourceAbsence></returns>
        [OperationContract]
        IEnumerable<DTOResourceAbsence> GetAllActive();

		/// <summary>
		/// Get ResourceAbsences filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <param name="resourceId">User identifier</param>
		/// <returns>IEnumerable<DTOResourceAbsence></returns>
		[OperationContract]
        IEnumerable<DTOResourceAbsence> GetByTerm(string term, string sortBy, bool sortDirection, string resourceId);

		/// <summary>
		/// Get ResourceAbsence by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOResourceAbsence</returns>
		[OperationContract]
        DTOResourceAbsence Get(int id);

        /// <summary>
        /// Add ResourceAbsence
        /// </summary>
        /// <param name="ResourceAbsence">New ResourceAbsence</param>
        [OperationContract]
        void Add(DTOResourceAbsence ResourceAbsence);

        /// <summary>
        /// Delete ResourceAbsence
        /// </summary>
        /// <param name="id">ResourceAbsence identifier</param>
		/// <param name="user">User logged</param>
        [OperationContract]
        void Delete(int id, string user);

        /// <summary>
        /// Edit ResourceAbsence
        /// </summary>
        /// <param name="ResourceAbsence">The ResourceAbsence</param>
        [OperationContract]
        void Edit(DTOResourceAbsence ResourceAbsence);

		/// <summary>
		/// Save Context
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Get All Resource Absences View
		/// </summary>
		/// <returns>IEnumerable<string></returns>
		[OperationContract]
		IEnumerable<string> GetResourceAbsenceView();

		/// <summary>
		/// Check that dete period is unique for the same resource and dates not overlap
		/// </summary>
		/// <param name="ResourceAbsence">ResourceAbsence</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckResourcePeriodDates(DTOResourceAbsence ResourceAbsence);
		#endregion Read
	}
}
