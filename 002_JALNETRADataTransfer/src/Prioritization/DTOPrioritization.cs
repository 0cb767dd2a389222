/*
 * Carries one prioritization meeting record as a plain property bag with no behavior. It holds ids
 * for the area, an optional instance and the meeting status, plus the meeting's scope, date and
 * place. User and time pairs record creation, agreement, disabling and approval. The string
 * properties at the end hold display values next to those ids.
 */
using System;

namespace JALNETRA.DataTransfer.Prioritization
{
    public class DTOPrioritization
    {
        public int Id { get; set; }
        public int AreaId { get; set; }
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
        public string ApprovedBy { get; set; }
        public Nullable<System.DateTime> ApprovedAt { get; set; }
        public string TaxId { get; set; }

        /// <summary>
        /// These names and colors sit beside the ids above as separate values, so setting an id
        /// does not update its name or color.
        /// </summary>
        public string ParticipantsName { get; set; }
        public string ParticipantsIds { get; set; }
        public string MeetingStatusName { get; set; }
        public string MeetingStatusColor { get; set; }
        public string AreaName { get; set; }
        public string InstanceName { get; set; }
    }
}
