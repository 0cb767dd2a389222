/*
 * Checks user credentials and runs password resets for system users. A login goes from
 * AuthenticateUser to Authenticate, which loads the stored user, runs the status checks in
 * ValidateUser, and then tests the password either against Active Directory or against the stored
 * value. A reset looks up the user, stores a new generated password, emails it through a
 * downloaded HTML template and commits the change through the unit of work. The repository and the
 * unit of work are used together, and Save must follow repository changes for them to be
 * committed.
 */
using System;
using System.DirectoryServices;
using System.Text;
using JALNETRA.Common;
using JALNETRA.Common.Email;
using JALNETRA.Common.Log;
using JALNETRA.DataTransfer.User;
using JALNETRA.Data.Infrastructure;
using JALNETRA.Data.Repositories;
using JALNETRA.Domain.Entities;
using JALNETRA.Domain.Enums;
using System.Net;

namespace JALNETRA.Services
{
    public class AuthenticationService : IAuthenticationService
    {
        private readonly ISystemUserRepository _SystemUserRepository;
        private readonly ISystemUserService _SystemUserService;
        private readonly IUnitOfWork _unitOfWork;
        private readonly LogManager _log = new LogManager();

        public AuthenticationService(IUnitOfWork unitOfWork, ISystemUserRepository SystemUserRepository)
        {
            _unitOfWork = unitOfWork;
            _SystemUserRepository = SystemUserRepository;
            // The user service is always built here, even when the repository and unit of work are
            // injected.
            _SystemUserService = new SystemUserService();
        }

        public AuthenticationService()
        {
            // The single factory is passed to both the unit of work and the repository, so Save
            // commits the repository's tracked changes.
            var dbFactory = new DatabaseFactory();
            _unitOfWork = new UnitOfWork(dbFactory);
            _SystemUserRepository = new SystemUserRepository(dbFactory);
            _SystemUserService = new SystemUserService();
        }

        public AuthenticateStatus AuthenticateUser(string taxId, string id, string pwd)
        {
            try
            {
                _log.LogDebug(GetType(), taxId);
                _log.LogDebug(GetType(), id);
                
                // The DTO only carries the login input to Authenticate, which does the lookup by
                // Id.
                var user = new DTOSystemUser
                {
                    TaxId = taxId,
                    Id = id,
                    Pwd = pwd
                };

                return Authenticate(user);
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), ex, "AuthenticateUser");
                throw;
            }
        }

        public ResetPasswordStatus ResetPassword(string taxId, string id)
        {
            try
            {
                _log.LogDebug(GetType(), "Reset Password ------------------");
                _log.LogDebug(GetType(), taxId);
                _log.LogDebug(GetType(), id);
                
                // This entity is never stored; the private overload uses its Id and TaxId only to
                // find and match the stored record.
                var user = new SystemUser()
                {
                    TaxId = taxId,
                    Id = id
                };
                _log.LogDebug(GetType(), "Reset Password ------------------");
                // The private overload catches its own errors and returns
                // ResetPasswordStatus.Error, so this catch only sees failures raised outside it.
                return ResetPassword(user);
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), ex, "ResetPassword");
                throw;
            }
        }

        public DTOSystemUser VerifyEmail(string s)
        {
            return _SystemUserService.GetByEmail(s);
        }

        public DTOSystemUser UpdatePassword(string id, string pwd)
        {
            try
            {
                _SystemUserService.UpdatePassword(id, pwd);
                // The user is read again after the update, so the caller gets the stored state
                // rather than its input.
                return _SystemUserService.Get(id);
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), ex, "UpdatePassword");
                throw;
            }
        }

        private AuthenticateStatus Authenticate(DTOSystemUser user)
        {
            try
            {
                var userdb = _SystemUserRepository.Get(x => x.Id == user.Id);
                // Only the Success and ResetPassword statuses go on to a password check; every
                // other status is returned without looking at the password.
                var status = ValidateUser(userdb, user);

                switch (status)
                {
                    case AuthenticateStatus.Success:
                    case AuthenticateStatus.ResetPassword:
                        // In directory mode the stored Pwd is ignored and the directory bind alone
                        // decides.
                        if (IsAdAuthentication)
                        {
                            if (AuthenticateAd(user.Id, user.Pwd) == false)
                            {
                                return AuthenticateStatus.InvalidUser;
                            }
                        }
                        else
                        {
                            // The input is passed through Md5Crypt.Encrypt and compared as a
                            // string with the stored Pwd, which is written the same way in
                            // ResetPassword.
                            if (Md5Crypt.Encrypt(user.Pwd) != userdb.Pwd)
                            {
                                _log.LogInfo(GetType(), "Invalid Password.");
                                return AuthenticateStatus.InvalidUser;
                            }
                        }
                        return status;
                    default:
                        return status;
                }
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), ex, "Authenticate");
                // Any exception, including one from ValidateUser's Convert.ToChar, becomes
                // UnexpectedError instead of reaching the caller.
                return AuthenticateStatus.UnexpectedError;
            }
        }

        private bool AuthenticateAd(string strAccountId, string strPassword)
        {
            // The entry binds with the user's own account and password, so FindOne fails with an
            // exception when the credentials are rejected.
            var entry = new DirectoryEntry(AdPath, strAccountId, strPassword);
            var search = new DirectorySearcher(entry)
            {
                Filter = "(sAMAccountName=" + EscapeLdapFilter(strAccountId) + ")"
            };
            try
            {
                var result = search.FindOne();
                // If FindOne returns null, reading result.Path throws, and the catch then returns
                // false like any other failed bind.
                _log.LogInfo(GetType(), string.Format("Active Directory: {0}", result.Path));
                _log.LogInfo(GetType(), string.Format("User {0} has been authenticated by Active Directory.", strAccountId));
                entry.Close();
                return true;
            }
            catch (Exception ex)
            {
                _log.LogInfo(GetType(), string.Format("Active Directory: {0}", AdPath));
                _log.LogInfo(GetType(), string.Format("Failed to authenticate user {0} in Active Directory.", strAccountId));
                _log.LogError(GetType(), ex, "AuthenticateAd");
                entry.Close();
                return false;
            }
        }

        /// <summary>
        /// Escapes filter characters so that the account id is matched as text. For example,
        /// "a*(b)" becomes "a\2a\28b\29". Null or empty input is returned unchanged.
        /// </summary>
        private static string EscapeLdapFilter(string value)
        {
            if (string.IsNullOrEmpty(value))
                return value;

            var sb = new StringBuilder();
            foreach (var ch in value)
            {
                switch (ch)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// This is read once per process. A value of "1" (or any other nonzero number) gives true,
        /// and the default "0" gives false. A non-numeric value throws when the type is first used.
        /// </summary>
        private static bool IsAdAuthentication { get; } = Convert.ToBoolean(Convert.ToInt16(ConfigSettings.ReadConfigValue("ADAuthentication", "0")));

        private static string AdPath { get; } = ConfigSettings.ReadConfigValue("Path", "0");

        private ResetPasswordStatus ResetPassword(SystemUser user)
        {
            try
            {
                // The pattern is handed to GeneratePwd; its format is set by that class.
                string formatterPwd = ConfigSettings.ReadConfigValue("PwdPattern", null);
                // The password is generated before the user lookup, so it is produced even when
                // the lookup fails.
                string newPwd = (new GeneratePwd()).GenerateRandom(formatterPwd, true);


                var userdb = _SystemUserRepository.GetById(user.Id);
                if (userdb == null)
                {
                    _log.LogInfo(GetType(), "User not found.");
                    return ResetPasswordStatus.InvalidUser;
                }

                if (userdb.TaxId != user.TaxId)
                {
                    _log.LogInfo(GetType(), "Invalid Company.");
                    return ResetPasswordStatus.InvalidCompany;
                }

                userdb.Pwd = Md5Crypt.Encrypt(newPwd);
                // Marking the account with "R" makes the next successful login return
                // AuthenticateStatus.ResetPassword.
                userdb.Active = 'R'.ToString();

                // Update only marks the change; it is committed by Save further down, after the
                // email is sent.
                _SystemUserRepository.Update(userdb);
                string to = userdb.Email;
                string html = String.Empty;

                using (WebClient client = new WebClient())
                {
                    // The template is fetched from the configured URL each time, and its
                    // placeholders are replaced below.
                    html = client.DownloadString(ConfigSettings.ReadConfigValue("urlTemplateEmail", ""));
                }
                html = html.Replace("[HEADER]", "JALNETRA - Password Reset");
                html = html.Replace("[EMAIL_MENSAGEM_1]", String.Format("Hi {0}, {1}.", userdb.LastName, userdb.Name));
                html = html.Replace("[EMAIL_MENSAGEM_2]", String.Format("Your password has been generated by system, your password is: {0}", newPwd));
                html = html.Replace("[JALNETRA_ENVIRONMENT_URL]", ConfigSettings.ReadConfigValue("urlJalnetraEnvironment", ""));

                Mail.SendMail(toMail: to, subject: "JALNETRA - Password Reset", body: html);
                // If the download or the mail call throws, control goes to the catch before Save,
                // so the new password is not committed through this unit of work.
                Save();
                return ResetPasswordStatus.Success;
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), ex, "ResetPassword");
                return ResetPasswordStatus.Error;
            }
        }

        /// <summary>
        /// The checks run in a fixed order and the first match wins: missing user, blocked,
        /// expired, reset flag, then company.
        /// </summary>
        private AuthenticateStatus ValidateUser(SystemUser userdb, DTOSystemUser user)
        {
            if (userdb == null)
            {
                _log.LogInfo(GetType(), "User not found.");
                return AuthenticateStatus.InvalidUser;
            }

            // Convert.ToChar needs a one-character string, so an Active value of any other length
            // throws here.
            if (Convert.ToChar(userdb.Active) == 'N')
            {
                _log.LogInfo(GetType(), "Blocked User.");
                return AuthenticateStatus.Blocked;
            }

            if (userdb.PwdExpiresOn < DateTime.Now)
            {
                _log.LogInfo(GetType(), "Expired Password.");
                return AuthenticateStatus.PasswordExpired;
            }

            // The reset flag is tested before the TaxId match, so a reset account gets
            // ResetPassword whatever TaxId was entered.
            if (userdb.Active == 'R'.ToString())
            {
                _log.LogInfo(GetType(), "Password reset by the system.");
                return AuthenticateStatus.ResetPassword;
            }

            if (user.TaxId != userdb.TaxId)
            {
                _log.LogInfo(GetType(), "Invalid Company.");
                return AuthenticateStatus.InvalidUser;
            }

            return AuthenticateStatus.Success;
        }

        public DTOSystemUser GetAuthenticatedUser(string id)
        {
            try
            {
                var userdb = _SystemUserService.Get(id);

                if (userdb == null)
                    return null;

                // Only the fields below are copied into the new DTO; Pwd and TaxId are not set.
                return new DTOSystemUser()
                {
                    Active = userdb.Active,
                    Email = userdb.Email,
                    Id = userdb.Id,
                    Name = userdb.Name,
                    LastName = userdb.LastName
                };
            }
            catch (Exception ex)
            {
                _log.LogError(GetType(), ex, "GetAuthenticatedUser");
                throw;
            }
        }

        public void Save()
        {
            // This commits every pending change tracked by the shared unit of work, not only the
            // changes made by this class.
            _unitOfWork.Commit();
        }
    }
}
