using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the users to warn when a contract event step is late.
    /// </summary>
    public class EventStepWarnWhenDelayedConfiguration : EntityTypeConfiguration<EventStepWarnWhenDelayed>
    {
        public EventStepWarnWhenDelayedConfiguration() : this("conman") { }

        public EventStepWarnWhenDelayedConfiguration(string schema)
        {
            ToTable(schema + ".eventStepWarnWhenDelayed");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.EventStepId).HasColumnName("eventStepId").IsRequired().HasColumnType("int");
            // A user id with no navigation here.
            Property(x => x.ResourceId).HasColumnName("resourceId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            // EventStepId does not follow EF's naming convention for the ContractEventStep key.
            HasRequired(a => a.ContractEventStep).WithMany(b => b.EventStepWarnWhenDelayed).HasForeignKey(c => c.EventStepId);
        }
    }
}
