/*
 * Configures Entity Framework's mapping of absences to project.resourceAbsence: a generated id,
 * the absent user's id, a start and an end date, an optional note, and creation and disable
 * stamps. The single required link ties each absence to a SystemUser, which lists its absences in
 * ResourceAbsence_ResourceId.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the absences of a resource (a SystemUser); project.vwResourceAbsenceView reads them.
    /// </summary>
    public class ResourceAbsenceConfiguration : EntityTypeConfiguration<ResourceAbsence>
    {
        public ResourceAbsenceConfiguration() : this("project") { }

        public ResourceAbsenceConfiguration(string schema)
        {
            ToTable(schema + ".resourceAbsence");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // This is a string, not an int: it holds a SystemUser key as text of up to 100
            // characters.
            Property(x => x.ResourceId).HasColumnName("resourceId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Typed date, as in the view, so any time of day is dropped.
            Property(x => x.StartDate).HasColumnName("startDate").IsRequired().HasColumnType("date");
            // Both dates are required; the mapping sets no rule that EndDate falls on or after
            // StartDate.
            Property(x => x.EndDate).HasColumnName("endDate").IsRequired().HasColumnType("date");
            // Note has no maximum length set, unlike the other text columns here.
            Property(x => x.Note).HasColumnName("note").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            HasRequired(a => a.SystemUser_ResourceId).WithMany(b => b.ResourceAbsence_ResourceId).HasForeignKey(c => c.ResourceId);
        }
    }
}
