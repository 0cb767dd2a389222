/*
 * Links a release to one project step through the ReleaseId and ProjectStepId pair, with creation
 * and disabling stamps and no other data.
 */
using System;

namespace JALNETRA.DataTransfer.ReleaseContent
{
    public class DTOReleaseContent
    {
        public int ReleaseId { get; set; }
        public int ProjectStepId { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    }
}
