/*
 * Maps PrioritizationItem to the prioritizationItem table, covering columns, types and lengths and
 * the identity key. It also configures seven one-to-many relationships and a many-to-many link to
 * Questionaire through a join table. Required foreign keys tie each item to the row named by
 * PrioritizationId and to its criticity, difficulty, status and type rows. OriginalPItemId and
 * LastPItemId are optional links. The schema argument prefixes only the main table name.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq.Expressions;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemConfiguration : EntityTypeConfiguration<PrioritizationItem>
    {
        public PrioritizationItemConfiguration() : this("demand") {}

        public PrioritizationItemConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItem");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").HasColumnType(@"int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PrioritizationId).HasColumnName(@"prioritizationId").HasColumnType(@"int").IsRequired();
            Property(x => x.ProjectCriticityId).HasColumnName(@"projectCriticityId").HasColumnType(@"int").IsRequired();
            Property(x => x.ProjectDifficultyId).HasColumnName(@"projectDifficultyId").HasColumnType(@"int").IsRequired();
            Property(x => x.ProjectStatusId).HasColumnName(@"projectStatusId").HasColumnType(@"int").IsRequired();
            Property(x => x.ProjectTypeId).HasColumnName(@"projectTypeId").HasColumnType(@"int").IsRequired();
            // Title is optional while Description is required, so an item may have no title but
            // must have a description of up to 5000 characters.
            Property(x => x.Title).HasColumnName(@"title").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.Description).HasColumnName(@"description").HasColumnType(@"varchar").IsRequired().IsUnicode(false).HasMaxLength(5000);
            // Perpetual is a required fixed one-character char column, so it always holds exactly
            // one character rather than a bool.
            Property(x => x.Perpetual).HasColumnName(@"perpetual").HasColumnType(@"char").IsRequired().IsUnicode(false).HasMaxLength(1).IsFixedLength();
            // AreaPriority is a required int, and no range or uniqueness constraint is configured
            // for it here.
            Property(x => x.AreaPriority).HasColumnName(@"areaPriority").HasColumnType(@"int").IsRequired();
            Property(x => x.Target).HasColumnName(@"target").HasColumnType(@"datetime").IsOptional();
            Property(x => x.ClosedBy).HasColumnName(@"closedBy").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.ClosedDate).HasColumnName(@"closedDate").HasColumnType(@"datetime").IsOptional();
            // decimal(15,2) keeps 13 digits before the point and 2 after, so the largest storable
            // amount is 9999999999999.99.
            Property(x => x.EstimatedLossAmount).HasColumnName(@"estimatedLossAmount").HasColumnType(@"decimal").IsRequired().HasPrecision(15,2);
            // The two risk-control flags are nullable single-character columns, so a null stays
            // distinct from any stored flag value.
            Property(x => x.NotifyRiskControl).HasColumnName(@"notifyRiskControl").HasColumnType(@"char").IsOptional().IsUnicode(false).HasMaxLength(1).IsFixedLength();
            Property(x => x.RiskControlAcknowledge).HasColumnName(@"riskControlAcknowledge").HasColumnType(@"char").IsOptional().IsUnicode(false).HasMaxLength(1).IsFixedLength();
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").HasColumnType(@"varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName(@"createdAt").HasColumnType(@"datetime").IsRequired();
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").HasColumnType(@"datetime").IsOptional();
            // Both ids are nullable. A null means the matching optional relationship below is not
            // set.
            Property(x => x.OriginalPItemId).HasColumnName(@"originalPItemId").HasColumnType(@"int").IsOptional();
            Property(x => x.LastPItemId).HasColumnName(@"lastPItemId").HasColumnType(@"int").IsOptional();
            // Several relationships here use integer keys, so each one names its navigation, its
            // inverse collection and its foreign key explicitly. This keeps EF from having to
            // match LastPItemId, OriginalPItemId and PrioritizationId to collections by its naming
            // conventions.
            HasOptional(a => a.Prioritization_LastPItemId).WithMany(b => b.PrioritizationItem_LastPItemId).HasForeignKey(c => c.LastPItemId); //FK_PItemCP
            HasOptional(a => a.Prioritization_OriginalPItemId).WithMany(b => b.PrioritizationItem_OriginalPItemId).HasForeignKey(c => c.OriginalPItemId); //FK_PItemC
            HasRequired(a => a.Prioritization_PrioritizationId).WithMany(b => b.PrioritizationItem_PrioritizationId).HasForeignKey(c => c.PrioritizationId); //FK_prioritizationItem_prioritization
            // Each of the four lookup relationships is required, so every item must reference an
            // existing criticity, difficulty, status and type row.
            HasRequired(a => a.ProjectCriticity).WithMany(b => b.PrioritizationItem).HasForeignKey(c => c.ProjectCriticityId); //FK_prioritizationItem_projectImpact
            HasRequired(a => a.ProjectDifficulty).WithMany(b => b.PrioritizationItem).HasForeignKey(c => c.ProjectDifficultyId); //FK_prioritizationItem_probabilityRisk
            HasRequired(a => a.ProjectStatus).WithMany(b => b.PrioritizationItem).HasForeignKey(c => c.ProjectStatusId); //FK_prioritizationItem_projectStatus
            HasRequired(a => a.ProjectType).WithMany(b => b.PrioritizationItem).HasForeignKey(c => c.ProjectTypeId); //FK_prioritizationItem_projectType

            // Many to Many PrioritizationItem<->Questionaire
            HasMany(t => t.Questionaire)
                .WithMany(t => t.PrioritizationItem)
                .Map(m =>
                {
                    // The join table has no entity class of its own. EF inserts and deletes its
                    // rows when items are added to or removed from the Questionaire or
                    // PrioritizationItem collections. Its schema is written out as "demand" here
                    // instead of coming from the constructor argument, so passing a different
                    // schema moves only the main table.
                    m.ToTable("prioritizationItemQuestionaire", "demand");
                    // The left key holds this item's id and the right key the Questionaire's id.
                    // For example, a row (7, 3) links item 7 to Questionaire 3.
                    m.MapLeftKey("prioritizationItemId");
                    m.MapRightKey("questionaireId");
                });

        }
    }

}
