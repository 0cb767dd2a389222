using System;

namespace JALNETRA.Domain.Enums
{
    /// <summary>
    /// This enum specify the user password reset possible outcomes.
    /// </summary>
    [Serializable()]
    public enum ResetPasswordStatus
    {
        /// <summary>
        /// The password was reset
        /// </summary>
        Sucess,
        /// <summary>
        /// The user is unknow
        /// </summary>
        UserNotFound,
        /// <summary>
        /// The company is unknow
        /// </summary>
        CompanyNotFound,
        /// <summary>
        /// Some error has ocurred
        /// </summary>
        Failure,
        /// <summary>
        /// Same value as UserNotFound
        /// </summary>
        InvalidUser = UserNotFound,
        /// <summary>
        /// Same value as CompanyNotFound
        /// </summary>
        InvalidCompany = CompanyNotFound,
        /// <summary>
        /// Same value as Sucess
        /// </summary>
        Success = Sucess,
        /// <summary>
        /// Same value as Failure
        /// </summary>
        Error = Failure,
    }
}
