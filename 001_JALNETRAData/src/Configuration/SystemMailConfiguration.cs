using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the queue of outgoing mail; sendedAt stays null until the message is sent.
    /// </summary>
    public class SystemMailConfiguration : EntityTypeConfiguration<SystemMail>
    {
        public SystemMailConfiguration() : this("core") { }

        public SystemMailConfiguration(string schema)
        {
            ToTable(schema + ".systemMail");
            // The key is IdSystemMail, not Id, so EF cannot find it by convention.
            HasKey(x => x.IdSystemMail);

            Property(x => x.IdSystemMail).HasColumnName("idSystemMail").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Recipients).HasColumnName("recipients").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            Property(x => x.SubjectText).HasColumnName("subjectText").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            Property(x => x.Body).HasColumnName("body").IsRequired().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.SendedAt).HasColumnName("sendedAt").IsOptional().HasColumnType("datetime");
        }
    }
}
