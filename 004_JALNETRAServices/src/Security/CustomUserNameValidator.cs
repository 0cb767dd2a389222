using System.ServiceModel;
using System.IdentityModel.Selectors;
using JALNETRA.Common;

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

            // The account comes from the settings ServiceUserName and ServicePassword; while they
            // are not set, every client is refused.
            if (!(userName == ConfigSettings.ReadConfigValue("ServiceUserName", null) && password == ConfigSettings.ReadConfigValue("ServicePassword", null)))
            {
                throw new FaultException("Unknown Username or Incorrect Password");
            }
        }
    }
}
