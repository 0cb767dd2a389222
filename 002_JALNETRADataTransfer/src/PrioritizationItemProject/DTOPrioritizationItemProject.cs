/*
 * Links a prioritization item to a project by ids, with its creator, creation time, and
 * ProjectName and SystemUserName display strings.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItemProject
{
    public class DTOPrioritizationItemProject
    {
        public int PrioritizationItemId { get; set; }

        public int ProjectId { get; set; }

        public string CreatedBy { get; set; }

        public DateTime CreatedAt { get; set; }

        public string ProjectName { get; set; }

        public string SystemUserName { get; set; }
    }
}
