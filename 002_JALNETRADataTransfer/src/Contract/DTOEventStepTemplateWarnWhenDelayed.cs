/*
 * Ties one resource, by string id and display name, to an event step template for delay warnings,
 * with its creator and creation time.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplateWarnWhenDelayed
    {
        public int Id { get; set; }

        public int EventStepTemplateId { get; set; }

        public string ResourceId { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string ResourceName { get; set; }
    }
}
