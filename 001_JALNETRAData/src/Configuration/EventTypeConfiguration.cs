/*
 * Maps EventType onto the eventType table, in the audit schema by default. It configures only an
 * identity key, a name of up to 100 characters and a description of up to 500. There are no active
 * or audit columns and no relationships.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the categories of audit trail entries, referenced by audit.auditTrail.eventType.
    /// </summary>
    public class EventTypeConfiguration : EntityTypeConfiguration<EventType>
    {
        public EventTypeConfiguration() : this("audit") { }

        public EventTypeConfiguration(string schema)
        {
            ToTable(schema + ".eventType");
            HasKey(x => x.Id);

            // Identity, so the database numbers new entries.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
        }
    }
}
