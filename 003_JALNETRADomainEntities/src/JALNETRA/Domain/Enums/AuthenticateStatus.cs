using System;

namespace JALNETRA.Domain.Enums
{
    /// <summary>
    /// This enum specify the authentication possible outcomes: Sucess, Failure, PasswordExpired, ResetPassword and Blocked
    /// </summary>
    [Serializable()]
    public enum AuthenticateStatus : byte
    {
        /// <summary>
        /// The user has authenticated properly.
        /// </summary>
        Sucess,

        /// <summary>
        /// Some error has ocurred during the authentication process; the user was not authenticated
        /// </summary>
        Failure,

        /// <summary>
        ///  The user has authenticated properly, but his password is Expired; he can't go to the system: Change password is required
        /// </summary>
        PasswordExpired,

        /// <summary>
        /// The user has authenticated properly, Administrator want to reset his password to a new one (possible typed by the administrator); he can't go to the system: Change password is required
        /// </summary>
        ResetPassword,

        /// <summary>
        /// The user has tried to authenticate many times with wrong password (setup in the company settings); The user will be blocked and, only an Administrator can unblock the user.
        /// </summary>
        Blocked,

        /// <summary>
        /// Some serious errors has ocurred during the authentication; the user was not authenticated
        /// </summary>
        Error, //Fatal Error;

        /// <summary>
        /// Same value as Sucess.
        /// </summary>
        Success = Sucess,

        /// <summary>
        /// Unknown user, wrong password or wrong company: the user was not authenticated. Same value as Failure.
        /// </summary>
        InvalidUser = Failure,

        /// <summary>
        /// An exception was raised during the authentication. Same value as Error.
        /// </summary>
        UnexpectedError = Error,
    }
}
