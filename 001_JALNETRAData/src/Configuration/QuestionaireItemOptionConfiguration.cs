/*
 * Configures how Entity Framework stores item options in core.questionaireItemOption: a
 * database-generated id, the owning item's id, the displayed name and stored value, optional HTML,
 * a sort position, an active flag and creation and disable stamps. The closing relationship makes
 * every option belong to exactly one questionnaire item, which lists its options through
 * QuestionaireItemOption.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the selectable choices of a questionnaire item.
    /// </summary>
    public class QuestionaireItemOptionConfiguration : EntityTypeConfiguration<QuestionaireItemOption>
    {
        public QuestionaireItemOptionConfiguration() : this("core") { }

        public QuestionaireItemOptionConfiguration(string schema)
        {
            ToTable(schema + ".questionaireItemOption");
            HasKey(x => x.Id);

            // Identity: the database assigns the id on insert and Entity Framework reads it back
            // after saving, so a value set beforehand is not stored.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.QuestionaireItemId).HasColumnName("questionaireItemId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Same width as an answer's value, which a chosen option is stored as.
            Property(x => x.Value).HasColumnName("value").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.HtmlCode).HasColumnName("htmlCode").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(6000);
            // This is only a required int; nothing in this mapping keeps display orders unique
            // within an item.
            Property(x => x.DisplayOrder).HasColumnName("displayOrder").IsRequired().HasColumnType("int");
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Required relationship: QuestionaireItemId cannot be null and identifies the owning
            // item.
            HasRequired(a => a.QuestionaireItem).WithMany(b => b.QuestionaireItemOption).HasForeignKey(c => c.QuestionaireItemId);
        }
    }
}
