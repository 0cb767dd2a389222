using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.Questionaire;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage Questionaires
	/// </summary>
	[ServiceContract]
	public interface IQuestionaireService
	{
		#region Read
		/// <summary>
		/// Get all Questionaires
		/// </summary>
		/// <returns>IEnumerable<DTOQuestionaire></returns>
		[OperationContract]
		IEnumerable<DTOQuestionaire> GetAll();

        /// <summary>
        /// Get Active Questionaires
        /// </summary>
        /// <returns>IEnumerable<DTOQuestionaire></returns>
        [OperationContract]
        IEnumerable<DTOQuestionaire> GetAllActives();

		/// <summary>
		/// Get All Items Questionaire
		/// </summary>
		/// <param name="questionaireId">Questionaire identifier</param>
		/// <returns>IEnumerable<DTOQuestionaireItem></returns>
		[OperationContract]
		IEnumerable<DTOQuestionaireItem> GetAllItemsById(int questionaireId, int jalnetraTableId, int objectId);

		/// <summary>
		/// Get Questionaires filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOQuestionaire></returns>
		[OperationContract]
		IEnumerable<DTOQuestionaire> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get Questionaire by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOQuestionaire</returns>
		[OperationContract]
		DTOQuestionaire Get(int id);

		/// <summary>
		/// Get Questionaire by Jalnetra Table
		/// </summary>
		/// <param name="jalnetraTable">Jalnetra table</param>
		/// <returns>DTOQuestionaire</returns>
		[OperationContract]
		DTOQuestionaire GetByJalnetraTable(string jalnetraTable);

		/// <summary>
		/// Get Questionaire by name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns>DTOQuestionaire</returns>
		[OperationContract]
		DTOQuestionaire GetByName(string name);

		/// <summary>
		/// Save Answrs Item Questionaire
		/// </summary>		
		/// <param name="questionaireId">Questionaire identifier</param>
		/// <param name="answers">Answers items questionaire</param>
		/// <param name="systemUserLogin">Logged user</param>
		[OperationContract]
		void SaveAnswersItemsById(int questionaireId, IEnumerable<DTOQuestionaireItemAnswer> answers, string systemUserLogin);
		#endregion Read
	}
}
