/*
 * Maps ProjectStep to project.projectStep. A step may belong to a project and to a parent step,
 * and it carries dates, text notes, flags, estimated and realized work and cost, sort columns and
 * audit columns. Six relationships tie it to the currency, project, status, parent step, time unit
 * and cost-calculation method. Work is stored twice, once in the chosen time unit and once in
 * hours, alongside percentages stored as decimals.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the steps of a project, a tree through ParentId. The columns match those copied into
    /// projectStepBaseline.
    /// </summary>
    public class ProjectStepConfiguration : EntityTypeConfiguration<ProjectStep>
    {
        public ProjectStepConfiguration() : this("project") { }

        public ProjectStepConfiguration(string schema)
        {
            ToTable(schema + ".projectStep");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ParentId is nullable for root steps. ProjectId is nullable too, and its link to
            // Project is optional, so a step can be saved without a project.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.ProjectId).HasColumnName("projectId").IsOptional().HasColumnType("int");
            Property(x => x.ProjectStepStatusId).HasColumnName("projectStepStatusId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // These columns are type date, not datetime, so start and end keep no time of day,
            // unlike EstimatedCostDate and the audit columns.
            Property(x => x.StartDate).HasColumnName("startDate").IsOptional().HasColumnType("date");
            Property(x => x.EndDate).HasColumnName("endDate").IsOptional().HasColumnType("date");
            // 2147483647 is the largest length the SQL text type allows, so the three text columns
            // have no practical length cap.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.Outstanding).HasColumnName("outstanding").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            Property(x => x.UnitTestScript).HasColumnName("unitTestScript").IsOptional().IsUnicode(false).HasColumnType("text").HasMaxLength(2147483647);
            // Publish, Testeable, StepType and IsManualSchedule are each one fixed-width
            // character, and this mapping does not set which letters are allowed.
            Property(x => x.Publish).HasColumnName("publish").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Testeable).HasColumnName("testeable").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // decimal(5,2) holds values up to 999.99, so 100.00 percent fits, as does a value with
            // two decimals such as 37.50.
            Property(x => x.CalculatedPctCompleted).HasColumnName("calculatedPctCompleted").IsRequired().HasColumnType("decimal").HasPrecision(5, 2);
            Property(x => x.ResourcePctCompleted).HasColumnName("resourcePctCompleted").IsRequired().HasColumnType("decimal").HasPrecision(5, 2);
            // EstimatedWork is in the unit named by TimeUnitId, while EstimatedWorkInHour holds
            // hours, and both keep one decimal, as in 7.5. Nothing here keeps the two consistent,
            // so code that changes one must update the other.
            Property(x => x.EstimatedWork).HasColumnName("estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.TimeUnitId).HasColumnName("timeUnitId").IsRequired().HasColumnType("int");
            Property(x => x.EstimatedWorkInHour).HasColumnName("estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            // Cost is decimal(15,2), with two decimals, in the currency given by CurrencyId.
            Property(x => x.EstimatedCost).HasColumnName("estimatedCost").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.CurrencyId).HasColumnName("currencyId").IsRequired().HasColumnType("int");
            Property(x => x.EstimatedCostDate).HasColumnName("estimatedCostDate").IsOptional().HasColumnType("datetime");
            Property(x => x.EstimatedCostRationale).HasColumnName("estimatedCostRationale").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(6000);
            // Nullable here, unlike the required sort columns of the baseline and template tables.
            Property(x => x.OrderBy).HasColumnName("orderBy").IsOptional().HasColumnType("int");
            Property(x => x.ThenBy).HasColumnName("thenBy").IsOptional().HasColumnType("int");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            // Realized hours and cost use the same scales as their estimated counterparts, so
            // estimate and actual can be compared digit for digit.
            Property(x => x.RealizedWorkInHour).HasColumnName("realizedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.RealizedCost).HasColumnName("realizedCost").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.StepType).HasColumnName("stepType").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.IsManualSchedule).HasColumnName("isManualSchedule").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.ProjectStepCostCalcMethodId).HasColumnName("projectStepCostCalcMethodId").IsRequired().HasColumnType("int");

            // The currency, status, time unit and cost-calculation method links are required; only
            // the project and parent links are optional.
            HasRequired(a => a.Currency).WithMany(b => b.ProjectStep).HasForeignKey(c => c.CurrencyId);
            HasOptional(a => a.Project).WithMany(b => b.ProjectStep).HasForeignKey(c => c.ProjectId);
            // The step status id links to the ProjectStatus entity.
            HasRequired(a => a.ProjectStatus).WithMany(b => b.ProjectStep).HasForeignKey(c => c.ProjectStepStatusId);
            // Self-reference: ProjectStep1 is the parent, ProjectStep2 the children.
            HasOptional(a => a.ProjectStep1).WithMany(b => b.ProjectStep2).HasForeignKey(c => c.ParentId);
            HasRequired(a => a.TimeUnit).WithMany(b => b.ProjectStep).HasForeignKey(c => c.TimeUnitId);
            // The id column is ProjectStepCostCalcMethodId while the navigation is
            // ProjectCostCalcMethod, and that entity lists the steps in its ProjectStep
            // collection.
            HasRequired(a => a.ProjectCostCalcMethod).WithMany(b => b.ProjectStep).HasForeignKey(c => c.ProjectStepCostCalcMethodId);
        }
    }
}
