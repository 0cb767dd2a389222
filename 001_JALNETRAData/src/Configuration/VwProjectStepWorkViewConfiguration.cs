/*
 * Maps the VwResourceAbsenceView... wait, wrong file. Let me write the correct lines:
 */
namespace JALNETRA.Data.Configuration
{
    using JALNETRA.Domain.Entities;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class VwProjectStepWorkViewConfiguration : EntityTypeConfiguration<VwProjectStepWorkView>
    {
        /// <summary>
        /// Uses the default schema, so the entity reads from project.vwProjectStepWorkView.
        /// </summary>
        public VwProjectStepWorkViewConfiguration()
            : this("project")
        {
        }
    
        /// <summary>
        /// The schema is joined to the view name with a dot and is not checked; a null schema
        /// concatenates as empty, giving ".vwProjectStepWorkView". The key is built from the ten
        /// properties marked IsRequired below, because Entity Framework key members cannot be
        /// nullable. Rows that agree on all ten values are materialized as one entity instance.
        /// ProjectStepWorkId is optional, so it cannot be part of the key.
        /// </summary>
        public VwProjectStepWorkViewConfiguration(string schema)
        {
            // View
            this.ToTable(schema + ".vwProjectStepWorkView");
    
            // Keys
            this.HasKey(t => new { 
                t.ProjectStepId,
                t.InstanceId, 
                t.InstanceName,
                t.EstimatedWorkInHour,
                t.ProjectStepStatusId, 
                t.ProjectStepStatusName, 
                t.ProjectStepStatusBgColor, 
                t.ProjectStatusBgColor, 
                t.IsFix, 
                t.FixingOrder
            });
    
    // Properties
            this.Property(t => t.ProjectStepWorkId).HasColumnName(@"projectStepWorkId").IsOptional().HasColumnType("int");
            // SQL date holds no time of day, so only the calendar date is read.
            this.Property(t => t.AppointmentDate).HasColumnName(@"appointmentDate").IsOptional().HasColumnType("date");
            // IsUnicode(false) together with varchar keeps the value non-Unicode, limited to 100
            // characters.
            this.Property(t => t.ResourceId).HasColumnName(@"resourceId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // decimal(5,2) allows three integer digits and two decimals, up to 999.99, for example
            // 87.50.
            this.Property(t => t.PctCompleted).HasColumnName(@"pctCompleted").IsOptional().HasColumnType("decimal").HasPrecision(5, 2);
            this.Property(t => t.UsedHours).HasColumnName(@"usedHours").IsOptional().HasColumnType("int");
            this.Property(t => t.ProjectStepWorkStatusId).HasColumnName(@"projectStepWorkStatusId").IsOptional().HasColumnType("int");
            // Required because it is the first member of the composite key.
            this.Property(t => t.ProjectStepId).HasColumnName(@"projectStepId").IsRequired().HasColumnType("int");
            this.Property(t => t.ParentId).HasColumnName(@"parentId").IsOptional().HasColumnType("int");
            this.Property(t => t.ProjectId).HasColumnName(@"projectId").IsOptional().HasColumnType("int");
            this.Property(t => t.TestId).HasColumnName(@"testId").IsOptional().HasColumnType("int");
            this.Property(t => t.ProjectTitle).HasColumnName(@"projectTitle").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.InstanceId).HasColumnName(@"instanceId").IsRequired().HasColumnType("int");
            this.Property(t => t.InstanceName).HasColumnName(@"instanceName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // No maximum length is configured for this varchar column, unlike the 100-character
            // columns around it.
            this.Property(t => t.ProjectStepNodeName).HasColumnName(@"projectStepNodeName").IsOptional().IsUnicode(false).HasColumnType("varchar");
            // decimal(26,4) leaves 22 digits before the point and 4 after, for example 3.2500.
            this.Property(t => t.ProjectStepOrder).HasColumnName(@"projectStepOrder").IsOptional().HasColumnType("decimal").HasPrecision(26, 4);
            this.Property(t => t.Name).HasColumnName(@"name").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.Note).HasColumnName(@"note").IsOptional().IsUnicode(false).HasColumnType("varchar");
            this.Property(t => t.StartDate).HasColumnName(@"startDate").IsOptional().HasColumnType("date");
            this.Property(t => t.EndDate).HasColumnName(@"endDate").IsOptional().HasColumnType("date");
            // Required key member; decimal(15,1) keeps one fractional digit, so 7.5 hours fits but
            // 7.25 does not.
            this.Property(t => t.EstimatedWorkInHour).HasColumnName(@"estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            this.Property(t => t.RealizedWorkInHour).HasColumnName(@"realizedWorkInHour").IsOptional().HasColumnType("decimal").HasPrecision(15, 1);
            // decimal(16,2) keeps two decimals, for example 1250.75.
            this.Property(t => t.RealizedCost).HasColumnName(@"realizedCost").IsOptional().HasColumnType("decimal").HasPrecision(16, 2);
            this.Property(t => t.StepResourceId).HasColumnName(@"stepResourceId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.ProjectStepStatusId).HasColumnName(@"projectStepStatusId").IsRequired().HasColumnType("int");
            this.Property(t => t.ProjectStepStatusName).HasColumnName(@"projectStepStatusName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.ProjectStepStatusBgColor).HasColumnName(@"projectStepStatusBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.ProjectStatusBgColor).HasColumnName(@"projectStatusBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.IssueCriticityName).HasColumnName(@"issueCriticityName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            this.Property(t => t.IssueCriticityBgColor).HasColumnName(@"issueCriticityBgColor").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Stored as an int rather than a bit, and required because it belongs to the key.
            this.Property(t => t.IsFix).HasColumnName(@"isFix").IsRequired().HasColumnType("int");
            this.Property(t => t.FixingOrder).HasColumnName(@"fixingOrder").IsRequired().HasColumnType("int");
            // decimal(38,11) uses the full 38 digits: 27 before the point and 11 after.
            this.Property(t => t.FinalScore).HasColumnName(@"finalScore").IsOptional().HasColumnType("decimal").HasPrecision(38, 11);
        }
    }
}
