/*
 * Maps ProjectStepTrigger to a projectStepTrigger table with a key and plain columns only. Its
 * default schema is "domain" rather than "project", and this class configures no relationships.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class ProjectStepTriggerConfiguration : EntityTypeConfiguration<ProjectStepTrigger>
    {
        /// <summary>
        /// Unlike the other step configurations here, the default schema is "domain".
        /// </summary>
        public ProjectStepTriggerConfiguration() : this("domain")
        {
        }

        public ProjectStepTriggerConfiguration(string schema)
        {
            //Table
            ToTable(schema + ".projectStepTrigger");
            HasKey(x => x.Id);

            //Coluns
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Here the creation timestamp column is named createdAt, and both it and createdBy are
            // required, while the disabled pair may be null.
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
        }
    }
}
