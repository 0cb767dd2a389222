/*
 * Defines the WCF contract for project files. It lists files by project id with a sort field and a
 * bool direction, fetches one by id through GetFile or GetFileWithBinary, and adds, edits and
 * deletes files. It declares no Save, and DeleteFile takes no user string.
 */
using JALNETRA.DataTransfer.Project;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IProjectFileService
    {
        [OperationContract]
        IEnumerable<DTOProjectFile> GetFileByProjectId(int projectId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOProjectFile GetFile(int id);

        [OperationContract]
        DTOProjectFile GetFileWithBinary(int id);

        [OperationContract]
        void AddFile(DTOProjectFile file);

        [OperationContract]
        void DeleteFile(int id);

        [OperationContract]
        void EditFile(DTOProjectFile file);
    }
}
