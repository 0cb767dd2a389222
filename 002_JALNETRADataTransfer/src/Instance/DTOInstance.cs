/*
 * Describes an instance with a string OwnerId, an optional integer ParentId and a nested
 * DTOSystemUser; nothing here ties OwnerId to SystemUser, so callers fill each one separately.
 */
using JALNETRA.DataTransfer.User;
using System;

namespace JALNETRA.DataTransfer.Instance
{
    public class DTOInstance
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string Purpose { get; set; }
        public string OwnerId { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public DateTime? DisabledAt { get; set; }
        public int? ParentId { get; set; }

        public virtual DTOSystemUser SystemUser { get; set; }
    }
}
