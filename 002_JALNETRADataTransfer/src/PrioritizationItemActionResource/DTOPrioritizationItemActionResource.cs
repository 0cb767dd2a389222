/*
 * Assigns one resource, given as a string, to a prioritization item action, with its creator and a
 * CreationAt timestamp.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItemActionResource
{
    public class DTOPrioritizationItemActionResource
    {
        public int PrioritizationItemActionId { get; set; }
        public string Resource { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
    }
}
