/*
 * Defines the WCF contract for prioritizations. Its searches take a term, a sort field, a bool
 * direction, and instance and user strings. One search also accepts optional start and end dates.
 * Besides the single-record operations, it includes three meeting workflow operations; two of them
 * return an int. Save is a separate operation.
 */
using JALNETRA.DataTransfer.Prioritization;
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPrioritizationService
    {
        [OperationContract]
        IEnumerable<DTOPrioritization> GetAll();

        [OperationContract]
        IEnumerable<DTOPrioritization> GetAllActive();

        [OperationContract]
        IEnumerable<DTOPrioritization> GetByTerm(string term,
                                            string sortBy,
                                            bool sortDirection,
                                            string instance,
                                            string user);

        /// <summary>
        /// Start and end are nullable, so a client may send either bound as null. How the
        /// implementation treats a missing bound is not stated by this contract.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOPrioritization> GetByFilter(string term,
                                            string sortBy,
                                            bool sortDirection,
                                            string instance,
                                            string user,
                                            DateTime? start, DateTime? end);

        /// <summary>
        /// This has the same five-parameter shape as GetByTerm and GetLastOfficialByTerm; only the
        /// operation name selects which set is returned.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOPrioritization> GetOpenedItemsByTerm(string term,
                                            string sortBy,
                                            bool sortDirection,
                                            string instance,
                                            string user);

        [OperationContract]
        IEnumerable<DTOPrioritization> GetLastOfficialByTerm(string term,
                                            string sortBy,
                                            bool sortDirection,
                                            string instance,
                                            string user);

        [OperationContract]
        DTOPrioritization Get(int id);

        [OperationContract]
        void Add(DTOPrioritization Prioritization);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOPrioritization Prioritization);

        /// <summary>
        /// RequestApprovalMeeting returns nothing.
        /// </summary>
        [OperationContract]
        void RequestApprovalMeeting(int id, string user);

        /// <summary>
        /// The approve and reject operations take the same id and user and return an int, which the
        /// client must read from the reply.
        /// </summary>
        [OperationContract]
        int ApproveAndCloneMeeting(int id, string user);

        [OperationContract]
        int RejectAndCloneMeeting(int id, string user);

        [OperationContract]
        void Save();
    }
}
