/*
 * Declares a WCF contract with two reads and one write. One read returns a group tree filtered by
 * term and instance strings. The other returns feature permissions filtered by group, term,
 * feature group and system ids. The write sends a group's features as strings along with the
 * caller's login.
 */
using System.Collections.Generic;
using System.ServiceModel;
using JALNETRA.DataTransfer.SystemGroup;
using JALNETRA.DataTransfer.SystemGroupPermission;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemGroupPermissionService
    {
        [OperationContract]
        IEnumerable<DTOSystemGroupTreeView> GetTreeByTerm(string term, string instance);


        [OperationContract]
        IEnumerable<DTOFeatureGroupPermission> GetAllSystemGroupFeaturesBy(int systemGroupId, string term, int featureGroupId, int jalnetraSystemId);

        [OperationContract]
        void SaveSystemGroupFeaturesByGroupId(int systemGroupId, IEnumerable<string> features, string systemUserLogin);
    }
}
