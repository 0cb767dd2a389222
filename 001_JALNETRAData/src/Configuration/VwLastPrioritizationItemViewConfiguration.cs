/*
 * Maps the VwLastPrioritizationItemView entity onto the vwLastPrioritizationItemView database view
 * for Entity Framework 6 Code First. Every view column gets an explicit name, SQL type,
 * nullability and length. The columns come in groups: the meeting, its audit logins with matching
 * display names, and then the item with its criticity, difficulty, status and type lookups,
 * resource, audit and financial indicator values. PrioritizationItemRepository reads these rows
 * through DataContext.VwLastPrioritizationItemView and returns them as one list.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the read-only view of the latest prioritization meeting joined with its items, one row
    /// per item.
    /// </summary>
    public class VwLastPrioritizationItemViewConfiguration : EntityTypeConfiguration<VwLastPrioritizationItemView>
    {
        /// <summary>
        /// By default the view is looked up in the demand schema.
        /// </summary>
        public VwLastPrioritizationItemViewConfiguration() : this("demand") { }

        public VwLastPrioritizationItemViewConfiguration(string schema)
        {
            // EF6 has no separate mapping for views, so ToTable names the view as if it were a
            // table, and EF issues its SELECT against it.
            ToTable(schema + ".vwLastPrioritizationItemView");
            // Each row is one item, so the item id alone identifies it; meeting columns repeat.
            HasKey(x => x.PrioritizationItemId);

            // The meeting columns are its id, area, optional instance and status. Each item row of
            // the same meeting repeats them.
            Property(x => x.PrioritizationId).HasColumnName("prioritizationId").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationAreaId).HasColumnName("prioritizationAreaId").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationAreaName).HasColumnName("prioritizationAreaName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // Instance id and name are both optional, so a row may carry no instance.
            Property(x => x.PrioritizationInstanceId).HasColumnName("prioritizationInstanceId").IsOptional().HasColumnType("int");
            Property(x => x.PrioritizationInstanceName).HasColumnName("prioritizationInstanceName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Meeting status id and name are required, so every row carries a status.
            Property(x => x.MeetingStatusId).HasColumnName("meetingStatusId").IsRequired().HasColumnType("int");
            Property(x => x.MeetingStatusName).HasColumnName("meetingStatusName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Scope is required and holds up to 4000 characters.
            Property(x => x.Scope).HasColumnName("scope").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // MeetingDate and Location are required, and Location allows up to 1000 characters.
            Property(x => x.MeetingDate).HasColumnName("meetingDate").IsRequired().HasColumnType("datetime");
            // DaysSinceLastMeeting is read as a nullable int, so callers must handle null.
            Property(x => x.DaysSinceLastMeeting).HasColumnName("daysSinceLastMeeting").IsOptional().HasColumnType("int");
            Property(x => x.Location).HasColumnName("location").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            // Each audit group pairs a login column of up to 100 characters with a matching
            // ...Name column of up to 701. The name columns are optional even where the login is
            // required.
            Property(x => x.PrioritizationCreatedBy).HasColumnName("prioritizationCreatedBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationCreatedAt).HasColumnName("prioritizationCreatedAt").IsRequired().HasColumnType("datetime");
            Property(x => x.PrioritizationCreatedByName).HasColumnName("prioritizationCreatedByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // The whole agreement group is optional, unlike the creation group above, whose login
            // and time are required.
            Property(x => x.AgreedBy).HasColumnName("agreedBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.AgreedAt).HasColumnName("agreedAt").IsOptional().HasColumnType("datetime");
            Property(x => x.AgreedByName).HasColumnName("agreedByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // The meeting's disabling group is optional as well.
            Property(x => x.PrioritizationDisabledBy).HasColumnName("prioritizationDisabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationDisabledAt).HasColumnName("prioritizationDisabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.PrioritizationDisabledByName).HasColumnName("prioritizationDisabledByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // The key is declared with no generated option, so EF takes item ids exactly as the
            // view returns them. By convention a single int key would otherwise be treated as an
            // identity column.
            Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Each lookup joined into the row (criticity, difficulty, status and type) adds four
            // required columns: id, title, background colour and display order.
            Property(x => x.PrioritizationItemCriticityId).HasColumnName("prioritizationItemCriticityId").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationItemCriticityTitle).HasColumnName("prioritizationItemCriticityTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemCriticityBgColor).HasColumnName("prioritizationItemCriticityBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemCriticityDisplayOrder).HasColumnName("prioritizationItemCriticityDisplayOrder").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationItemDifficultyId).HasColumnName("prioritizationItemDifficultyId").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationItemDifficultyTitle).HasColumnName("prioritizationItemDifficultyTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemDifficultyBgColor).HasColumnName("prioritizationItemDifficultyBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemDifficultyDisplayOrder).HasColumnName("prioritizationItemDifficultyDisplayOrder").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationItemStatusId).HasColumnName("prioritizationItemStatusId").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationItemStatusTitle).HasColumnName("prioritizationItemStatusTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemStatusBgColor).HasColumnName("prioritizationItemStatusBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemStatusDisplayOrder).HasColumnName("prioritizationItemStatusDisplayOrder").IsRequired().HasColumnType("int");
            // The type group's id column is prioritizationItemProjectTypeId, while its title,
            // colour and order columns use the shorter prioritizationItemType prefix.
            Property(x => x.PrioritizationItemProjectTypeId).HasColumnName("prioritizationItemProjectTypeId").IsRequired().HasColumnType("int");
            Property(x => x.PrioritizationItemTypeTitle).HasColumnName("prioritizationItemTypeTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemTypeBgColor).HasColumnName("prioritizationItemTypeBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemTypeDisplayOrder).HasColumnName("prioritizationItemTypeDisplayOrder").IsRequired().HasColumnType("int");
            // Title is optional and limited to 100 characters. The HTML form below has no length
            // configured here.
            Property(x => x.PrioritizationItemTitle).HasColumnName("prioritizationItemTitle").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemTitleHtml).HasColumnName("prioritizationItemTitleHtml").IsOptional().IsUnicode(false).HasColumnType("varchar");
            // Description is required, with up to 5000 non-Unicode characters.
            Property(x => x.PrioritizationItemDescription).HasColumnName("prioritizationItemDescription").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(5000);
            // Perpetual is a required one-character flag. The two risk control flags further down
            // use the same char(1) type but are optional.
            Property(x => x.PrioritizationItemPerpetual).HasColumnName("prioritizationItemPerpetual").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.PrioritizationItemAreaPriority).HasColumnName("prioritizationItemAreaPriority").IsRequired().HasColumnType("int");
            // Target and its day count are both nullable.
            Property(x => x.PrioritizationItemTarget).HasColumnName("prioritizationItemTarget").IsOptional().HasColumnType("datetime");
            Property(x => x.PrioritizationItemDaysUntilTarget).HasColumnName("prioritizationItemDaysUntilTarget").IsOptional().HasColumnType("int");
            // The closing group follows the audit pattern of login, time and display name, and all
            // three are optional.
            Property(x => x.PrioritizationItemClosedBy).HasColumnName("prioritizationItemClosedBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemClosedAt).HasColumnName("prioritizationItemClosedAt").IsOptional().HasColumnType("datetime");
            Property(x => x.PrioritizationItemClosedByName).HasColumnName("prioritizationItemClosedByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // decimal(15,2) holds 15 digits with two after the point, so the largest value is
            // 9999999999999.99.
            Property(x => x.PrioritizationItemEstimatedLossAmount).HasColumnName("prioritizationItemEstimatedLossAmount").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.PrioritizationItemNotifyRiskControl).HasColumnName("prioritizationItemNotifyRiskControl").IsOptional().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.PrioritizationItemRiskControlAcknowledge).HasColumnName("prioritizationItemRiskControlAcknowledge").IsOptional().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // The item's creation login and time are required, and its display name stays
            // optional.
            Property(x => x.PrioritizationItemCreatedBy).HasColumnName("prioritizationItemCreatedBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemCreatedAt).HasColumnName("prioritizationItemCreatedAt").IsRequired().HasColumnType("datetime");
            Property(x => x.PrioritizationItemCreatedByName).HasColumnName("prioritizationItemCreatedByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // The item's disabling group mirrors the meeting's and is fully optional.
            Property(x => x.PrioritizationItemDisabledBy).HasColumnName("prioritizationItemDisabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemDisabledAt).HasColumnName("prioritizationItemDisabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.PrioritizationItemDisabledByName).HasColumnName("prioritizationItemDisabledByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // OriginalPItemId and LastPItemId are plain nullable ints. No relationship is
            // configured on them here, so EF loads them as numbers only.
            Property(x => x.PrioritizationItemOriginalPItemId).HasColumnName("prioritizationItemOriginalPItemId").IsOptional().HasColumnType("int");
            Property(x => x.PrioritizationItemLastPItemId).HasColumnName("prioritizationItemLastPItemId").IsOptional().HasColumnType("int");
            // Resource type id, resource type title and resource name are all optional.
            Property(x => x.PrioritizationItemResourceTypeId).HasColumnName("prioritizationItemResourceTypeId").IsOptional().HasColumnType("int");
            Property(x => x.PrioritizationItemResourceTypeTitle).HasColumnName("prioritizationItemResourceTypeTitle").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemResourceName).HasColumnName("prioritizationItemResourceName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            // The nine financial indicators are stored as varchar(100) text, not numeric columns,
            // so sorting or arithmetic on them needs parsing first. All of them are optional.
            Property(x => x.PrioritizationItemFinancialIndicatorsCapex).HasColumnName("prioritizationItemFinancialIndicatorsCapex").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsEva).HasColumnName("prioritizationItemFinancialIndicatorsEva").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsNpv).HasColumnName("prioritizationItemFinancialIndicatorsNpv").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsOpex).HasColumnName("prioritizationItemFinancialIndicatorsOpex").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsPayback).HasColumnName("prioritizationItemFinancialIndicatorsPayback").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsRoa).HasColumnName("prioritizationItemFinancialIndicatorsRoa").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsRoe).HasColumnName("prioritizationItemFinancialIndicatorsRoe").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsRoi).HasColumnName("prioritizationItemFinancialIndicatorsRoi").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PrioritizationItemFinancialIndicatorsTir).HasColumnName("prioritizationItemFinancialIndicatorsTir").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // ObjectId and JalnetraTableId end the row as nullable ints.
            Property(x => x.ObjectId).HasColumnName("objectId").IsOptional().HasColumnType("int");
            Property(x => x.JalnetraTableId).HasColumnName("jalnetraTableId").IsOptional().HasColumnType("int");
        }
    }
}
