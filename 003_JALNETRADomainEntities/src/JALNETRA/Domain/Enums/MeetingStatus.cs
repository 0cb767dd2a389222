/*
 * Lists meeting states one to five; the mixed-case members are aliases with those same numeric
 * values.
 */
using System;

namespace JALNETRA.Domain.Enums
{

    [Serializable()]
    public enum MeetingStatus
    {
        DRAFT = 1,
        UNDERAPPROVAL = 2,
        REJECTED = 3,
        OFFICIAL = 4,
        DELETED = 5,
        Draft = DRAFT,
        Pending = UNDERAPPROVAL,
        Rejected = REJECTED,
        Closed = OFFICIAL,
        Voided = DELETED
    }
}
