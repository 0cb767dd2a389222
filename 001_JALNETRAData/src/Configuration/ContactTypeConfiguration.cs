/*
 * Maps ContactType to legacy.contactType by default as a plain three-column lookup with a
 * database-generated id and no relationships configured here.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the contact type lookup shared by area and supplier contact devices.
    /// </summary>
    public class ContactTypeConfiguration : EntityTypeConfiguration<ContactType>
    {
        /// <summary>
        /// Uses the "legacy" schema rather than "domain", unlike the status lookups.
        /// </summary>
        public ContactTypeConfiguration() : this("legacy") { }

        public ContactTypeConfiguration(string schema)
        {
            ToTable(schema + ".contactType");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Description is required and limited to 500 characters, shorter than the 4000 used by
            // the domain lookups.
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
        }
    }
}
