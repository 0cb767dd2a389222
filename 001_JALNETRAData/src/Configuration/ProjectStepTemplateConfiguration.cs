/*
 * Maps ProjectStepTemplate to the projectStepTemplate table with Entity Framework 6 fluent
 * configuration, and the parameterless constructor supplies the "project" schema. The mapping
 * covers columns for estimates, sort keys, long text, flags and audit data. It also sets up a
 * self-reference through ParentId, so templates can nest, plus required links to currency, status,
 * project template and time unit.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class ProjectStepTemplateConfiguration : EntityTypeConfiguration<ProjectStepTemplate>
    {
        public ProjectStepTemplateConfiguration() : this("project")
        {
        }

        /// <summary>
        /// All mapping calls run in this constructor, and the schema argument only changes the
        /// prefix of the table name.
        /// </summary>
        public ProjectStepTemplateConfiguration(string schema)
        {
            //Table
            ToTable(schema + ".projectStepTemplate");
            HasKey(x => x.Id);

            //Coluns
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            // ParentId is nullable so that a template at the top of the tree has no parent. It is
            // the foreign key of the self-reference configured below.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.ProjectTemplateId).HasColumnName("projectTemplateId").IsRequired().HasColumnType("int");
            Property(x => x.ProjectStepStatusId).HasColumnName("projectStepStatusId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // 2147483647 equals int.MaxValue, the largest length the API accepts, so Note,
            // Outstanding and UnitTestScript are in effect unbounded text columns.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.Outstanding).HasColumnName("outstanding").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.UnitTestScript).HasColumnName("unitTestScript").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            // Publish, Testeable and StepType are each a single fixed-width character rather than
            // a bit column.
            Property(x => x.Publish).HasColumnName("publish").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Testeable).HasColumnName("testeable").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // Scale 1 means 2.5 is stored exactly but 2.55 is not. EstimatedWorkInHour uses the
            // same precision, while EstimatedCost below keeps two decimals.
            Property(x => x.EstimatedWork).HasColumnName("estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.TimeUnitId).HasColumnName("timeUnitId").IsRequired().HasColumnType("int");
            Property(x => x.EstimatedWorkInHour).HasColumnName("estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.EstimatedCost).HasColumnName("estimatedCost").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.CurrencyId).HasColumnName("currencyId").IsRequired().HasColumnType("int");
            // OrderBy and ThenBy are both required int columns, so every template row must carry
            // both values.
            Property(x => x.OrderBy).HasColumnName("orderBy").IsRequired().HasColumnType("int");
            Property(x => x.ThenBy).HasColumnName("thenBy").IsRequired().HasColumnType("int");
            // The creator and creation time are required. DisabledBy and DisabledAt stay null
            // until they are set.
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.StepType).HasColumnName("stepType").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);

            //Navigation
            HasOptional(a => a.ProjectStepTemplate1).WithMany(b => b.ProjectStepTemplate2).HasForeignKey(c => c.ParentId);
            // The ParentId link above joins a template to its parent through ProjectStepTemplate1
            // and to its children through ProjectStepTemplate2, all in the same table.
            HasRequired(a => a.Currency).WithMany(b => b.ProjectStepTemplate).HasForeignKey(c => c.CurrencyId);
            // The foreign key ProjectStepStatusId references the ProjectStatus entity, whose
            // ProjectStepTemplate collection is the inverse side.
            HasRequired(a => a.ProjectStatus).WithMany(b => b.ProjectStepTemplate).HasForeignKey(c => c.ProjectStepStatusId);
            HasRequired(a => a.ProjectTemplate).WithMany(b => b.ProjectStepTemplate).HasForeignKey(c => c.ProjectTemplateId);
            HasRequired(a => a.TimeUnit).WithMany(b => b.ProjectStepTemplate).HasForeignKey(c => c.TimeUnitId);
        }
    }
}
