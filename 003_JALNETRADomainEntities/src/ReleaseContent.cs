/*
 * Links one project step to one release by the pair ReleaseId and ProjectStepId, with creation and
 * disabling audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ReleaseContent
    {
        public ReleaseContent()
        {
            // CreationAt takes the local time from when the object is built, not from when it is
            // saved.
            this.CreationAt = System.DateTime.Now;

       }
        public int ReleaseId { get; set; }
        public int ProjectStepId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual ProjectStep ProjectStep { get; set; }
        public virtual Release Release { get; set; }
    }
}
