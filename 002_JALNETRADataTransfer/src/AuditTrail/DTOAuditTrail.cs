/*
 * Holds one audit trail event: its time, its numeric type, the acting user and IP, and a text
 * description.
 */
using System;

namespace JALNETRA.DataTransfer.AuditTrail
{
    public class DTOAuditTrail
    {
        public DateTime EventTime { get; set; }
        public int EventType { get; set; }
        public string SystemUser { get; set; }
        public string SystemUserIp { get; set; }
        public string EventDescription { get; set; }
    }
}
