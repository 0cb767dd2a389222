/*
 * Maps ProjectTemplate to project.projectTemplate. A template is a titled outline that must belong
 * to an instance and may have a project type, and it carries a description, working hours per day
 * and audit columns.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps reusable project outlines; their steps are in projectStepTemplate.
    /// </summary>
    public class ProjectTemplateConfiguration : EntityTypeConfiguration<ProjectTemplate>
    {
        public ProjectTemplateConfiguration() : this("project") { }

        public ProjectTemplateConfiguration(string schema)
        {
            ToTable(schema + ".projectTemplate");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // InstanceId is required while ProjectTypeId is nullable, which matches the
            // HasRequired and HasOptional links below.
            Property(x => x.InstanceId).HasColumnName("instanceId").IsRequired().HasColumnType("int");
            Property(x => x.ProjectTypeId).HasColumnName("projectTypeId").IsOptional().HasColumnType("int");
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // HoursByDay is a required int, so a fractional day length such as 7.5 hours cannot be
            // stored.
            Property(x => x.HoursByDay).HasColumnName("hoursByDay").IsRequired().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Every template needs an existing instance, and that instance lists its templates in
            // ProjectTemplate.
            HasRequired(a => a.Instance).WithMany(b => b.ProjectTemplate).HasForeignKey(c => c.InstanceId);
            // A null ProjectTypeId leaves the template without a type; when it is set, it must
            // match an existing type.
            HasOptional(a => a.ProjectType).WithMany(b => b.ProjectTemplate).HasForeignKey(c => c.ProjectTypeId);
        }
    }
}
