/*
 * Holds one step shaped for a Gantt chart, with short chart-style names such as Start, End, Comp,
 * Group, Parent and Depend next to the step keys.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectStep
{
    public class DTOProjectStepGanttView
    {
        #region Property

        public int Id { get; set; }

        public Nullable<int> ParentId { get; set; }

        public int ProjectId { get; set; }

        public int ProjectStepStatusId { get; set; }

        public string Name { get; set; }

        public Nullable<System.DateTime> Start { get; set; }

        public Nullable<System.DateTime> End { get; set; }

        public string Color { get; set; }

        public string Link { get; set; }

        public int Mile { get; set; }

        public string Res { get; set; }

        public decimal Comp { get; set; }

        public bool Group { get; set; }

        /// <summary>
        /// Separate from ParentId, though both are nullable int; nothing here keeps them equal.
        /// </summary>
        public Nullable<int> Parent { get; set; }

        public int Open { get; set; }

        public string Depend { get; set; }

        public string Caption { get; set; }

        #endregion
    }
}
