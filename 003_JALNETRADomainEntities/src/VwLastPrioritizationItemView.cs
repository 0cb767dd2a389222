/*
 * Holds one flat row that joins a prioritization meeting with one of its items. Each lookup comes
 * as its id together with its title, background color and display order. Fields prefixed
 * Prioritization describe the meeting and those prefixed PrioritizationItem describe the item, and
 * PrioritizationItemId is non-nullable, so each row names exactly one item. Nullable properties
 * are the columns that may hold no value.
 */
using System;

namespace JALNETRA.Domain.Entities
{
    public class VwLastPrioritizationItemView
    {
        public int PrioritizationId { get; set; }
        public int PrioritizationAreaId { get; set; }
        public string PrioritizationAreaName { get; set; }
        /// <summary>
        /// Nullable, unlike the area id, so a row can have an area but no instance; check HasValue
        /// before reading it.
        /// </summary>
        public int? PrioritizationInstanceId { get; set; }
        public string PrioritizationInstanceName { get; set; }
        public int MeetingStatusId { get; set; }
        public string MeetingStatusName { get; set; }
        public string Scope { get; set; }
        public DateTime MeetingDate { get; set; }
        /// <summary>
        /// Nullable, so an empty count and a count of zero are different cases here.
        /// </summary>
        public int? DaysSinceLastMeeting { get; set; }
        public string Location { get; set; }
        /// <summary>
        /// Each audit pair stores a user identifier (the By field) next to a display name (the
        /// ByName field). They are separate properties, so changing one does not change the other.
        /// </summary>
        public string PrioritizationCreatedBy { get; set; }
        public DateTime PrioritizationCreatedAt { get; set; }
        public string PrioritizationCreatedByName { get; set; }
        public string AgreedBy { get; set; }
        /// <summary>
        /// AgreedAt, DisabledAt and ClosedAt are nullable while CreatedAt is not, so creation is
        /// the only timestamp every row is sure to carry.
        /// </summary>
        public DateTime? AgreedAt { get; set; }
        public string AgreedByName { get; set; }
        public string PrioritizationDisabledBy { get; set; }
        public DateTime? PrioritizationDisabledAt { get; set; }
        public string PrioritizationDisabledByName { get; set; }
        public int PrioritizationItemId { get; set; }
        /// <summary>
        /// Criticity, difficulty, status and type each come as id, title, background color and
        /// display order. DisplayOrder is a sort position kept apart from the id.
        /// </summary>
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
        public int PrioritizationItemProjectTypeId { get; set; }
        public string PrioritizationItemTypeTitle { get; set; }
        public string PrioritizationItemTypeBgColor { get; set; }
        public int PrioritizationItemTypeDisplayOrder { get; set; }
        public string PrioritizationItemTitle { get; set; }
        public string PrioritizationItemTitleHtml { get; set; }
        public string PrioritizationItemDescription { get; set; }
        /// <summary>
        /// Perpetual, NotifyRiskControl and RiskControlAcknowledge are strings, not booleans, so
        /// compare their text instead of testing them as flags.
        /// </summary>
        public string PrioritizationItemPerpetual { get; set; }
        public int PrioritizationItemAreaPriority { get; set; }
        public DateTime? PrioritizationItemTarget { get; set; }
        public int? PrioritizationItemDaysUntilTarget { get; set; }
        public string PrioritizationItemClosedBy { get; set; }
        public DateTime? PrioritizationItemClosedAt { get; set; }
        public string PrioritizationItemClosedByName { get; set; }
        /// <summary>
        /// A non-nullable decimal, so every item carries an amount, zero included.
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
        public int? PrioritizationItemOriginalPItemId { get; set; }
        public int? PrioritizationItemLastPItemId { get; set; }
        public int? PrioritizationItemResourceTypeId { get; set; }
        public string PrioritizationItemResourceTypeTitle { get; set; }
        public string PrioritizationItemResourceName { get; set; }
        /// <summary>
        /// Financial indicators are held as text, not numbers, so any arithmetic on them needs
        /// parsing first and can fail on text that is not numeric.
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
        /// ObjectId together with JalnetraTableId points to a row in another table, so read them as a
        /// pair.
        /// </summary>
        public int? ObjectId { get; set; }
        public int? JalnetraTableId { get; set; }
    }
}
