/*
 * Lists eleven project states numbered one to eleven, so no member has the enum default of zero.
 */
using System;

namespace JALNETRA.Domain.Enums
{

    [Serializable()]
    public enum ProjectStatus
    {
        NOTSTARTED = 1,
        INPROGRESS = 2,
        ONHOLD = 3,
        WAITING = 4,
        COMPLETED = 5,
        UNDERAPPROVAL = 6,
        APPROVED = 7,
        REJECTED = 8,
        MOVED = 9,
        STOPPED = 10,
        DELETED = 11
    }
}
