/*
 * Defines the WCF contract for prioritization item files. It declares two parallel sets of
 * operations: the generic Get, Add, Edit and Delete, and the file-specific GetFile, AddFile,
 * EditFile and DeleteFile. Only the generic Delete takes a user string; DeleteFile takes just an
 * id. Both sets share the same DTO type.
 */
using JALNETRA.DataTransfer.PrioritizationItemFile;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationItemFileService
    {
        [OperationContract]
        IEnumerable<DTOPrioritizationItemFile> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritizationItemFile> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        DTOPrioritizationItemFile Get(int id);

        [OperationContract]
        void Add(DTOPrioritizationItemFile PrioritizationItemFile);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritizationItemFile PrioritizationItemFile);

        /// <summary>
        /// Lists the files of one PrioritizationItemId, using the same string sortBy and bool
        /// sortDirection pair as GetByTerm.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOPrioritizationItemFile> GetFileByPrioritizationItemId(int PrioritizationItemId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOPrioritizationItemFile GetFile(int id);

        /// <summary>
        /// GetFile and GetFileWithBinary take the same int id and return the same type. Only the
        /// operation name tells the implementation which one the client called.
        /// </summary>
        [OperationContract]
        DTOPrioritizationItemFile GetFileWithBinary(int id);

        [OperationContract]
        void AddFile(DTOPrioritizationItemFile PrioritizationItemFile);

        [OperationContract]
        void DeleteFile(int id);

        [OperationContract]
        void EditFile(DTOPrioritizationItemFile PrioritizationItemFile);

        [OperationContract]
        void Save();
    }
}
