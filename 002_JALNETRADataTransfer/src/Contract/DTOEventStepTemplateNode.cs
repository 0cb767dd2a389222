/*
 * Pairs an optional template step id with its display name.
 */
using System;

namespace JALNETRA.DataTransfer.Contract
{
    public class DTOEventStepTemplateNode
    {
        public Nullable<int> Id { get; set; }
        public string StepNodeName { get; set; }
    }
}
