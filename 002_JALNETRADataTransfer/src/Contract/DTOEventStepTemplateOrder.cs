/*
 * Minimal template step record for ordering: id, optional parent and template ids, name and
 * StepOrder.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplateOrder
    {
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public Nullable<int> EventTemplateId { get; set; }
        public string Name { get; set; }
        public int StepOrder { get; set; }
    }
}
