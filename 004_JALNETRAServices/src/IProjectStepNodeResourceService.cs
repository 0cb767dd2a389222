using JALNETRA.DataTransfer.ProjectStepNodeResource;
using System;
using System.ServiceModel;

namespace JALNETRA.Services 
{
	/// <summary>
	/// Manage ProjectStepNodeResources
	/// </summary>
	[ServiceContract]
	public interface IProjectStepNodeResourceService
	{
		#region Read
		/// <summary>
		/// Check that resource is unique in project Step.
		/// </summary>
		/// <param name="projectStepId">ProjectStepId</param>
		/// <param name="resourceTypeId">Resource Type</param>
		/// <param name="resourceId">Resource Id</param>
		/// <param name="supplierTaxId">Entity supplier tax id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckIsUniqueResourceInProjectStep(int projectStepId, int resourceTypeId, string resourceId, string supplierTaxId);

		/// <summary>
		/// Check that given resource exists.
		/// </summary>
		/// <param name="resourceTypeId">Resource Type</param>
		/// <param name="resourceId">Resource Id</param>
		/// <param name="supplierTaxId">Entity supplier tax id</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckIsResource(int resourceTypeId, string resourceId, string supplierTaxId);

		/// <summary>
		/// Get project step node group with resources.
		/// </summary>
		/// <param name="projectStepIds">ProjectStepIds</param>
		/// <returns>DTOProjectStepNodeGroup</returns>
		[OperationContract]
		DTOProjectStepNodeGroup GetProjectStepNodeGroupWithResources(int[] projectStepIds);

		/// <summary>
		/// Save project step node group with resources.
		/// </summary>
		/// <param name="projectStepIds">ProjectStepIds</param>
		/// <param name="IsChargeUsersIds">Add IsChargeable Users Ids</param>
		/// <param name="NotChargeUsersIds">Add Not IsChargeable Users Ids</param>
		/// <param name="supplierTaxIds">Add Third Supplier Ids</param>
		/// <param name="assetsIds">Add Assets Ids</param>
		[OperationContract]
		void SaveProjectStepNodeGroupWithResources(int[] projectStepIds, string[] IsChargeUsersIds, string[] NotChargeUsersIds, string[] supplierTaxIds, string[] assetsIds);

		/// <summary>
		/// Check that Users added are unique between IsChargeable and Not IsChargeable lists.
		/// </summary>
		/// <param name="IsChargeUsers">Add IsChargeable Users</param>
		/// <param name="NotChargeUsers">Add Not IsChargeable Users</param>
		/// <returns>bool</returns>
		[OperationContract]
		bool CheckUsersDuplicateInLists(String[] IsChargeUsers, String[] NotChargeUsers);
		#endregion Read
	}

}
