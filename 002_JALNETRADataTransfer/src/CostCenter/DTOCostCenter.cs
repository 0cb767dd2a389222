/*
 * Describes a cost center whose Id and ParentId are both strings, so the parent link is a text key
 * rather than a number.
 */
using System;

namespace JALNETRA.DataTransfer.CostCenter
{
    public class DTOCostCenter
    {
        public string Id { get; set; }
        public string ParentId { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
    }
}
