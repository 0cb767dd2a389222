/*
 * Holds one prioritization meeting for an area, optionally tied to an instance. It records the
 * meeting status, date, place and scope, and timestamps for creation, agreement, approval request
 * and disabling, plus a rejection reason. It owns participants and three collections of
 * prioritization items, one for each key through which an item can point back to it. The
 * constructor stamps CreatedAt and creates all four collections empty.
 */
using System;
using System.Collections.Generic;

namespace JALNETRA.Domain.Entities
{
    public class Prioritization
    {
        public int Id { get; set; }
        public int AreaId { get; set; }
        /// <summary>
        /// InstanceId is nullable, so a prioritization can exist without any instance.
        /// </summary>
        public Nullable<int> InstanceId { get; set; }
        public int MeetingStatusId { get; set; }
        public string Scope { get; set; }
        public System.DateTime MeetingDate { get; set; }
        public string Location { get; set; }
        public string CreatedBy { get; set; }
        public System.DateTime CreatedAt { get; set; }
        public string AgreedBy { get; set; }
        public Nullable<System.DateTime> AgreedAt { get; set; }
        public string DisabledBy { get; set; }
        public Nullable<System.DateTime> DisabledAt { get; set; }
        public string ApprovalRequestBy { get; set; }
        public Nullable<System.DateTime> ApprovalRequestAt { get; set; }
        public string RejectReason { get; set; }
    
        /// <summary>
        /// The item lists end in the same suffixes as the three Prioritization_* references and
        /// keys on PrioritizationItem, which is how each list is paired with its key.
        /// </summary>
        public virtual ICollection<Participant> Participant { get; set; }
        public virtual ICollection<PrioritizationItem> PrioritizationItem_LastPItemId { get; set; }
        public virtual ICollection<PrioritizationItem> PrioritizationItem_OriginalPItemId { get; set; }
        public virtual ICollection<PrioritizationItem> PrioritizationItem_PrioritizationId { get; set; }
        public virtual Area Area { get; set; }
        public virtual Instance Instance { get; set; }
        public virtual MeetingStatus MeetingStatus { get; set; }

        /// <summary>
        /// CreatedAt takes local time at construction. AgreedAt, ApprovalRequestAt and DisabledAt
        /// stay null until they are set.
        /// </summary>
        public Prioritization()
        {
            CreatedAt = System.DateTime.Now;
            Participant = new List<Participant>();
            PrioritizationItem_LastPItemId = new List<PrioritizationItem>();
            PrioritizationItem_OriginalPItemId = new List<PrioritizationItem>();
            PrioritizationItem_PrioritizationId = new List<PrioritizationItem>();
        }
    }


}
