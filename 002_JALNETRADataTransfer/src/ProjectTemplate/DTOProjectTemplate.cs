/*
 * Describes a project template within an instance, with a nullable ProjectTypeId, and carries
 * ProjectTypeTitle and InstanceName as display text beside the keys.
 */
using System;

namespace JALNETRA.DataTransfer.ProjectTemplate
{
    public class DTOProjectTemplate
    {
        public int Id { get; set; }
        public int InstanceId { get; set; }
        public int? ProjectTypeId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value reads as 0.
        /// </summary>
        public int HoursByDay { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public string ProjectTypeTitle { get; set; }
        public string InstanceName { get; set; }
    }
}
