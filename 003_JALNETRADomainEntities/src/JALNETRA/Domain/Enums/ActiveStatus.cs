using System;
using System.ComponentModel;

namespace JALNETRA.Domain.Enums
{

    /// <summary>
    /// This enum specify the active status of an object: Indicate if the object is Active or Inactive
    /// </summary>
    [Serializable()]
    public enum ActiveStatus
    {
        /// <summary>
        /// The object is Active, ready to be used.
        /// </summary>
        [Description("Yes")]
        Active = 89,

        /// <summary>
        /// The object is Inactive, reserving for historic purpose; basically the object can't be used.
        /// </summary>
        [Description("No")]
        Inactive = 78
    }

}
