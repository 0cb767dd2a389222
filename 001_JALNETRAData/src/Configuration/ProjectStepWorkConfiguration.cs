/*
 * Maps ProjectStepWork to the projectStepWork table, using the "project" schema by default. Each
 * row is tied to a required project step, status and system user, and optionally to a test. The
 * columns hold a date, hours, a completion percentage, a note and creation audit data.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class ProjectStepWorkConfiguration : EntityTypeConfiguration<ProjectStepWork>
    {
        public ProjectStepWorkConfiguration() : this("project")
        {
        }

        public ProjectStepWorkConfiguration(string schema)
        {
            //Table
            ToTable(schema + ".projectStepWork");
            HasKey(x => x.Id);

            //Coluns
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.ProjectStepId).HasColumnName("projectStepId").IsRequired().HasColumnType("int");
            Property(x => x.TestId).HasColumnName("testId").IsOptional().HasColumnType("int");
            // The date column type keeps only the calendar day, so any time of day on
            // AppointmentDate is not stored.
            Property(x => x.AppointmentDate).HasColumnName("appointmentDate").IsRequired().HasColumnType("date");
            // ResourceId is required here, unlike in the resource mapping, so every row must
            // reference a SystemUser through the last link.
            Property(x => x.ResourceId).HasColumnName("resourceId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.ProjectStepWorkStatusId).HasColumnName("projectStepWorkStatusId").IsRequired().HasColumnType("int");
            Property(x => x.IsFix).HasColumnName("isFix").IsOptional().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // UsedHours keeps two decimals, for example 7.25.
            Property(x => x.UsedHours).HasColumnName("usedHours").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            // decimal(5, 2) allows three digits before the point, so values reach at most 999.99,
            // and 100.00 fits.
            Property(x => x.PctCompleted).HasColumnName("pctCompleted").IsRequired().HasColumnType("decimal").HasPrecision(5, 2);
            // No maximum length is set for this varchar column.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");

            //Navigation
            HasOptional(a => a.Test).WithMany(b => b.ProjectStepWork).HasForeignKey(c => c.TestId);
            HasRequired(a => a.ProjectStatus).WithMany(b => b.ProjectStepWork).HasForeignKey(c => c.ProjectStepWorkStatusId);
            HasRequired(a => a.ProjectStep).WithMany(b => b.ProjectStepWork).HasForeignKey(c => c.ProjectStepId);
            // SystemUser_ResourceId and its inverse ProjectStepWork_ResourceId are joined through
            // the string ResourceId, which must match the key type of SystemUser.
            HasRequired(a => a.SystemUser_ResourceId).WithMany(b => b.ProjectStepWork_ResourceId).HasForeignKey(c => c.ResourceId);
        }
    }
}
