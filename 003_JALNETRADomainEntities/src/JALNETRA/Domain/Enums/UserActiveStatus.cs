using System;

namespace JALNETRA.Domain.Enums
{

    /// <summary>
    /// This enum specify the current User State: Active, Blocked and ResetPassword.
    /// </summary>
    [Serializable()]
    public enum UserActiveStatus
    {
        /// <summary>
        /// User is Active
        /// </summary>
        Active = 89,

        /// <summary>
        /// User is Blocked; typically because he has tried many times with incorrect password.
        /// </summary>
        Blocked = 78,

        /// <summary>
        /// User has got his password reset by an Administrator.
        /// </summary>
        ResetPassword = 82
    }
}
