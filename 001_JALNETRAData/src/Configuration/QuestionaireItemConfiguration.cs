/*
 * Maps QuestionaireItem rows, the individual entries of a questionnaire, for Entity Framework 6,
 * and wires each one to its Questionaire and to a QuestionaireItemType. Both relationships are
 * required, and each parent lists its items through a QuestionaireItem collection. Answers stored
 * through the answer mapping reference these rows by id.
 */
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class QuestionaireItemConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<QuestionaireItem>
    {
        public QuestionaireItemConfiguration()
            : this("core")
        {
        }

        public QuestionaireItemConfiguration(string schema)
        {
            ToTable(schema + ".questionaireItem");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // Both ids are non-nullable, which is what makes the two relationships at the end
            // required.
            Property(x => x.QuestionaireId).HasColumnName(@"questionaireId").IsRequired().HasColumnType("int");
            Property(x => x.QuestionaireItemTypeId).HasColumnName(@"questionaireItemTypeId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName(@"name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Value and DefaultVal are optional strings of up to 1000 characters each.
            Property(x => x.Value).HasColumnName(@"value").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            Property(x => x.DefaultVal).HasColumnName(@"defaultVal").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            // DataType and DataLenght are nullable ints, and this mapping gives no meaning or
            // range to either.
            Property(x => x.DataType).HasColumnName(@"dataType").IsOptional().HasColumnType("int");
            Property(x => x.DataLenght).HasColumnName(@"dataLenght").IsOptional().HasColumnType("int");
            // Required and Validate are one-character fixed flags, and their allowed values are
            // not restricted here.
            Property(x => x.Required).HasColumnName(@"required").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            Property(x => x.Validate).HasColumnName(@"validate").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            // HtmlCode holds up to 6000 non-Unicode characters, so markup with characters outside
            // the database code page cannot be stored as written.
            Property(x => x.HtmlCode).HasColumnName(@"htmlCode").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(6000);
            Property(x => x.DisplayOrder).HasColumnName(@"displayOrder").IsRequired().HasColumnType("int");
            Property(x => x.Active).HasColumnName(@"active").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            // An item's DataSource allows 300 characters, while the questionnaire's allows 1000.
            Property(x => x.DataSource).HasColumnName(@"dataSource").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(300);
            Property(x => x.DbQuery).HasColumnName(@"dbQuery").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(6000);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName(@"creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").IsOptional().HasColumnType("datetime");            // Foreign keys
            // Every item must reference a questionnaire, and Questionaire.QuestionaireItem lists
            // the items of one questionnaire.
            HasRequired(a => a.Questionaire).WithMany(b => b.QuestionaireItem).HasForeignKey(c => c.QuestionaireId); // FK_QUESTIONAIRE_ITEM_QUESTIONAIRE_ID
            // Every item also needs a type, and the type's QuestionaireItem collection lists all
            // items of that type.
            HasRequired(a => a.QuestionaireItemType).WithMany(b => b.QuestionaireItem).HasForeignKey(c => c.QuestionaireItemTypeId); // FK_QUESTIONAIRE_ITEM_TYPE_ID
        }
    }
}
