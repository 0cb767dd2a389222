using System;

namespace JALNETRA.DataTransfer.Misc.Type
{
    /// <summary>
    /// Meeting status ids as stored in MeetingStatusId. Approved is the official meeting, the same
    /// id as OFFICIAL in DTOMeetingStatus.EnumMeetingStatus.
    /// </summary>
    [Serializable]
    public enum EnumMeetingStatus
    {
        Approved = 4
    }
}
