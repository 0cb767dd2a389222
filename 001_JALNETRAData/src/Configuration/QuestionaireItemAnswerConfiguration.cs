/*
 * Maps QuestionaireItemAnswer rows, each holding one answer value for an object, and wires three
 * relationships: to the answered QuestionaireItem, to a JalnetraTable and optionally to an
 * Instance. Each related entity lists its answers through a QuestionaireItemAnswer collection, so
 * answers can be reached from an item, a table or an instance.
 */
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps stored answers to the questionaireItemAnswer table, defaulting to the "core" schema;
    /// each answer belongs to one item and one JALNETRA table and may have an instance.
    /// </summary>
    public class QuestionaireItemAnswerConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<QuestionaireItemAnswer>
    {
        public QuestionaireItemAnswerConfiguration()
            : this("core")
        {
        }

        public QuestionaireItemAnswerConfiguration(string schema)
        {
            ToTable(schema + ".questionaireItemAnswer");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // These are non-nullable ints, so every answer carries an item id and a table id,
            // matching the required relationships below.
            Property(x => x.QuestionaireItemId).HasColumnName(@"questionaireItemId").IsRequired().HasColumnType("int");
            Property(x => x.JalnetraTableId).HasColumnName(@"jalnetraTableId").IsRequired().HasColumnType("int");
            Property(x => x.InstanceId).HasColumnName(@"instanceId").IsOptional().HasColumnType("int");
            // objectId is required but has no relationship configured here, so EF treats it as a
            // plain number.
            Property(x => x.ObjectId).HasColumnName(@"objectId").IsRequired().HasColumnType("int");
            // Answers are capped at 100 non-Unicode characters, while an item's own Value column
            // allows 1000.
            Property(x => x.Value).HasColumnName(@"value").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName(@"creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The disable columns are optional, so an answer can be stored with both left null.
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").IsOptional().HasColumnType("datetime");
            // Foreign keys
            HasOptional(a => a.Instance).WithMany(b => b.QuestionaireItemAnswer).HasForeignKey(c => c.InstanceId); // FK_QUESTIONAIRE_INSTANCE_ANSWER_INSTANCE_ID
            HasRequired(a => a.JalnetraTable).WithMany(b => b.QuestionaireItemAnswer).HasForeignKey(c => c.JalnetraTableId); // FK_QUESTIONAIRE_INSTANCE_ANSWER_TABLE_ID
            HasRequired(a => a.QuestionaireItem).WithMany(b => b.QuestionaireItemAnswer).HasForeignKey(c => c.QuestionaireItemId); // FK_QUESTIONAIRE_INSTANCE_ANSWER_ITEM_ID
        }
    }
}
