/*
 * Pairs an optional step id with a display name for a step node.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOContractEventStepNode
    {
        public Nullable<int> Id { get; set; }
        public string StepNodeName { get; set; }
    }
}
