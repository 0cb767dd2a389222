/*
 * Links one resource, by string ResourceId and display name, to an event step template, with its
 * creator and creation time.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplateResource
    {
        public int Id { get; set; }

        public int EventStepTemplateId { get; set; }

        public string ResourceId { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string ResourceName { get; set; }
    }
}
