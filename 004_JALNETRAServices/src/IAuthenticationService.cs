/*
 * WCF contract for sign-in. Authenticating and resetting a password take a tax id with the id and
 * return status enums. Email check, password update and user lookup return a DTOSystemUser.
 */
using JALNETRA.Domain.Enums;
using JALNETRA.DataTransfer.User;
using System.ServiceModel;

namespace JALNETRA.Services
{
    [ServiceContract]
    public interface IAuthenticationService
    {
        [OperationContract]
        AuthenticateStatus AuthenticateUser(string taxId, string id, string pwd);

        [OperationContract]
        ResetPasswordStatus ResetPassword(string taxId, string id);

        [OperationContract]
        DTOSystemUser VerifyEmail(string email);

        [OperationContract]        
        DTOSystemUser UpdatePassword(string id, string pwd);

        [OperationContract]
        DTOSystemUser GetAuthenticatedUser(string id);
    }
}
