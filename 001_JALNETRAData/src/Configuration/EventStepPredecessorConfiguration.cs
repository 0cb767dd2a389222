using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the dependencies between the steps of a contract event.
    /// </summary>
    public class EventStepPredecessorConfiguration : EntityTypeConfiguration<EventStepPredecessor>
    {
        public EventStepPredecessorConfiguration() : this("conman") { }

        public EventStepPredecessorConfiguration(string schema)
        {
            ToTable(schema + ".eventStepPredecessor");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.EventStepId).HasColumnName("eventStepId").IsRequired().HasColumnType("int");
            // The predecessor step is reached by id alone; it has no navigation.
            Property(x => x.EventStepPredecessorId).HasColumnName("eventStepPredecessorId").IsRequired().HasColumnType("int");
            Property(x => x.Rationale).HasColumnName("rationale").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            // EventStepId does not follow EF's naming convention for the ContractEventStep key.
            HasRequired(a => a.ContractEventStep).WithMany(b => b.EventStepPredecessor).HasForeignKey(c => c.EventStepId);
        }
    }
}
