/*
 * Declares the WCF contract for system profiles, with no Save operation. One extra read returns
 * profile group DTOs filtered by profile, term, instance, system and area.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.SystemProfile;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemProfileService
    {
        [OperationContract]
        IEnumerable<DTOSystemProfile> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemProfile> GetAllActive();

        [OperationContract]
        IEnumerable<DTOSystemProfile> GetByTerm(string term, string sortBy, bool sortDirection);

        [OperationContract]
        DTOSystemProfile Get(int id);

        [OperationContract]
        void Add(DTOSystemProfile SystemProfile);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        void Edit(DTOSystemProfile SystemProfile);


        /// <summary>
        /// All four int filters are value-type arguments, so a caller must pass a number for each
        /// and cannot send null for any of them.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOSystemProfileGroup> GetAllSystemUserGroupsBy(int systemProfileId, string term, int instanceId, int jalnetraSystemId, int areaId);
    }
}
