/*
 * Minimal step record for ordering: id, optional parent and event ids, name and its StepOrder
 * position.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractEventStepOrder
    {
        public int Id { get; set; }
        public Nullable<int> ParentId { get; set; }
        public Nullable<int> EventId { get; set; }
        public string Name { get; set; }
        public int StepOrder { get; set; }
    }
}
