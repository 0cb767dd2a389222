/*
 * Declares the WCF contract for test file records keyed by int id. It offers a term search, and
 * every write returns nothing, including a Delete that takes a user string. Reads return
 * DTOTestFile, the same type ITestService uses for its file operations.
 */
using JALNETRA.DataTransfer.TestFile;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ITestFileService
    {
        [OperationContract]
        IEnumerable<DTOTestFile> GetAll();

        [OperationContract]
        IEnumerable<DTOTestFile> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOTestFile Get(int id);

        [OperationContract]
        void Add(DTOTestFile TestFile);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOTestFile TestFile);
        
        [OperationContract]
        void Save();
    }
}
