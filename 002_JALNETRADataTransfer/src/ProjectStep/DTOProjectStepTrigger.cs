/*
 * Names one step trigger, with a note and audit fields for creating and disabling it.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepTrigger
    {
        #region Property

        public int Id { get; set; }

        public string Name { get; set; }

        public string Note { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreatedAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        #endregion
    }
}
