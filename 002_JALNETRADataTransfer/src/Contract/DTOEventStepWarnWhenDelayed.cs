/*
 * Shaped like DTOEventStepTemplateWarnWhenDelayed, but keyed by EventStepId instead of
 * EventStepTemplateId, with creator, creation time and resource name.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepWarnWhenDelayed
    {
        public int Id { get; set; }

        public int EventStepId { get; set; }

        public string ResourceId { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string ResourceName { get; set; }
    }
}
