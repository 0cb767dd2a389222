/*
 * Maps the Test entity onto a SQL Server table for Entity Framework 6. The parameterless
 * constructor picks the schema "project". The schema constructor then sets the table, the key,
 * each column's name, type, nullability and size, and six required many-to-one links. The mapping
 * applies only once an instance is added to a model builder's configurations, before the model is
 * built.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Infrastructure.Annotations;

namespace JALNETRA.Data.Configuration
{
    using System.Data.Entity;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Linq.Expressions;

    public class TestConfiguration : EntityTypeConfiguration<Test>
    {
        /// <summary>
        /// Chains to the schema constructor, so the default table name becomes "project.test".
        /// </summary>
        public TestConfiguration()
            : this("project")
        {
        }
    
        /// <summary>
        /// The schema is joined to ".test" by plain concatenation, so passing "qa" maps the same
        /// entity to qa.test.
        /// </summary>
        public TestConfiguration(string schema)
        {
            this.ToTable(schema + ".test");
            this.HasKey(x => x.Id);
            
			// Identity means the database assigns Id on insert and EF reads it back afterwards, so
			// a value set on a new entity before saving is not sent.
			this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
			this.Property(x => x.ReleaseId).HasColumnName("releaseId").IsRequired().HasColumnType("int");
			this.Property(x => x.ProjectStepId).HasColumnName("projectStepId").IsRequired().HasColumnType("int");
			this.Property(x => x.IssueStatusId).HasColumnName("issueStatusId").IsRequired().HasColumnType("int");
			this.Property(x => x.IssueCriticityId).HasColumnName("issueCriticityId").IsRequired().HasColumnType("int");
			this.Property(x => x.FixingOrder).HasColumnName("fixingOrder").IsRequired().HasColumnType("int");
			// IsUnicode(false) together with varchar stores the text as non-Unicode single-byte
			// characters, limited here to 100.
			this.Property(x => x.Location).HasColumnName("location").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			// Error, Answer and ScreenShot set no maximum length, so only the column type bounds
			// them; of the three, only Error must be non-null.
			this.Property(x => x.Error).HasColumnName("error").IsRequired().IsUnicode(false).HasColumnType("varchar");
			this.Property(x => x.Answer).HasColumnName("answer").IsOptional().IsUnicode(false).HasColumnType("varchar");
			this.Property(x => x.ScreenShot).HasColumnName("screenShot").IsOptional().IsUnicode(false).HasColumnType("varchar");
			// The flag is stored as a fixed-length char(1) column rather than a bit, and it may
			// not be null.
			this.Property(x => x.SendEmailWhenFixed).HasColumnName("sendEmailWhenFixed").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
			this.Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
			this.Property(x => x.FixedBy).HasColumnName("fixedBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.FixedAt).HasColumnName("fixedAt").IsOptional().HasColumnType("datetime");
			this.Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
			this.Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
			// Precision 15 with scale 1 allows fourteen digits before the point and one after, so
			// 2.5 fits exactly but 2.25 does not; EstimatedWorkInHour uses the same shape.
			this.Property(x => x.EstimatedWork).HasColumnName("estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15,1);
			this.Property(x => x.TimeUnitId).HasColumnName("timeUnitId").IsRequired().HasColumnType("int");
			this.Property(x => x.EstimatedWorkInHour).HasColumnName("estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15,1);
			this.Property(x => x.TestStatusId).HasColumnName("testStatusId").IsRequired().HasColumnType("int");
			// Precision 5 with scale 2 allows values up to 999.99 with two decimals, such as
			// 62.50.
			this.Property(x => x.PctCompleted).HasColumnName("pctCompleted").IsRequired().HasColumnType("decimal").HasPrecision(5,2);
            // Each HasRequired call makes its foreign key column non-null and adds the test to the
            // named collection on the related entity, which here is IssueCriticity through
            // IssueCriticityId.
            this.HasRequired(a => a.IssueCriticity).WithMany(b => b.Test).HasForeignKey(c => c.IssueCriticityId);
            // The ProjectStatus navigation is bound to the IssueStatusId column, so that id
            // selects the related ProjectStatus row.
            this.HasRequired(a => a.ProjectStatus).WithMany(b => b.Test).HasForeignKey(c => c.IssueStatusId);
            this.HasRequired(a => a.ProjectStep).WithMany(b => b.Test).HasForeignKey(c => c.ProjectStepId);
            this.HasRequired(a => a.Release).WithMany(b => b.Test).HasForeignKey(c => c.ReleaseId);
            this.HasRequired(a => a.TestStatus).WithMany(b => b.Test).HasForeignKey(c => c.TestStatusId);
            this.HasRequired(a => a.TimeUnit).WithMany(b => b.Test).HasForeignKey(c => c.TimeUnitId);
        }
    }
}
