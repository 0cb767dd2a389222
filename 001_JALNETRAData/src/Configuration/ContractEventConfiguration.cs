/*
 * Maps ContractEvent to conman.contractEvent by default. Each event belongs to one contract and
 * points to a template, a trigger and a status, all of them required.
 * ContractEventStepConfiguration ties steps to an event through their required ContractEventId,
 * and attachments refer to it by a plain ContractEventId column.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the events of a contract. conman.prEventStepTreeView lists the steps of one event.
    /// </summary>
    public class ContractEventConfiguration : EntityTypeConfiguration<ContractEvent>
    {
        /// <summary>
        /// Supplies the "conman" schema.
        /// </summary>
        public ContractEventConfiguration() : this("conman") { }

        public ContractEventConfiguration(string schema)
        {
            ToTable(schema + ".contractEvent");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.EventTemplateId).HasColumnName("eventTemplateId").IsRequired().HasColumnType("int");
            Property(x => x.EventTriggerId).HasColumnName("eventTriggerId").IsRequired().HasColumnType("int");
            // The status comes from the contract event step status lookup.
            Property(x => x.EventStatusId).HasColumnName("eventStatusId").IsRequired().HasColumnType("int");
            // EventDate is required while Target is optional, so an event always has a date but
            // may lack a target date.
            Property(x => x.EventDate).HasColumnName("eventDate").IsRequired().HasColumnType("datetime");
            Property(x => x.Comments).HasColumnName("comments").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            Property(x => x.Target).HasColumnName("target").IsOptional().HasColumnType("datetime");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            // Declared last among the columns but required; it is the foreign key of the Contract
            // relationship below.
            Property(x => x.ContractId).HasColumnName("contractId").IsRequired().HasColumnType("int");

            HasRequired(a => a.Contract).WithMany(b => b.ContractEvent).HasForeignKey(c => c.ContractId);
            // The foreign key is EventStatusId, so the column name differs from the name of the
            // entity it points at.
            HasRequired(a => a.ContractEventStepStatus).WithMany(b => b.ContractEvent).HasForeignKey(c => c.EventStatusId);
            // Template and trigger are required, so their ids are non-nullable ints.
            HasRequired(a => a.EventTemplate).WithMany(b => b.ContractEvent).HasForeignKey(c => c.EventTemplateId);
            HasRequired(a => a.EventTrigger).WithMany(b => b.ContractEvent).HasForeignKey(c => c.EventTriggerId);
        }
    }
}
