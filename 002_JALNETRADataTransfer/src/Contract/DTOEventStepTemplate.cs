/*
 * Describes one step in an event template, linked by EventTemplateId and a status id. It has an
 * optional parent, a name, a note, DaysToFinish, an optional target date, a StepOrder position and
 * audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplate
    {
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public int EventTemplateId { get; set; }
        public int EventStepStatusId { get; set; }
        public string StepType { get; set; }
        public string Name { get; set; }
        public string Note { get; set; }
        /// <summary>
        /// Non-nullable int, so it reads 0 when unset.
        /// </summary>
        public int DaysToFinish { get; set; }
        public Nullable<System.DateTime> Target { get; set; }
        public int StepOrder { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

    }
}
