/*
 * Declares the WCF contract for users' pivot filters and pivot data sources. Filters are read
 * either as plain DTOSystemUserPivotFilter lists or wrapped with a DTOCustomPivotFilter value.
 * Both kinds of read are keyed by a system user id and tax id string pair and come in separate
 * demand and project variants. Custom filters are written through Add and Edit of the wrapped
 * type, while Delete takes an int id and a user string.
 */
using JALNETRA.DataTransfer.SystemUserPivotFilter;
using System.Collections.Generic;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface ISystemUserPivotFilterService
    {
        [OperationContract]
        IEnumerable<DTOSystemUserPivotFilter> GetAll();

        [OperationContract]
        IEnumerable<DTOSystemUserPivotFilter> GetAllActive();

        [OperationContract]
        IEnumerable<DTOPivotDataSource> GetPivotDatasourceProjectActive();

        [OperationContract]
        IEnumerable<DTOPivotDataSource> GetPivotDatasourceDemandActive();

        [OperationContract]
        DTOPivotDataSource GetPivotDatasourceById(int id);

        [OperationContract]
        void Delete(int id, string user);

        [OperationContract]
        IEnumerable<DTOSystemUserPivotFilter> GetAllDemandCustomPivotFilterCached(string systemUserId, string taxId);
        /// <summary>
        /// By default, WCF derives the data contract name of a closed generic type such as
        /// DTOSystemUserPivotFilterWithValue&lt;DTOCustomPivotFilter&gt; from its type argument.
        /// Changing that argument therefore changes what clients must deserialize.
        /// </summary>
        [OperationContract]
        IEnumerable<DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>> GetAllDemandCustomPivotFilterByUser(string systemUserId, string taxId);
        [OperationContract]
        IEnumerable<DTOSystemUserPivotFilter> GetAllProjectCustomPivotFilterCached(string systemUserId, string taxId);
        [OperationContract]
        IEnumerable<DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter>> GetAllProjectCustomPivotFilterByUser(string systemUserId, string taxId);


        [OperationContract]
        DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter> GetCustomPivotFilterById(int id);

        [OperationContract]
        void AddCustomPivotFilter(DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter> systemUserPivotFilter);

        [OperationContract]
        void EditCustomPivotFilter(DTOSystemUserPivotFilterWithValue<DTOCustomPivotFilter> systemUserPivotFilter);
    }
}
