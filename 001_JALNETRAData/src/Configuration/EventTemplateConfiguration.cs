/*
 * Maps EventTemplate onto the eventTemplate table in the conman schema by default. Besides its
 * scalar columns, it ties each template to one ContractType and one Instance through required
 * foreign keys. Each step template then points back to a template through the mapping in
 * EventStepTemplateConfiguration.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps event templates per instance and contract type.
    /// </summary>
    public class EventTemplateConfiguration : EntityTypeConfiguration<EventTemplate>
    {
        public EventTemplateConfiguration() : this("conman") { }

        public EventTemplateConfiguration(string schema)
        {
            ToTable(schema + ".eventTemplate");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // InstanceId and ContractTypeId are required ints, each backing one of the
            // relationships at the end of this constructor.
            Property(x => x.InstanceId).HasColumnName("instanceId").IsRequired().HasColumnType("int");
            Property(x => x.ContractTypeId).HasColumnName("contractTypeId").IsRequired().HasColumnType("int");
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Unlike the lookups, the description here is optional, so a template can be saved
            // without one.
            Property(x => x.Description).HasColumnName("description").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The property and column are CreationAt and creationAt, not the CreatedAt used by the
            // other tables, so code reading creation times must use this name here.
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Required, so a template cannot be saved without a contract type.
            // ContractType.EventTemplate lists the templates of each type.
            HasRequired(a => a.ContractType).WithMany(b => b.EventTemplate).HasForeignKey(c => c.ContractTypeId);
            // Required as well. Instance.EventTemplate collects the templates that belong to an
            // instance.
            HasRequired(a => a.Instance).WithMany(b => b.EventTemplate).HasForeignKey(c => c.InstanceId);
        }
    }
}
