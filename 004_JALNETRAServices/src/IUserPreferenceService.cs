/*
 * Declares a WCF contract whose operations all take a company and system user id pair. Setters
 * pass the value as a string, getters return DTOUserLanguage or DTOUserInstance, and the reset
 * operation takes only the pair.
 */
using JALNETRA.DataTransfer.UserPreference;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IUserPreferenceService
    {

        [OperationContract]
        void SetPreferenceLanguage(string company, string systemUserId, string language);

        [OperationContract]
        DTOUserLanguage GetPreferenceLanguage(string company, string systemUserId);


        [OperationContract]
        void SetPreferenceInstance(string company, string systemUserId, string instance);

        [OperationContract]
        DTOUserInstance GetPreferenceInstance(string company, string systemUserId);


        [OperationContract]
        void ResetPreferenceInstance(string company, string systemUserId);
    }
}
