/*
 * Stores one value for an area contact, classified by a ContactTypeId, with both the contact and
 * the type reachable as navigation properties. The constructor only sets Active to "Y", so Value
 * stays null and the ids stay zero until assigned.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class AreaContactDevice
    {
        public int Id { get; set; }
        public int AreaContactId { get; set; }
        public int ContactTypeId { get; set; }
        public string Value { get; set; }
        public string Active { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public virtual AreaContact AreaContact { get; set; }
        public virtual ContactType ContactType { get; set; }

        public AreaContactDevice()
        {
            this.Active = "Y";
        }
    }
}
