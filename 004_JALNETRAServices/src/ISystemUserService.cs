/*
 * Declares the WCF contract for system users, who are keyed by string id, unlike the int-keyed
 * resource types they can be filtered by. Every read except the profile listing returns
 * DTOSystemUser, and every write returns nothing.
 */
using JALNETRA.DataTransfer.User;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemUserService
    {
        [OperationContract]
        IEnumerable<DTOSystemUser> GetAll();

        /// <summary>
        /// The active filter is a string rather than a bool, so the values it accepts are set by
        /// the implementation, not by the contract.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOSystemUser> GetByTerm(string term, string active, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSystemUser Get(string id);

        [OperationContract]
        void Add(DTOSystemUser user);
        
        [OperationContract]
        void Delete(string id, string systemUserLogin);

        [OperationContract]
        void Save();

        [OperationContract]
        void Edit(DTOSystemUser systemUser);

        /// <summary>
        /// Looks up by a single string argument named s, and renaming it changes the message
        /// element name that clients send.
        /// </summary>
        [OperationContract]
        DTOSystemUser GetByEmail(string s);
        
        [OperationContract]
        void UpdatePassword(string id, string pwd);


        [OperationContract]
        IEnumerable<DTOSystemUserProfile> GetAllSystemUserProfilesBy(string systemUserId, string term);

        [OperationContract]
        IEnumerable<DTOSystemUser> GetAllActiveUsers();

        [OperationContract]
        IEnumerable<DTOSystemUser> GetAllActiveResourceUsers();

        [OperationContract]
        IEnumerable<DTOSystemUser> GetAllActiveUsersByResourceType(int resourceTypeId);

    }
}
