/*
 * Maps the vwTestReleaseView database view onto the VwTestReleaseView entity for Entity Framework
 * 6. The constructor places the view under a schema, declares a composite key, and gives each
 * property its column name, SQL type, nullability and length. The key lists exactly the properties
 * marked IsRequired below, so a required column that is added or removed has to change in both
 * places. The settings take effect when the configuration is registered with the model builder,
 * before the model is built.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class VwTestReleaseViewConfiguration : EntityTypeConfiguration<VwTestReleaseView>
    {
        /// <summary>
        /// The parameterless constructor chains to the schema overload with "project", so the
        /// default mapping reads project.vwTestReleaseView.
        /// </summary>
        public VwTestReleaseViewConfiguration() : this("project")
        {
        }

        /// <summary>
        /// The schema is joined to the view name with a dot and no checks, so passing "audit" maps
        /// to audit.vwTestReleaseView.
        /// </summary>
        public VwTestReleaseViewConfiguration(string schema)
        {
            ToTable(schema + ".vwTestReleaseView");
            // EF needs a key for every entity type, and this one is built from every non-nullable
            // column because key members cannot be null. Rows that agree on all of these columns
            // resolve to the same tracked entity, so rows that differ only in optional columns
            // such as Answer or FixedAt cannot be told apart.
            HasKey(x => new
            {
                x.Id,
                x.ReleaseId,
                x.ProjectStepId,
                x.IssueStatusId,
                x.IssueStatusTitle,
                x.IssueStatusBgColor,
                x.TestStatusId,
                x.TestStatusTitle,
                x.TestStatusBgColor,
                x.IssueCriticityId,
                x.IssueCriticityTitle,
                x.IssueCriticityAcronym,
                x.IssueCriticityDisplayOrder,
                x.IssueCriticityBgColor,
                x.FixingOrder,
                x.Location,
                x.Error,
                x.SendEmailWhenFixed,
                x.EstimatedWork,
                x.TimeUnitId,
                x.TimeUnitTitle,
                x.EstimatedWorkInHour,
                x.CreatedBy,
                x.CreatedAt
            });
            // Each column name is spelled out per property, so renaming a C# property leaves its
            // mapped column unchanged.
            Property(x => x.Id).HasColumnName(@"id").IsRequired().HasColumnType("int");
            Property(x => x.ReleaseId).HasColumnName(@"releaseId").IsRequired().HasColumnType("int");
            Property(x => x.ProjectStepId).HasColumnName(@"projectStepId").IsRequired().HasColumnType("int");
            // Optional string columns become null when the view returns NULL, and IsUnicode(false)
            // makes EF send parameters as non-Unicode varchar.
            Property(x => x.ProjectStepNodeName).HasColumnName(@"projectStepNodeName").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.IssueStatusId).HasColumnName(@"issueStatusId").IsRequired().HasColumnType("int");
            Property(x => x.IssueStatusTitle).HasColumnName(@"issueStatusTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.IssueStatusBgColor).HasColumnName(@"issueStatusBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.TestStatusId).HasColumnName(@"testStatusId").IsRequired().HasColumnType("int");
            Property(x => x.TestStatusTitle).HasColumnName(@"testStatusTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.TestStatusBgColor).HasColumnName(@"testStatusBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.IssueCriticityId).HasColumnName(@"issueCriticityId").IsRequired().HasColumnType("int");
            Property(x => x.IssueCriticityTitle).HasColumnName(@"issueCriticityTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Fixed-length char(3): SQL Server pads shorter values with trailing spaces, so a
            // two-letter value comes back with a space at the end.
            Property(x => x.IssueCriticityAcronym).HasColumnName(@"issueCriticityAcronym").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(3);
            Property(x => x.IssueCriticityDisplayOrder).HasColumnName(@"issueCriticityDisplayOrder").IsRequired().HasColumnType("int");
            Property(x => x.IssueCriticityBgColor).HasColumnName(@"issueCriticityBgColor").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.FixingOrder).HasColumnName(@"fixingOrder").IsRequired().HasColumnType("int");
            Property(x => x.Location).HasColumnName(@"location").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Error).HasColumnName(@"error").IsRequired().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.Answer).HasColumnName(@"answer").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.ProjectStepResourceName).HasColumnName(@"projectStepResourceName").IsOptional().IsUnicode(false).HasColumnType("varchar");
            Property(x => x.ScreenShot).HasColumnName(@"screenShot").IsOptional().IsUnicode(false).HasColumnType("varchar");
            // This single-character column holds the flag as text rather than as a bit, so queries
            // must compare it as a string.
            Property(x => x.SendEmailWhenFixed).HasColumnName(@"sendEmailWhenFixed").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // Precision (15, 1) allows 14 digits before the decimal point and one after it, so
            // 12.5 fits while 12.25 cannot keep its second decimal.
            Property(x => x.EstimatedWork).HasColumnName(@"estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.TimeUnitId).HasColumnName(@"timeUnitId").IsRequired().HasColumnType("int");
            Property(x => x.TimeUnitTitle).HasColumnName(@"timeUnitTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.EstimatedWorkInHour).HasColumnName(@"estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Mapped as the older SQL Server datetime type, not datetime2, so that type's range
            // and precision apply.
            Property(x => x.CreatedAt).HasColumnName(@"createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.CreatedByName).HasColumnName(@"createdByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            Property(x => x.FixedBy).HasColumnName(@"fixedBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // The Fixed and Disabled column groups are all optional, and each of them may be null
            // independently of the others.
            Property(x => x.FixedAt).HasColumnName(@"fixedAt").IsOptional().HasColumnType("datetime");
            Property(x => x.FixedByName).HasColumnName(@"fixedByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.DisabledByName).HasColumnName(@"disabledByName").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(701);
        }
    }
}
