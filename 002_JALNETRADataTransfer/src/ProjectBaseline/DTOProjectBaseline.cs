/*
 * Carries one project baseline record as plain settable properties: a name, a rationale, a
 * snapshot time, and audit fields for creating and disabling it.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectBaseline
{
    public class DTOProjectBaseline
    {
        #region Property

        public int Id { get; set; }

        public int ProjectId { get; set; }

        public System.DateTime SnapshotTime { get; set; }

        public string Name { get; set; }

        public string Rationale { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        /// <summary>
        /// The only nullable date here, so a baseline can exist with no disable time set.
        /// </summary>
        public Nullable<System.DateTime> DisabledAt { get; set; }

        #endregion
    }
}
