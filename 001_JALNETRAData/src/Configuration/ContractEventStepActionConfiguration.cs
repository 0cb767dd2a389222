/*
 * Maps ContractEventStepAction to conman.contractEventStepAction by default. Each action belongs
 * to one required step and carries a description, an optional outstanding note and target date, a
 * char(1) official flag and audit columns.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps follow-up actions of a contract event step, laid out like
    /// demand.prioritizationItemAction.
    /// </summary>
    public class ContractEventStepActionConfiguration : EntityTypeConfiguration<ContractEventStepAction>
    {
        /// <summary>
        /// Supplies the "conman" schema.
        /// </summary>
        public ContractEventStepActionConfiguration() : this("conman") { }

        public ContractEventStepActionConfiguration(string schema)
        {
            ToTable(schema + ".contractEventStepAction");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ContractEventStepId).HasColumnName("contractEventStepId").IsRequired().HasColumnType("int");
            // A required varchar with no length limit set here; Outstanding below is its optional
            // counterpart.
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.Outstanding).HasColumnName("outstanding").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.Target).HasColumnName("target").IsOptional().HasColumnType("datetime");
            // A required single-character flag, stored fixed-length.
            Property(x => x.IsOfficial).HasColumnName("isOfficial").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The creation timestamp is named CreationAt, with column creationAt, where the
            // sibling tables use createdAt.
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // The inverse collection is spelled ContracEventStepAction on ContractEventStep.
            HasRequired(a => a.ContractEventStep).WithMany(b => b.ContracEventStepAction).HasForeignKey(c => c.ContractEventStepId);
        }
    }
}
