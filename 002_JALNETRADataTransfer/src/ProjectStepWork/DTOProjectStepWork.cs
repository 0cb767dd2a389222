/*
 * Records work done on a project step on one appointment date by one resource: hours used, percent
 * completed, a status, a note and creation audit fields. It has no disable fields, and IsFix is a
 * string while IsNAE is a bool.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStepWork
{
    public class DTOProjectStepWork
    {
        #region Property

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

        public Nullable<int> TestId { get; set; }

        public System.DateTime AppointmentDate { get; set; }

        public string ResourceId { get; set; }

        public int ProjectStepWorkStatusId { get; set; }

        public string IsFix { get; set; }

        public decimal UsedHours { get; set; }

        public decimal PctCompleted { get; set; }

        public string Note { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreationAt { get; set; }

        public bool IsNAE { get; set; }

        #endregion
    }
}
