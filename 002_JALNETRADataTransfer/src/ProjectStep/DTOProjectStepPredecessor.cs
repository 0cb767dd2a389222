/*
 * Links a step (ProjectStepId) to another step (ProjectStepPredecessorId), with a trigger id, a
 * rationale and audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepPredecessor
    {
        #region Property

        public int Id { get; set; }

        public int ProjectStepId { get; set; }

        public int ProjectId { get; set; }

        public int ProjectStepPredecessorId { get; set; }

        public int ProjectStepTrigger { get; set; }

        public string Rationale { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        /// <summary>
        /// Display names are carried next to their ids and are not checked against them here.
        /// </summary>
        public string ProjectStepTriggerName { get; set; }

        public string ProjectStepPredecessorName { get; set; }

        public string ProjectTitle { get; set; }

        #endregion
    }
}
