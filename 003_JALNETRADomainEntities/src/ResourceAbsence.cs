/*
 * Records one absence of a resource between StartDate and EndDate, with a note and audit columns.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace JALNETRA.Domain.Entities
{
    public class ResourceAbsence
    {
        public ResourceAbsence()
        {
            this.CreationAt = System.DateTime.Now;

       }
        public int Id { get; set; }
        public string ResourceId { get; set; }
        /// <summary>
        /// Both dates are non-nullable, and the class applies no ordering between them, so any pair
        /// of values is accepted as given.
        /// </summary>
        public System.DateTime StartDate { get; set; }
        public System.DateTime EndDate { get; set; }
        public string Note { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreationAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }

        public virtual SystemUser SystemUser_ResourceId { get; set; }
    }
}
