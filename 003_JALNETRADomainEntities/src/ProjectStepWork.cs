/*
 * Logs one piece of work on a project step: the appointment date, the assigned resource, the work
 * status, hours used, percentage completed and a note. It can optionally be tied to a test. A new
 * record has IsFix set to "N" and CreationAt set to local time.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepWork
    {
        public int Id { get; set; }
        public int ProjectStepId { get; set; }
        /// <summary>
        /// TestId is nullable, so a work record need not belong to a test.
        /// </summary>
        public Nullable<int> TestId { get; set; }
        public System.DateTime AppointmentDate { get; set; }
        public string ResourceId { get; set; }
        public int ProjectStepWorkStatusId { get; set; }
        public string IsFix { get; set; }
        public decimal UsedHours { get; set; }
        /// <summary>
        /// UsedHours and PctCompleted are decimals, and nothing in this class checks their range.
        /// </summary>
        public decimal PctCompleted { get; set; }
        public string Note { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
    
        public virtual ProjectStatus ProjectStatus { get; set; }
        public virtual ProjectStep ProjectStep { get; set; }
        public virtual SystemUser SystemUser_ResourceId { get; set; }
        public virtual Test Test { get; set; }

        public ProjectStepWork()
        {
            IsFix = "N";
            CreationAt = System.DateTime.Now;
        }
    }
}
