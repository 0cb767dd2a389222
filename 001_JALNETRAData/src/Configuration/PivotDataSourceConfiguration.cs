/*
 * Maps PivotDataSource. Each row is a titled URL owned by one JalnetraSystem, with a purpose and
 * creation and disable audit columns. The database generates the id, and the link to the system is
 * required.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the endpoints that feed pivot views; users' saved pivot filters refer to them through
    /// pivotDatasourceId.
    /// </summary>
    public class PivotDataSourceConfiguration : EntityTypeConfiguration<PivotDataSource>
    {
        public PivotDataSourceConfiguration() : this("core") { }

        public PivotDataSourceConfiguration(string schema)
        {
            ToTable(schema + ".pivotDataSource");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.JalnetraSystemId).HasColumnName("jalnetraSystemId").IsRequired().HasColumnType("int");
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Purpose).HasColumnName("purpose").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            // The URL is required and is capped at 1000 non-Unicode characters, so a longer
            // address does not fit the column.
            Property(x => x.Url).HasColumnName("url").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The creation timestamp column here is named creationAt, not createdAt as in location
            // or permission, so queries must use the name mapped here.
            Property(x => x.CreationAt).HasColumnName("creationAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // Every source must belong to an existing system, which lists its sources in
            // PivotDataSource.
            HasRequired(a => a.JalnetraSystem).WithMany(b => b.PivotDataSource).HasForeignKey(c => c.JalnetraSystemId);
        }
    }
}
