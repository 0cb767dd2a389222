/*
 * Defines a reusable project template for an instance, optionally limited to one project type,
 * together with its step templates. The constructor sets HoursByDay to 8, sets CreationAt to local
 * time and creates the step list empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class ProjectTemplate
    {
        public int Id { get; set; }
        public int InstanceId { get; set; }
        /// <summary>
        /// ProjectTypeId is nullable, so a template may apply to no particular type, whereas
        /// InstanceId is required.
        /// </summary>
        public Nullable<int> ProjectTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// HoursByDay is an int, so a template holds only whole hours per day; the default is 8.
        /// </summary>
        public int HoursByDay { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
    
        public virtual ICollection<ProjectStepTemplate> ProjectStepTemplate { get; set; }
        public virtual Instance Instance { get; set; }
        public virtual ProjectType ProjectType { get; set; }

        public ProjectTemplate()
        {
            HoursByDay = 8;
            CreationAt = System.DateTime.Now;
            this.ProjectStepTemplate = new List<ProjectStepTemplate>();
        }

    }
}
