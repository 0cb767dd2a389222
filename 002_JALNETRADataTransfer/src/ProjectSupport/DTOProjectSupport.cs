/*
 * Carries one support item as a record: its parent, instance, area and optional system, title and
 * description, estimated and realized effort in whole hours, the manager, and the creation,
 * disable and closing audit fields.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectSupport
{
    public class DTOProjectSupport
    {
        #region Property

        public int Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        public int InstanceId { get; set; }

        public int AreaId { get; set; }

        public Nullable<int> SystemId { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }

        public int EstimatedEffortInHour { get; set; }

        public int RealizedEffortInHour { get; set; }

        public string ProjectManagerId { get; set; }

        public string CreatedBy { get; set; }

        public System.DateTime CreationAt { get; set; }

        public string DisabledBy { get; set; }

        public Nullable<System.DateTime> DisabledAt { get; set; }

        /// <summary>
        /// Closing is recorded like disabling, with an optional user and time.
        /// </summary>
        public string ClosedBy { get; set; }

        public Nullable<System.DateTime> ClosedDate { get; set; }

        #endregion
    }
}
