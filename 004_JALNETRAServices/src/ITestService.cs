/*
 * Declares the WCF contract for tests within a release and for their files. List and term reads
 * take a release id, single reads take a test id, and Add and Edit return an int. File operations
 * are keyed by a test id or a file id. Two more operations take a test id: one returns project
 * status DTOs, and the other returns a bool for a given issue status id.
 */
using JALNETRA.DataTransfer.ProjectStatus;
using JALNETRA.DataTransfer.Test;
using JALNETRA.DataTransfer.TestFile;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ITestService
    {
        [OperationContract]
        IEnumerable<DTOTest> GetAll(int releaseId);

        [OperationContract]
        IEnumerable<DTOTestableContent> GetTestableContent(int releaseId);

        [OperationContract]
        IEnumerable<DTOTestReleaseView> GetTestReleaseByTerm(string term, string sortBy, bool sortDirection, int releaseId);

        [OperationContract]
        IEnumerable<DTOTest> GetByTerm(string term, string sortBy, bool sortDirection, int releaseId);

        [OperationContract]
        DTOTest Get(int id);

        [OperationContract]
        int Add(DTOTest Test);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        int Edit(DTOTest Test);





        [OperationContract]
        IEnumerable<DTOTestFile> GetFileByTestId(int TestId, string sortBy, bool sortDirection);

        [OperationContract]
        DTOTestFile GetFile(int id);

        /// <summary>
        /// Returns the same DTOTestFile type for the same int id as GetFile, and which fields each
        /// one fills is decided by the implementation.
        /// </summary>
        [OperationContract]
        DTOTestFile GetFileWithBinary(int id);

        [OperationContract]
        void AddFile(DTOTestFile TestFile);

        /// <summary>
        /// Unlike Delete for tests, DeleteFile takes no user string.
        /// </summary>
        [OperationContract]
        void DeleteFile(int id);

        [OperationContract]
        void EditFile(DTOTestFile TestFile);

        [OperationContract]
        void Save();


        [OperationContract]
        IEnumerable<DTOProjectStatus> GetProjectStatusForTest(int testId);

        [OperationContract]
        bool CheckStatusForTest(int testId, int issueStatusId);
    }
}
