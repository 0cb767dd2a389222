/*
 * Maps the ProjectStepBaseline entity with the Entity Framework 6 fluent API. The constructor
 * names a schema-qualified table, makes Id a database-generated key and sets the column name, SQL
 * type, size and nullability of each property. It also wires six required many-to-one
 * relationships, each tying a foreign-key property (ProjectStepId, CurrencyId, ProjectId,
 * BaselineId, ProjectStepStatusId, TimeUnitId) to a parent navigation and to that parent's
 * ProjectStepBaseline collection. As a result, every row carries a non-null id for each of those
 * parents alongside a step's schedule, progress, work and cost figures.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// The nullability follows a pattern. The six foreign keys, the flags, percentages, work, cost,
    /// ordering and creation audit fields are required. ParentId, name, the two dates, the three
    /// text notes, estimatedCostDate, estimatedCostRationale and the disabled audit fields are
    /// optional.
    /// </summary>
    public class ProjectStepBaselineConfiguration : EntityTypeConfiguration<ProjectStepBaseline>
    {
        /// <summary>
        /// Uses the "project" schema, so the table resolves to project.projectStepBaseline; the
        /// other overload lets a caller place the same mapping under another schema.
        /// </summary>
        public ProjectStepBaselineConfiguration() : this("project") { }
        /// <summary>
        /// Column facets bound the stored values. The two percentage columns are decimal(5,2),
        /// holding at most 999.99 with two decimals, so 87.5 is stored as 87.50. The work columns
        /// are decimal(15,1), with up to 14 integer digits and one decimal place, and the cost
        /// columns are decimal(15,2). startDate and endDate use SQL date, so any time part is
        /// dropped on save. The four flags stepType, isManualSchedule, publish and testeable are
        /// char(1). Note, outstanding and unitTestScript are non-Unicode text columns with no
        /// practical length cap.
        /// </summary>
        public ProjectStepBaselineConfiguration(string schema)
        {
            // EF6 parses the dotted string into schema and table name; with the default
            // constructor this gives schema project and table projectStepBaseline.
            ToTable(schema + ".projectStepBaseline");
            // Id is an identity key, so the database assigns it on insert. Each
            // HasRequired(...).WithMany(...).HasForeignKey(...) below binds a navigation to an
            // existing int property, so EF uses that column rather than an independent
            // association. BaselineId backs the ProjectBaseline navigation and ProjectStepStatusId
            // backs ProjectStatus; naming convention would not pair these, so they must be
            // declared. ParentId has no relationship configured here and is stored as a plain
            // nullable int.
            HasKey(x => x.Id);
            //Properties
            //id
            Property(x => x.Id)
                .HasColumnName("id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //baselineId
            Property(x => x.BaselineId)
                .HasColumnName("baselineId")
                .IsRequired()
                .HasColumnType("int");

            //projectStepId
            Property(x => x.ProjectStepId)
                .HasColumnName("projectStepId")
                .IsRequired()
                .HasColumnType("int");

            //parentId
            Property(x => x.ParentId)
                .HasColumnName("parentId")
                .IsOptional()
                .HasColumnType("int");

            //projectId
            Property(x => x.ProjectId)
                .HasColumnName("projectId")
                .IsRequired()
                .HasColumnType("int");

            //projectStepStatusId
            Property(x => x.ProjectStepStatusId)
                .HasColumnName("projectStepStatusId")
                .IsRequired()
                .HasColumnType("int");

            //stepType
            Property(x => x.StepType)
                .HasColumnName("stepType")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);

            //name
            Property(x => x.Name)
                .HasColumnName("name")
                .IsOptional() //When null, is not required. 
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);

            //startDate
            Property(x => x.StartDate)
                .HasColumnName("startDate")
                .IsOptional() //When null, is not required. 
                .HasColumnType("date");

            //endDate
            Property(x => x.EndDate)
                .HasColumnName("endDate")
                .IsOptional() //When null, is not required.                                                               
                .HasColumnType("date");

            //isManualSchedule
            Property(x => x.IsManualSchedule)
                .HasColumnName("isManualSchedule")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);

            //note
            Property(x => x.Note)
                .HasColumnName("note")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("text")
                .HasMaxLength(int.MaxValue);

            //outstanding
            Property(x => x.Outstanding)
                .HasColumnName("outstanding")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("text")
                .HasMaxLength(int.MaxValue);

            //unitTestScript
            Property(x => x.UnitTestScript)
                .HasColumnName("unitTestScript")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("text")
                .HasMaxLength(int.MaxValue);

            //publish
            Property(x => x.Publish)
                .HasColumnName("publish")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);

            //testeable
            Property(x => x.Testeable)
                .HasColumnName("testeable")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);

            //calculatedPctCompleted
            Property(x => x.CalculatedPctCompleted)
                .HasColumnName("calculatedPctCompleted")
                .IsRequired()                
                .HasColumnType("decimal")
                .HasPrecision(5, 2);

            //resourcePctCompleted
            Property(x => x.ResourcePctCompleted)
                .HasColumnName("resourcePctCompleted")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(5, 2);

            //estimatedWork
            Property(x => x.EstimatedWork)
                .HasColumnName("estimatedWork")
                .IsRequired()                
                .HasColumnType("decimal")
                .HasPrecision(15, 1);

            //timeUnitId
            Property(x => x.TimeUnitId)
                .HasColumnName("timeUnitId")
                .IsRequired()
                .HasColumnType("int");

            //estimatedWorkInHour
            Property(x => x.EstimatedWorkInHour)
                .HasColumnName("estimatedWorkInHour")
                .IsRequired()                
                .HasColumnType("decimal")
                .HasPrecision(15, 1);

            //realizedWorkInHour
            Property(x => x.RealizedWorkInHour)
                .HasColumnName("realizedWorkInHour")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(15, 1);

            //estimatedCost
            Property(x => x.EstimatedCost)
                .HasColumnName("estimatedCost")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(15, 2);

            //currencyId
            Property(x => x.CurrencyId)
                .HasColumnName("currencyId")
                .IsRequired()
                .HasColumnType("int");

            //estimatedCostDate
            Property(x => x.EstimatedCostDate)
                .HasColumnName("estimatedCostDate")
                .IsOptional()                                  
                .HasColumnType("datetime");

            //estimatedCostRationale
            Property(x => x.EstimatedCostRationale)
                .HasColumnName("estimatedCostRationale")               
                .IsOptional()                
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(6000);

            //realizedCost
            Property(x => x.RealizedCost)
                .HasColumnName("realizedCost")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(15, 2);

            //orderBy
            Property(x => x.OrderBy)
                .HasColumnName("orderBy")
                .IsRequired()
                .HasColumnType("int");

            //thenBy
            Property(x => x.ThenBy)
                .HasColumnName("thenBy")
                .IsRequired()
                .HasColumnType("int");

            //createdBy
            Property(x => x.CreatedBy)
                .HasColumnName("createdBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);

            //creationAt
            Property(x => x.CreationAt)
                .HasColumnName("creationAt")
                .IsRequired()
                .HasColumnType("datetime");

            //disabledBy
            Property(x => x.DisabledBy)
                .HasColumnName("disabledBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);

            //disabledAt
            Property(x => x.DisabledAt)
                .HasColumnName("disabledAt")
                .IsOptional()
                .HasColumnType("datetime");

            //ProjectStep
            HasRequired(a => a.ProjectStep)
                .WithMany(b => b.ProjectStepBaseline)
                .HasForeignKey(c => c.ProjectStepId);

            //Currency
            HasRequired(a => a.Currency)
                .WithMany(b => b.ProjectStepBaseline)
                .HasForeignKey(c => c.CurrencyId);

            //Project
            HasRequired(a => a.Project)
               .WithMany(b => b.ProjectStepBaseline)
               .HasForeignKey(c => c.ProjectId);

            //ProjectBaseline
            HasRequired(a => a.ProjectBaseline)
               .WithMany(b => b.ProjectStepBaseline)
               .HasForeignKey(c => c.BaselineId);

            //ProjectStatus
            HasRequired(a => a.ProjectStatus)
               .WithMany(b => b.ProjectStepBaseline)
               .HasForeignKey(c => c.ProjectStepStatusId);

            //TimeUnit
            HasRequired(a => a.TimeUnit)
               .WithMany(b => b.ProjectStepBaseline)
               .HasForeignKey(c => c.TimeUnitId);
        }
    }
}
