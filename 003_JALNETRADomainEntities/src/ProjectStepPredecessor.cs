/*
 * Links a step to one of its predecessors within a project, recording a trigger and rationale,
 * with references to both steps and the trigger record.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ProjectStepPredecessor
    {
        public ProjectStepPredecessor()
        {
            // CreatedAt is the local time when the object is built.
            CreatedAt = DateTime.Now;
        }

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

        public int ProjectId { get; set; }

        public int ProjectStepPredecessorId { get; set; }

        /// <summary>
        /// ProjectStepTrigger is the int key; its reference needs a different name because two
        /// members of a class cannot share one.
        /// </summary>
        public int ProjectStepTrigger { get; set; }

        public string Rationale { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public DateTime? DisabledAt { get; set; }

        public virtual Project Project { get; set; }

        public virtual ProjectStep ProjectStep_ProjectStepId { get; set; }

        public virtual ProjectStep ProjectStep_ProjectStepPredecessorId { get; set; }

        public virtual ProjectStepTrigger ProjectStepTrigger_ProjectStepTrigger { get; set; }
    }
}
