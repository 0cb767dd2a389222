/*
 * Assigns a resource to an event step; ResourceId is a string, not an int, and ResourceName
 * carries its display name.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepResource
    {
        public int Id { get; set; }
        public int EventStepId { get; set; }
        public string ResourceId { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string ResourceName { get; set; }
    }
}
