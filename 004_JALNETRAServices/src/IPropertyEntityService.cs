using System;
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.PropertyEntity;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage PropertyEntities
	/// </summary>
	[ServiceContract]
	public interface IPropertyEntityService
	{
		#region Read
		/// <summary>
		/// Get all PropertyEntities
		/// </summary>
		/// <returns>IEnumerable<DTOPropertyEntity></returns>
		[OperationContract]
		IEnumerable<DTOPropertyEntity> GetAll();

		/// <summary>
		/// Get PropertyEntities filtered by term and order
		/// </summary>
		/// <param name="term">Search term</param>
		/// <param name="sortBy">Order by</param>
		/// <param name="sortDirection">If true sort ascending otherwise sort descending</param>
		/// <returns>IEnumerable<DTOPropertyEntity></returns>
		[OperationContract]
		IEnumerable<DTOPropertyEntity> GetByTerm(string term, string sortBy, bool sortDirection);

		/// <summary>
		/// Get PropertyEntity by Id
		/// </summary>
		/// <param name="id">Id</param>
		/// <returns>DTOPropertyEntity</returns>
		[OperationContract]
		DTOPropertyEntity Get(int id);

		/// <summary>
		/// Add PropertyEntity
		/// </summary>
		/// <param name="PropertyEntity">New PropertyEntity</param>
		[OperationContract]
		void Add(DTOPropertyEntity PropertyEntity);

		/// <summary>
		/// Delete PropertyEntity
		/// </summary>
		/// <param name="id">PropertyEntity identifier</param>
		[OperationContract]
		void Delete(int id);

		/// <summary>
		/// Edit PropertyEntity
		/// </summary>
		/// <param name="PropertyEntity">The PropertyEntity</param>
		[OperationContract]
		void Edit(DTOPropertyEntity PropertyEntity);

		/// <summary>
		/// Save database
		/// </summary>
		[OperationContract]
		void Save();

		/// <summary>
		/// Get all PropertyEntities
		/// </summary>
		/// <returns>IEnumerable<DTOPropertyEntity></returns>
		[OperationContract]
		IEnumerable<DTOPropertyEntity> GetAllProperties();

		/// <summary>
		/// Get Property Value by Key
		/// </summary>
		/// <param name="propKey">Propery Key</param>
		/// <returns>String</returns>
		[OperationContract]
		string GetPropertyValue(string propKey);

		#endregion Read
	}
}
