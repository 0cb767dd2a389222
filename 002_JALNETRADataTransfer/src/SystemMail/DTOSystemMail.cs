/*
 * Holds one system mail: its recipients as one string, the subject, body and creation time, and a
 * nullable SendedAt that stays null until it is set.
 */
using System;

namespace JALNETRA.DataTransfer.SystemMail
{
    public class DTOSystemMail
    {
        public int IdSystemMail { get; set; }
        public string Recipients { get; set; }
        public string SubjectText { get; set; }
        public string Body { get; set; }
        public DateTime CreatedAt { get; set; }
        public DateTime? SendedAt { get; set; }
    }
}
