/*
 * Defines the WCF contract for project criticity records. It offers listing, active-only listing,
 * term search, fetch by id, add, edit, delete and Save, plus a second parameterless listing.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IProjectCriticityService
    {
        [OperationContract]
        IEnumerable<DataTransfer.ProjectCriticity.DTOProjectCriticity> GetAll();

        [OperationContract]
        IEnumerable<DataTransfer.ProjectCriticity.DTOProjectCriticity> GetAllActive();


        /// <summary>
        /// The DTO type resolves through the DataTransfer prefix relative to the enclosing
        /// namespaces, as no using directive imports it.
        /// </summary>
        [OperationContract]
        IEnumerable<DataTransfer.ProjectCriticity.DTOProjectCriticity> GetByTerm(string term, string sortBy, bool sortDirection);


        [OperationContract]
        DataTransfer.ProjectCriticity.DTOProjectCriticity Get(int id);


        [OperationContract]
        void Add(DataTransfer.ProjectCriticity.DTOProjectCriticity ProjectCriticity);


        [OperationContract]
        void Delete(int id, string user);


        [OperationContract]
        void Edit(DataTransfer.ProjectCriticity.DTOProjectCriticity ProjectCriticity);


        [OperationContract]
        void Save();

        /// <summary>
        /// This has the same return type and empty parameter list as GetAll; only the operation
        /// name differs.
        /// </summary>
        [OperationContract]
        IEnumerable<DataTransfer.ProjectCriticity.DTOProjectCriticity> GetAllProjectCriticity();


    }
}
