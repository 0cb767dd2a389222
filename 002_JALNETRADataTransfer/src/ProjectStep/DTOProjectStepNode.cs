/*
 * Pairs an optional step id with a node name and an optional line number.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepNode
    {

        public Nullable<int> Id { get; set; }

        public string StepNodeName { get; set; }

        public Nullable<int> NrLine { get; set; }

    }
}
