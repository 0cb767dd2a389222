/*
 * Defines a WCF contract for permission lookups. Most of its operations are keyed by a pair of
 * strings, company and systemUserId, and return that user's menus, features or instances, or clear
 * them through ClearAll. The operations that take no key list systems, feature types and feature
 * groups. One variant filters feature groups by an int jalnetraSystemId.
 */
using JALNETRA.DataTransfer.Permission;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IPermissionService
    {
        [OperationContract]
        IEnumerable<DTOMenu> GetAllMenuByUserId(string company, string systemUserId);

        [OperationContract]
        IEnumerable<DTOFeature> GetAllFeaturesByUserId(string company, string systemUserId);

        [OperationContract]
        IEnumerable<DTOJalnetraSystem> GetAllSystems();

        [OperationContract]
        IEnumerable<DTOJalnetraSystem> GetAllSystemsActive();

        [OperationContract]
        IEnumerable<DTOFeatureType> GetAllFeatureTypes();

        [OperationContract]
        IEnumerable<DTOFeatureGroup> GetAllFeatureGroups();

        [OperationContract]
        IEnumerable<DTOFeatureGroup> GetAllFeatureGroupsRelatedBy(int jalnetraSystemId);

        [OperationContract]
        IEnumerable<DTOInstance> GetAllInstancesByUserId(string company, string systemUserId);

        [OperationContract]
        void ClearAll(string company, string systemUserId);

        /// <summary>
        /// The feature names arrive as a string array, and the answer is a single bool rather than
        /// one result per feature.
        /// </summary>
        [OperationContract]
        bool ContainsFeaturesByUserId(string company, string systemUserId, string[] features);
    }
}
