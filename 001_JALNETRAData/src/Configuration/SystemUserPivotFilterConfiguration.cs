/*
 * Maps the SystemUserPivotFilter entity to a table using Entity Framework's fluent configuration.
 * The mapping sets column names, SQL types, lengths and nullability, an identity key, and three
 * required links to a company, a pivot data source and a system user. The schema is a constructor
 * argument that defaults to "core". The whole mapping is applied in the constructor, so an
 * instance must be registered with the model builder before the model is built.
 */
namespace JALNETRA.Data.Configuration
{
    using JALNETRA.Domain.Entities;
    using System.Data.Entity.ModelConfiguration;
    using System.ComponentModel.DataAnnotations.Schema;
    public class SystemUserPivotFilterConfiguration : EntityTypeConfiguration<SystemUserPivotFilter>
    {
        public SystemUserPivotFilterConfiguration() : this("core") { }

        public SystemUserPivotFilterConfiguration(string schema)
        {
            // With the default schema this gives "core.systemUserPivotFilter"; Entity Framework
            // treats the part before the dot as the schema name.
            ToTable($"{schema}.systemUserPivotFilter");
            HasKey(x => x.Id);

            // The database assigns id on insert, so new entities leave it unset and the generated
            // value is read back when changes are saved.
            Property(x => x.Id).HasColumnName(@"id").HasColumnType("int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.PivotDatasourceId).HasColumnName(@"pivotDatasourceId").HasColumnType("int").IsRequired();
            Property(x => x.SystemUserId).HasColumnName(@"systemUserId").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.TaxId).HasColumnName(@"taxId").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(20);
            Property(x => x.Name).HasColumnName(@"name").HasColumnType("varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.Description).HasColumnName(@"description").HasColumnType("varchar").IsOptional().IsUnicode(false).HasMaxLength(2000);
            // Unlike the other text columns, these two set no maximum length in the model.
            Property(x => x.C3RenderOption).HasColumnName(@"c3RenderOption").HasColumnType("varchar").IsRequired().IsUnicode(false);
            Property(x => x.JsonValue).HasColumnName(@"jsonValue").HasColumnType("varchar").IsRequired().IsUnicode(false);

            // Foreign keys
            HasRequired(a => a.Company).WithMany(b => b.SystemUserPivotFilter).HasForeignKey(c => c.TaxId);
            HasRequired(a => a.PivotDataSource).WithMany(b => b.SystemUserPivotFilter).HasForeignKey(c => c.PivotDatasourceId);
            HasRequired(a => a.SystemUser).WithMany(b => b.SystemUserPivotFilter).HasForeignKey(c => c.SystemUserId); 
        }
    }
}
