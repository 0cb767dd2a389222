/*
 * Maps PrioritizationItemAction to the prioritizationItemAction table, giving each column its SQL
 * name, type and nullability. It ties every action to one parent prioritization item through a
 * required foreign key. The schema argument prefixes the table name, and the parameterless
 * constructor uses "demand".
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq.Expressions;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemActionConfiguration : EntityTypeConfiguration<PrioritizationItemAction>
    {
        public PrioritizationItemActionConfiguration() : this("demand") {}

        public PrioritizationItemActionConfiguration(string schema)
        {
            ToTable(schema + ".prioritizationItemAction");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").HasColumnType(@"int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PrioritizationItemId).HasColumnName(@"prioritizationItemId").HasColumnType(@"int").IsRequired();
            // Description is required but has no maximum length configured, unlike the
            // 100-character audit columns below.
            Property(x => x.Description).HasColumnName(@"description").HasColumnType(@"varchar").IsRequired().IsUnicode(false);
            Property(x => x.Target).HasColumnName(@"target").HasColumnType(@"datetime").IsOptional();
            // IsOfficial is stored as a fixed-length, one-character char column rather than as a
            // bool.
            Property(x => x.IsOfficial).HasColumnName(@"isOfficial").HasColumnType(@"char").IsRequired().IsUnicode(false).HasMaxLength(1).IsFixedLength();
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").HasColumnType(@"varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            // This table's creation column is named creationAt, not createdAt as in the other two
            // prioritization tables, so SQL written against those tables must use this name here.
            Property(x => x.CreationAt).HasColumnName(@"creationAt").HasColumnType(@"datetime").IsRequired();
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").HasColumnType(@"datetime").IsOptional();
            // Because the parent is required, PrioritizationItemId can never be null. The item's
            // PrioritizationItemAction collection is the other side of this same relationship.
            HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemAction).HasForeignKey(c => c.PrioritizationItemId); //FK_prioritizationItemAction_prioritizationItem
        }
    }

}
