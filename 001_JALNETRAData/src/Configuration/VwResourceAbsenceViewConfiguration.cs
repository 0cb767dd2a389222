/*
 * Maps the VwResourceAbsenceView entity onto the schema-qualified vwResourceAbsenceView view using
 * Entity Framework's fluent configuration. The parameterless constructor supplies "project" as the
 * schema. The schema constructor sets the view name, the composite key and each column's type,
 * nullability and length.
 */
namespace JALNETRA.Data.Configuration
{
    using JALNETRA.Domain.Entities;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;
    
    public class VwResourceAbsenceViewConfiguration : EntityTypeConfiguration<VwResourceAbsenceView>
    {
        public VwResourceAbsenceViewConfiguration()
            : this("project")
        {
        }
    
        /// <summary>
        /// The key holds the nine properties marked IsRequired below. Note and Extension are
        /// optional, so they stay out of the key. Rows that agree on all nine values become a
        /// single entity instance.
        /// </summary>
        public VwResourceAbsenceViewConfiguration(string schema)
        {
            // View
            this.ToTable(schema + ".vwResourceAbsenceView");
    
            // Keys
            this.HasKey(t => new { 
                t.Id, 
                t.ResourceId, 
                t.StartDate, 
                t.EndDate, 
                t.ResoureFullName, 
                t.Email, 
                t.JobTitle, 
                t.AreaId, 
                t.AreaName
            });
    
    
            // Properties
            this.Property(t => t.Id).HasColumnName(@"id").IsRequired().HasColumnType("int");
            this.Property(t => t.ResourceId).HasColumnName(@"resourceId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Required date key member; SQL date carries no time of day.
            this.Property(t => t.StartDate).HasColumnName(@"startDate").IsRequired().HasColumnType("date");
            this.Property(t => t.EndDate).HasColumnName(@"endDate").IsRequired().HasColumnType("date");
            this.Property(t => t.Note).HasColumnName(@"note").IsOptional().IsUnicode(false).HasColumnType("varchar");
            // The column name is spelled exactly like the property, so both must be kept in step
            // with the view.
            this.Property(t => t.ResoureFullName).HasColumnName(@"resoureFullName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            this.Property(t => t.Email).HasColumnName(@"email").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // Optional varchar of at most 20 characters, and not part of the key.
            this.Property(t => t.Extension).HasColumnName(@"extension").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            this.Property(t => t.JobTitle).HasColumnName(@"jobTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            this.Property(t => t.AreaId).HasColumnName(@"areaId").IsRequired().HasColumnType("int");
            this.Property(t => t.AreaName).HasColumnName(@"areaName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
        }
    }
}
