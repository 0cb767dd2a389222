/*
 * Maps meeting participants in the demand schema. Each row ties together a company by tax id, a
 * system user by string id and a prioritization by int id. All three must exist, and the caller
 * supplies every one of them.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the participants of a prioritization meeting. The three ids form the key.
    /// </summary>
    public class ParticipantConfiguration : EntityTypeConfiguration<Participant>
    {
        public ParticipantConfiguration() : this("demand") { }

        public ParticipantConfiguration(string schema)
        {
            ToTable(schema + ".participant");
            // Because all three ids form the key, the same user can appear for one prioritization
            // under different tax ids, but not twice under the same one.
            HasKey(x => new { x.TaxId, x.SystemUserid, x.PrioritizationId });

            Property(x => x.TaxId).HasColumnName("taxId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // Column keeps the lower-case i of the property.
            Property(x => x.SystemUserid).HasColumnName("systemUserid").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.PrioritizationId).HasColumnName("prioritizationId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);

            HasRequired(a => a.Company).WithMany(b => b.Participant).HasForeignKey(c => c.TaxId);
            HasRequired(a => a.Prioritization).WithMany(b => b.Participant).HasForeignKey(c => c.PrioritizationId);
            HasRequired(a => a.SystemUser).WithMany(b => b.Participant).HasForeignKey(c => c.SystemUserid);
        }
    }
}
