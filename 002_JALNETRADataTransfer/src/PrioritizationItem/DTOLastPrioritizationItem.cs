/*
 * Flattened row joining one prioritization record with one of its items. The Prioritization fields
 * carry the area, instance, meeting date and status, scope, location, agreement and audit data.
 * The PrioritizationItem fields carry the item itself, with its criticity, difficulty, status,
 * type and resource copied in, plus its financial indicator values. Each lookup appears as an id
 * plus a denormalised title, colour and display order, so a consumer can sort and colour rows
 * without further lookups.
 */
using System;

namespace JALNETRA.DataTransfer.PrioritizationItem
{
    public class DTOLastPrioritizationItem
    {
        public int PrioritizationId { get; set; }

        public int PrioritizationAreaId { get; set; }

        public string PrioritizationAreaName { get; set; }

        /// <summary>
        /// Nullable while the area id is not, so a row can lack an instance.
        /// </summary>
        public int? PrioritizationInstanceId { get; set; }

        public string PrioritizationInstanceName { get; set; }

        public int MeetingStatusId { get; set; }

        public string MeetingStatusName { get; set; }

        public string Scope { get; set; }

        public DateTime MeetingDate { get; set; }

        /// <summary>
        /// Nullable day count that this class does not compute from MeetingDate, so whatever fills
        /// the row decides its value and when it is null.
        /// </summary>
        public int?  DaysSinceLastMeeting { get; set; }

        public string Location { get; set; }

        public string PrioritizationCreatedBy { get; set; }

        public DateTime PrioritizationCreatedAt { get; set; }

        /// <summary>
        /// Each CreatedBy, AgreedBy, DisabledBy and ClosedBy string has a separate ...Name property
        /// beside it, and nothing in this class keeps the two of a pair in step.
        /// </summary>
        public string PrioritizationCreatedByName { get; set; }

        public string AgreedBy { get; set; }

        /// <summary>
        /// Nullable, so a prioritization may have no agreement time.
        /// </summary>
        public DateTime? AgreedAt { get; set; }

        public string AgreedByName { get; set; }

        public string PrioritizationDisabledBy { get; set; }

        public DateTime? PrioritizationDisabledAt { get; set; }

        public string PrioritizationDisabledByName { get; set; }

        public int PrioritizationItemId { get; set; }

        public int PrioritizationItemCriticityId { get; set; }

        public string PrioritizationItemCriticityTitle { get; set; }

        public string PrioritizationItemCriticityBgColor { get; set; }

        public int PrioritizationItemCriticityDisplayOrder { get; set; }

        public int PrioritizationItemDifficultyId { get; set; }

        public string PrioritizationItemDifficultyTitle { get; set; }

        public string PrioritizationItemDifficultyBgColor { get; set; }

        public int PrioritizationItemDifficultyDisplayOrder { get; set; }

        public int PrioritizationItemStatusId { get; set; }

        public string PrioritizationItemStatusTitle { get; set; }

        public string PrioritizationItemStatusBgColor { get; set; }

        public int PrioritizationItemStatusDisplayOrder { get; set; }

        /// <summary>
        /// Named ProjectTypeId, while the matching title, colour and order use the
        /// PrioritizationItemType prefix, so a search by one prefix misses the other.
        /// </summary>
        public int PrioritizationItemProjectTypeId { get; set; }

        public string PrioritizationItemTypeTitle { get; set; }

        public string PrioritizationItemTypeBgColor { get; set; }

        public int PrioritizationItemTypeDisplayOrder { get; set; }

        public string PrioritizationItemTitle { get; set; }

        public string PrioritizationItemTitleHtml { get; set; }

        public string PrioritizationItemDescription { get; set; }

        public string PrioritizationItemPerpetual { get; set; }

        public int PrioritizationItemAreaPriority { get; set; }

        public DateTime? PrioritizationItemTarget { get; set; }

        /// <summary>
        /// Nullable day count set by whatever fills the row; this class does not derive it from
        /// PrioritizationItemTarget.
        /// </summary>
        public int? PrioritizationItemDaysUntilTarget { get; set; }

        public string PrioritizationItemClosedBy { get; set; }

        public DateTime? PrioritizationItemClosedAt { get; set; }

        public string PrioritizationItemClosedByName { get; set; }

        /// <summary>
        /// Decimal, so the amount is exact and never null; an unset row reads 0.
        /// </summary>
        public decimal PrioritizationItemEstimatedLossAmount { get; set; }

        public string PrioritizationItemNotifyRiskControl { get; set; }

        public string PrioritizationItemRiskControlAcknowledge { get; set; }

        public string PrioritizationItemCreatedBy { get; set; }

        public DateTime PrioritizationItemCreatedAt { get; set; }

        public string PrioritizationItemCreatedByName { get; set; }

        public string PrioritizationItemDisabledBy { get; set; }

        public DateTime? PrioritizationItemDisabledAt { get; set; }

        public string PrioritizationItemDisabledByName { get; set; }

        /// <summary>
        /// Nullable ids of other prioritization items; either one can be null.
        /// </summary>
        public int? PrioritizationItemOriginalPItemId { get; set; }

        public int? PrioritizationItemLastPItemId { get; set; }

        public int? PrioritizationItemResourceTypeId { get; set; }

        public string PrioritizationItemResourceTypeTitle { get; set; }

        public string PrioritizationItemResourceName { get; set; }

        /// <summary>
        /// The financial indicators are strings, not numbers, so any parsing or formatting is left
        /// to the consumer.
        /// </summary>
        public string PrioritizationItemFinancialIndicatorsCapex { get; set; }

        public string PrioritizationItemFinancialIndicatorsEva { get; set; }

        public string PrioritizationItemFinancialIndicatorsNpv { get; set; }

        public string PrioritizationItemFinancialIndicatorsOpex { get; set; }

        public string PrioritizationItemFinancialIndicatorsPayback { get; set; }

        public string PrioritizationItemFinancialIndicatorsRoa { get; set; }

        public string PrioritizationItemFinancialIndicatorsRoe { get; set; }

        public string PrioritizationItemFinancialIndicatorsRoi { get; set; }

        public string PrioritizationItemFinancialIndicatorsTir { get; set; }

        /// <summary>
        /// ObjectId with JalnetraTableId points at a row in another table; both null when no such link
        /// exists.
        /// </summary>
        public int? ObjectId { get; set; }

        public int? JalnetraTableId { get; set; }
    }
}
