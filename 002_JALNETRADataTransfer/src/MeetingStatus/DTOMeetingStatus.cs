/*
 * Describes a meeting status row with title, weight, display order and colors, and nests
 * EnumMeetingStatus, which callers reach as DTOMeetingStatus.EnumMeetingStatus.
 */
using System;

namespace JALNETRA.DataTransfer.MeetingStatus
{
    public class DTOMeetingStatus
    {
        /// <summary>
        /// Numbering starts at 1 with no zero member, so an unassigned variable of this enum holds
        /// 0, which matches none of these names.
        /// </summary>
        [Serializable]
        public enum EnumMeetingStatus
        {
            DRAFT = 1,
            UNDERAPPROVAL = 2,
            REJECTED = 3,
            OFFICIAL = 4,
            DELETED = 5
        }

        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string BgColor { get; set; }
        public string ChartBgColor { get; set; }
    }
}
