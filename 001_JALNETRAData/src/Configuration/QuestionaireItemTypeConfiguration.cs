/*
 * Configures Entity Framework's mapping of item types to core.questionaireItemType: a generated
 * int id, a required name, an optional purpose, the one-character active flag, and who created or
 * disabled the row and when. The type declares no relationship of its own, so any link from
 * questionnaire items must be configured on the item side.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the lookup of questionnaire field kinds, referenced by questionaireItem.
    /// </summary>
    public class QuestionaireItemTypeConfiguration : EntityTypeConfiguration<QuestionaireItemType>
    {
        public QuestionaireItemTypeConfiguration() : this("core") { }

        public QuestionaireItemTypeConfiguration(string schema)
        {
            ToTable(schema + ".questionaireItemType");
            HasKey(x => x.Id);

            // The id is database-generated, so a new type gets its id only after saving.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            // A fixed single character, not a bit column; the mapping does not restrict which
            // character is stored.
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
