/*
 * Defines the WCF contract for project difficulty records. It offers listing, active-only listing,
 * term search, fetch by id, add, edit, delete and Save, plus a second parameterless listing.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IProjectDifficultyService
    {
        [OperationContract]
        IEnumerable<DataTransfer.ProjectDifficulty.DTOProjectDifficulty> GetAll();

        [OperationContract]
        IEnumerable<DataTransfer.ProjectDifficulty.DTOProjectDifficulty> GetAllActive();


        /// <summary>
        /// The DTO type resolves through the DataTransfer prefix relative to the enclosing
        /// namespaces, as no using directive imports it.
        /// </summary>
        [OperationContract]
        IEnumerable<DataTransfer.ProjectDifficulty.DTOProjectDifficulty> GetByTerm(string term, string sortBy, bool sortDirection);


        [OperationContract]
        DataTransfer.ProjectDifficulty.DTOProjectDifficulty Get(int id);


        [OperationContract]
        void Add(DataTransfer.ProjectDifficulty.DTOProjectDifficulty ProjectDifficulty);


        [OperationContract]
        void Delete(int id, string user);


        [OperationContract]
        void Edit(DataTransfer.ProjectDifficulty.DTOProjectDifficulty ProjectDifficulty);


        [OperationContract]
        void Save();

        /// <summary>
        /// This has the same return type and empty parameter list as GetAll; only the operation
        /// name differs.
        /// </summary>
        [OperationContract]
        IEnumerable<DataTransfer.ProjectDifficulty.DTOProjectDifficulty> GetAllProjectDifficulty();


    }
}
