/*
 * Maps ProjectTemplateVitalStep to project.projectTemplateVitalStep. Each row is a step with a
 * status, type, name, notes, flags, estimated work in a time unit and in hours, estimated cost in
 * a currency, two required sort keys and audit columns. Unlike projectStep, it has no project
 * link, no realized work or cost, no percentages and no cost-calculation method.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the vital steps that project templates provide, a tree through ParentId.
    /// The columns are those of projectStepTemplate without projectTemplateId.
    /// </summary>
    public class ProjectTemplateVitalStepConfiguration : EntityTypeConfiguration<ProjectTemplateVitalStep>
    {
        /// <summary>
        /// The default schema is "project", the same one used by projectStep and projectTemplate.
        /// </summary>
        public ProjectTemplateVitalStepConfiguration() : this("project") { }

        public ProjectTemplateVitalStepConfiguration(string schema)
        {
            ToTable(schema + ".projectTemplateVitalStep");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // A null parent marks a root of the tree, and a parent value that is set must name
            // another vital step.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.ProjectStepStatusId).HasColumnName("projectStepStatusId").IsRequired().HasColumnType("int");
            Property(x => x.StepType).HasColumnName("stepType").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // These are the same uncapped text columns as in projectStep, since 2147483647 is the
            // text type's maximum length.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.Outstanding).HasColumnName("outstanding").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.UnitTestScript).HasColumnName("unitTestScript").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.Publish).HasColumnName("publish").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Testeable).HasColumnName("testeable").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // EstimatedWork is in the unit of TimeUnitId and EstimatedWorkInHour is in hours. Both
            // are decimal(15,1), with up to 14 digits before the point and one after, as in 2.5.
            Property(x => x.EstimatedWork).HasColumnName("estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.TimeUnitId).HasColumnName("timeUnitId").IsRequired().HasColumnType("int");
            Property(x => x.EstimatedWorkInHour).HasColumnName("estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            // Cost is decimal(15,2), with two decimals, in the currency of CurrencyId.
            Property(x => x.EstimatedCost).HasColumnName("estimatedCost").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.CurrencyId).HasColumnName("currencyId").IsRequired().HasColumnType("int");
            // OrderBy and ThenBy are required here but nullable in projectStep, so code that
            // copies a step into a vital step must supply values for both.
            Property(x => x.OrderBy).HasColumnName("orderBy").IsRequired().HasColumnType("int");
            Property(x => x.ThenBy).HasColumnName("thenBy").IsRequired().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The creation column is named creationAt, as in projectStep and projectTemplate.
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Self-reference: ProjectTemplateVitalStep1 is the parent, ProjectTemplateVitalStep2 the children.
            HasOptional(a => a.ProjectTemplateVitalStep1).WithMany(b => b.ProjectTemplateVitalStep2).HasForeignKey(c => c.ParentId);
            // The currency, status and time unit links are required; only the parent link is
            // optional.
            HasRequired(a => a.Currency).WithMany(b => b.ProjectTemplateVitalStep).HasForeignKey(c => c.CurrencyId);
            // The step status id links to the ProjectStatus entity.
            HasRequired(a => a.ProjectStatus).WithMany(b => b.ProjectTemplateVitalStep).HasForeignKey(c => c.ProjectStepStatusId);
            HasRequired(a => a.TimeUnit).WithMany(b => b.ProjectTemplateVitalStep).HasForeignKey(c => c.TimeUnitId);
        }
    }
}
