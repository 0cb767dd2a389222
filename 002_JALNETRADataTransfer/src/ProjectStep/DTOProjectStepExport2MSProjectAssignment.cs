/*
 * Links an exported task to an exported resource by their UIDs; any of the three keys may be null.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepExport2MSProjectAssignment
    {
        public Nullable<int> UID { get; set; }

        public Nullable<int> TaskUID { get; set; }

        public string ResourceUID { get; set; }
    }
}
