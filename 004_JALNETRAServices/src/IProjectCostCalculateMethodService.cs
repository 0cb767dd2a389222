/*
 * Defines the WCF contract for project cost calculation methods. It offers listing, active-only
 * listing, term search, fetch by id, add, edit, delete and Save, plus a second parameterless
 * listing.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IProjectCostCalculateMethodService
    {
        /// <summary>
        /// The DTO type is written with a DataTransfer prefix and no using directive. C# resolves
        /// that prefix by searching outward from JALNETRA.Services, so a namespace named
        /// DataTransfer declared closer in would change what it binds to.
        /// </summary>
        [OperationContract]
        IEnumerable<DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod> GetAll();

        [OperationContract]
        IEnumerable<DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod> GetAllActive();


        [OperationContract]
        IEnumerable<DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod> GetByTerm(string term, string sortBy, bool sortDirection);


        [OperationContract]
        DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod Get(int id);


        [OperationContract]
        void Add(DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod ProjectCostCalculateMethod);


        [OperationContract]
        void Delete(int id, string user);


        [OperationContract]
        void Edit(DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod ProjectCostCalculateMethod);


        [OperationContract]
        void Save();

        /// <summary>
        /// This has the same return type and empty parameter list as GetAll; the two differ only by
        /// operation name.
        /// </summary>
        [OperationContract]
        IEnumerable<DataTransfer.ProjectCostCalculateMethod.DTOProjectCostCalculateMethod> GetAllProjectCostCalculateMethod();


    }
}
