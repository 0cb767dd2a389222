/*
 * Maps the ProjectCostCalcMethod entity onto a database table with the Entity Framework 6 fluent
 * API. The constructor picks the schema-qualified table and makes Id a database-generated key. It
 * then sets the column name, SQL type, length and nullability of each property. The settings take
 * effect once this configuration is added to the model builder's configurations before the model
 * is built.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Only disabledBy and disabledAt are optional. Title, description, active, createdBy,
    /// createdAt, bgColor and chartBgColor are required, and every text column is non-Unicode
    /// varchar or char.
    /// </summary>
    public class ProjectCostCalcMethodConfiguration : EntityTypeConfiguration<ProjectCostCalcMethod>
    {
        /// <summary>
        /// Delegates to the schema overload with "domain", so the table resolves to
        /// domain.projectCostCalcMethod.
        /// </summary>
        public ProjectCostCalcMethodConfiguration() : this("domain") { }
        public ProjectCostCalcMethodConfiguration(string schema)
        {
            // EF6 splits the dotted name into schema and table. For example, schema "audit" gives
            // table projectCostCalcMethod in schema audit.
            ToTable(schema + ".projectCostCalcMethod");
            // Id is also an identity column, so the database assigns it on insert and EF reads the
            // generated value back; a value set on a new entity before saving is not sent.
            HasKey(x => x.Id);
            //Properties
            //id
            Property(x => x.Id)
                .HasColumnName("id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            //title
            Property(x => x.Title)
                .HasColumnName("title")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);

            //description
            Property(x => x.Description)
                .HasColumnName("description")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(4000);

            //active
            Property(x => x.Active)
                .HasColumnName("active")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);

            //createdBy
            Property(x => x.CreatedBy)
                .HasColumnName("createdBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);

            //createdAt
            Property(x => x.CreatedAt)
                .HasColumnName("createdAt")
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

            //bgColor
            Property(x => x.BgColor)
                  .HasColumnName("bgColor")
                  .IsRequired()
                  .IsUnicode(false)
                  .HasColumnType("varchar")
                  .HasMaxLength(100);

            //chartBgColor
            Property(x => x.ChartBgColor)
                    .HasColumnName("chartBgColor")
                    .IsRequired()
                    .IsUnicode(false)
                    .HasColumnType("varchar")
                    .HasMaxLength(100);
        }
    }
}
