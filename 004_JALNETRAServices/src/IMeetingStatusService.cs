/*
 * Defines the WCF contract for meeting status records, with listing, active-only listing, search,
 * fetch by id, add, edit, delete and Save.
 */
using JALNETRA.DataTransfer.MeetingStatus;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IMeetingStatusService
    {
        [OperationContract]
        IEnumerable<DTOMeetingStatus> GetAll();

        [OperationContract]
        IEnumerable<DTOMeetingStatus> GetAllActive();

        [OperationContract]
        IEnumerable<DTOMeetingStatus> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection);

        [OperationContract]
        DTOMeetingStatus Get(int id);

        [OperationContract]
        void Add(DTOMeetingStatus MeetingStatus);

        /// <summary>
        /// The second parameter is named systemUserLogin rather than user. WCF derives message
        /// element names from parameter names, so renaming it changes the contract.
        /// </summary>
        [OperationContract]
        void Delete(int id, string systemUserLogin);

        [OperationContract]
        void Edit(DTOMeetingStatus MeetingStatus);

        [OperationContract]
        void Save();
    }
}
