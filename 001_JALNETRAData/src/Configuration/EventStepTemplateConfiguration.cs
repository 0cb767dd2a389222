/*
 * Maps EventStepTemplate, one step inside an event template, onto the eventStepTemplate table in
 * the conman schema by default. Besides scalar columns, it wires three relationships. An optional
 * link to a parent step through ParentId lets steps nest into a tree. Required links go to the
 * owning EventTemplate and to a ContractEventStepStatus. Each foreign key is first declared as a
 * column and then named in HasForeignKey, so the relationship uses that column and Entity
 * Framework adds no extra one.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the step tree of an event template. conman.prEventStepTemplateTreeView lists the steps
    /// of one template.
    /// </summary>
    public class EventStepTemplateConfiguration : EntityTypeConfiguration<EventStepTemplate>
    {
        public EventStepTemplateConfiguration() : this("conman") { }

        public EventStepTemplateConfiguration(string schema)
        {
            ToTable(schema + ".eventStepTemplate");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // A nullable int, so a top-level step has no parent. This column backs the
            // self-reference configured below.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.EventTemplateId).HasColumnName("eventTemplateId").IsRequired().HasColumnType("int");
            Property(x => x.EventStepStatusId).HasColumnName("eventStepStatusId").IsRequired().HasColumnType("int");
            // A required fixed char(1), so every step must carry exactly one character for its
            // type.
            Property(x => x.StepType).HasColumnName("stepType").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // A max length of 2147483647 matches the size limit of the text type, so Entity
            // Framework places no shorter cap on notes.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.DaysToFinish).HasColumnName("daysToFinish").IsRequired().HasColumnType("int");
            // Target is nullable while DaysToFinish is required, so a step always has a duration
            // but may lack a fixed date.
            Property(x => x.Target).HasColumnName("target").IsOptional().HasColumnType("datetime");
            // StepOrder is required, so each step must be saved with its position among its
            // siblings.
            Property(x => x.StepOrder).HasColumnName("stepOrder").IsRequired().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Self-reference through ParentId: EventStepTemplate1 is the parent, EventStepTemplate2
            // the children.
            HasOptional(a => a.EventStepTemplate1).WithMany(b => b.EventStepTemplate2).HasForeignKey(c => c.ParentId);
            // Required, so a step cannot be saved without its EventTemplate. The template's
            // EventStepTemplate collection lists its steps.
            HasRequired(a => a.EventTemplate).WithMany(b => b.EventStepTemplate).HasForeignKey(c => c.EventTemplateId);
            // The navigation is named ContractEventStepStatus but maps through the
            // EventStepStatusId column, so the two names differ.
            HasRequired(a => a.ContractEventStepStatus).WithMany(b => b.EventStepTemplate).HasForeignKey(c => c.EventStepStatusId);
        }
    }
}
