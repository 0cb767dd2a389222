/*
 * Maps ContractEventStep to conman.contractEventStep by default. Each step belongs to one event,
 * has one status and may point to a parent step, which turns an event's steps into a tree.
 * StepOrder gives every step a required order value.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the step tree of a contract event.
    /// </summary>
    public class ContractEventStepConfiguration : EntityTypeConfiguration<ContractEventStep>
    {
        /// <summary>
        /// Supplies the "conman" schema.
        /// </summary>
        public ContractEventStepConfiguration() : this("conman") { }

        public ContractEventStepConfiguration(string schema)
        {
            ToTable(schema + ".contractEventStep");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ContractEventId).HasColumnName("contractEventId").IsRequired().HasColumnType("int");
            // Null for a top-level step of the event; otherwise it holds the id of the parent
            // step.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.EventStepStatusId).HasColumnName("eventStepStatusId").IsRequired().HasColumnType("int");
            // A required single character, stored as fixed-length char(1).
            Property(x => x.StepType).HasColumnName("stepType").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Uses the legacy text type with a maximum length of 2147483647, which is
            // int.MaxValue.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.Target).HasColumnName("target").IsOptional().HasColumnType("datetime");
            // Required, so every step carries an order value.
            Property(x => x.StepOrder).HasColumnName("stepOrder").IsRequired().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Required: a step cannot be saved without an event id.
            HasRequired(a => a.ContractEvent).WithMany(b => b.ContractEventStep).HasForeignKey(c => c.ContractEventId);
            // Self-reference through ParentId: ContractEventStep1 is the parent, ContractEventStep2
            // the children.
            HasOptional(a => a.ContractEventStep1).WithMany(b => b.ContractEventStep2).HasForeignKey(c => c.ParentId);
            // EventStepStatusId points at the same status lookup that ContractEvent uses through
            // EventStatusId.
            HasRequired(a => a.ContractEventStepStatus).WithMany(b => b.ContractEventStep).HasForeignKey(c => c.EventStepStatusId);
        }
    }
}
