/*
 * Configures Entity Framework's mapping of the audit entity: the constructors choose a schema and
 * build the table name from it, declare a two-part key, set each column's name, SQL type, width
 * and nullability, and finally tie each audit row to its questionnaire item. Nothing here writes
 * audit rows, so whatever code creates them must supply both the id and the change time itself,
 * since neither is generated.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps audit copies of questionnaire answers: the answer's columns plus who changed it and
    /// when.
    /// </summary>
    public class QuestionaireItemAnswerAuditConfiguration : EntityTypeConfiguration<QuestionaireItemAnswerAudit>
    {
        /// <summary>
        /// Chains to the schema constructor with "core", so the table becomes
        /// core.questionaireItemAnswerAudit; passing another schema only changes the part before
        /// the dot.
        /// </summary>
        public QuestionaireItemAnswerAuditConfiguration() : this("core") { }

        public QuestionaireItemAnswerAuditConfiguration(string schema)
        {
            ToTable(schema + ".questionaireItemAnswerAudit");
            // One answer can be audited many times, so its Id alone would repeat; the change time
            // completes the key.
            HasKey(x => new { x.Id, x.LastModifiedAt });

            Property(x => x.LastModifiedBy).HasColumnName("lastModifiedBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The application must set this before saving because it is part of the key; a second
            // audit of the same answer with the same stored time would clash with the first.
            Property(x => x.LastModifiedAt).HasColumnName("lastModifiedAt").IsRequired().HasColumnType("datetime").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // The audited answer's id, copied, not generated.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.QuestionaireItemId).HasColumnName("questionaireItemId").IsRequired().HasColumnType("int");
            Property(x => x.JalnetraTableId).HasColumnName("jalnetraTableId").IsRequired().HasColumnType("int");
            // InstanceId is the only optional id column; the other int columns are NOT NULL and
            // must carry a value.
            Property(x => x.InstanceId).HasColumnName("instanceId").IsOptional().HasColumnType("int");
            Property(x => x.ObjectId).HasColumnName("objectId").IsRequired().HasColumnType("int");
            Property(x => x.Value).HasColumnName("value").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            HasRequired(a => a.QuestionaireItem).WithMany(b => b.QuestionaireItemAnswerAudit).HasForeignKey(c => c.QuestionaireItemId);
        }
    }
}
