using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the resources assigned to a contract event step.
    /// </summary>
    public class EventStepResourceConfiguration : EntityTypeConfiguration<EventStepResource>
    {
        public EventStepResourceConfiguration() : this("conman") { }

        public EventStepResourceConfiguration(string schema)
        {
            ToTable(schema + ".eventStepResource");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.EventStepId).HasColumnName("eventStepId").IsRequired().HasColumnType("int");
            // A user id with no navigation here.
            Property(x => x.ResourceId).HasColumnName("resourceId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            // EventStepId does not follow EF's naming convention for the ContractEventStep key.
            HasRequired(a => a.ContractEventStep).WithMany(b => b.EventStepResource).HasForeignKey(c => c.EventStepId);
        }
    }
}
