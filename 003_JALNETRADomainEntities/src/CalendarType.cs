/*
 * Describes a calendar type with a title, acronym, Weight and DisplayOrder, and references the
 * SystemUser objects in its creator and disabler roles. It holds no collections. The constructor
 * sets Active to "Y" and stamps CreatedAt with DateTime.Now.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class CalendarType
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string Acronym { get; set; }
        public decimal Weight { get; set; }
        public int DisplayOrder { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DsabledAt { get; set; }
        public virtual SystemUser SystemUser_CreatedBy { get; set; }
        public virtual SystemUser SystemUser_DisabledBy { get; set; }

        public CalendarType()
        {
            this.Active = "Y";
            this.CreatedAt = System.DateTime.Now;
        }
    }
}
