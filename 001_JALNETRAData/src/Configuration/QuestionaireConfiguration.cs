/*
 * Maps Questionaire rows for Entity Framework 6 and wires both of its relationships. Loading a
 * questionnaire can then reach its JalnetraTable and Instance, and those entities can list their
 * questionnaires through their Questionaire collections. The parameterless constructor forwards to
 * the schema constructor, which sets the table name, key and every column, then the two foreign
 * keys.
 */
using JALNETRA.Domain.Entities;
namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps Questionaire to the questionaire table, defaulting to the "core" schema, with links to
    /// an JALNETRA table and an optional instance.
    /// </summary>
    public class QuestionaireConfiguration : System.Data.Entity.ModelConfiguration.EntityTypeConfiguration<Questionaire>
    {
        public QuestionaireConfiguration()
            : this("core")
        {
        }

        public QuestionaireConfiguration(string schema)
        {
            ToTable(schema + ".questionaire");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // jalnetraTableId is a non-nullable int, which is what makes the relationship declared
            // below required.
            Property(x => x.JalnetraTableId).HasColumnName(@"jalnetraTableId").IsRequired().HasColumnType("int");
            // instanceId is nullable, so a questionnaire can exist without an instance; the
            // optional relationship below uses it.
            Property(x => x.InstanceId).HasColumnName(@"instanceId").IsOptional().HasColumnType("int");
            // IsUserCustom and Active are single fixed characters used as flags, and no allowed
            // values are enforced here.
            Property(x => x.IsUserCustom).HasColumnName(@"isUserCustom").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            Property(x => x.Name).HasColumnName(@"name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName(@"purpose").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(2000);
            Property(x => x.Active).HasColumnName(@"active").IsRequired().IsUnicode(false).IsFixedLength().HasColumnType("char").HasMaxLength(1);
            Property(x => x.Columns).HasColumnName(@"columns").IsRequired().HasColumnType("int");
            Property(x => x.DataSource).HasColumnName(@"dataSource").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            // The query text is stored as plain non-Unicode data up to 6000 characters; nothing in
            // this mapping runs or checks it.
            Property(x => x.DbQuery).HasColumnName(@"dbQuery").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(6000);
            // OwnerId is a required string with no relationship configured, so EF does not tie it
            // to any other table.
            Property(x => x.OwnerId).HasColumnName(@"ownerId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName(@"creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").IsOptional().HasColumnType("datetime");
            // Foreign keys
            HasOptional(a => a.Instance).WithMany(b => b.Questionaire).HasForeignKey(c => c.InstanceId); // FK_QUESTIONAIRE_INSTANCE_ID
            // Required relationship: every questionnaire must point to an existing JalnetraTable row,
            // through the non-nullable jalnetraTableId.
            HasRequired(a => a.JalnetraTable).WithMany(b => b.Questionaire).HasForeignKey(c => c.JalnetraTableId); // FK_QUESTIONAIRE_TABLE_ID
        }
    }
}
