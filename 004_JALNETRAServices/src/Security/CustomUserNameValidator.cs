/*
 * Checks WCF user-name credentials. A null name or password raises ArgumentNullException, and any
 * pair other than the single pair compared here raises a FaultException. Returning normally means
 * the credentials are accepted.
 */
using System.ServiceModel;
using System.IdentityModel.Selectors;

namespace JALNETRA.Services.Security
{
    public class CustomUserNameValidator : UserNamePasswordValidator
    {

        public override void Validate(string userName, string password)
        {
            if (userName == null || password == null)
            {
                throw new System.ArgumentNullException();
            }

            if (!(userName == "TESTE" && password == "1234"))
            {
                throw new FaultException("Unknown Username or Incorrect Password");
            }
        }
    }
}
