/*
 * Maps the Project entity onto a relational table for Entity Framework 6 Code First. It sets the
 * table name, the key, and each property's column name, SQL type, length and nullability. It also
 * sets the links to lookup rows, to a parent project and to questionnaires. Both constructors
 * reach the same mapping code, and the parameterless one only supplies the schema "project". The
 * mapping is recorded when the object is constructed and takes effect only once the instance is
 * added to a model builder's configurations before the model is built.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class ProjectConfiguration : EntityTypeConfiguration<Project>
    {
        /// <summary>
        /// Delegates to the schema constructor with "project", so the table name built below
        /// becomes "project.project".
        /// </summary>
        public ProjectConfiguration()
            : this("project")
        {
        }

        /// <summary>
        /// The schema argument prefixes only the main table name; the many-to-many join table at
        /// the end names its own schema.
        /// </summary>
        public ProjectConfiguration(string schema)
        {
            ToTable(schema + ".project");
            // Id alone is the primary key. With the Identity option below, the database assigns it
            // on insert and EF writes the value back into the entity after SaveChanges, so a new
            // entity can leave it at zero.
            HasKey(x => x.Id);

            Property(x => x.Id)
                .HasColumnName(@"id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // ParentId is optional, which makes it the nullable foreign key of the self-reference
            // configured further down; null means the project has no parent.
            Property(x => x.ParentId)
                .HasColumnName(@"parentId")
                .IsOptional()
                .HasColumnType("int");
            Property(x => x.InstanceId)
                .HasColumnName(@"instanceId")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.AreaId)
                .HasColumnName(@"areaId")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.SystemId)
                .HasColumnName(@"systemId")
                .IsOptional()
                .HasColumnType("int");
            // CostCenterId is a string of up to 20 non-Unicode characters and is the foreign key
            // of the CostCenter link below, so the key it refers to must be a matching string. As
            // a varchar, it stores characters in the database's code page rather than as Unicode.
            Property(x => x.CostCenterId)
                .HasColumnName(@"costCenterId")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(20);
            Property(x => x.ProjectCriticityId)
                .HasColumnName(@"projectCriticityId")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.ProjectDifficultyId)
                .HasColumnName(@"projectDifficultyId")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.ProjectStatusId)
                .HasColumnName(@"projectStatusId")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.ProjectTypeId)
                .HasColumnName(@"projectTypeId")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.Title)
                .HasColumnName(@"title")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.Description)
                .HasColumnName(@"description")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(5000);
            Property(x => x.BenefitSaving)
                .HasColumnName(@"benefitSaving")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(1000);
            Property(x => x.Outstanding)
                .HasColumnName(@"outstanding")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(1000);
            // Target and the approval and audit timestamps use datetime and keep the time of day.
            // The phase start and end columns further down use date and drop it.
            Property(x => x.Target)
                .HasColumnName(@"target")
                .IsOptional()
                .HasColumnType("datetime");
            // Both effort figures are required whole hours in int columns, so fractions of an hour
            // cannot be stored.
            Property(x => x.EstimatedEffortInHour)
                .HasColumnName(@"estimatedEffortInHour")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.RealizedEffortInHour)
                .HasColumnName(@"realizedEffortInHour")
                .IsRequired()
                .HasColumnType("int");
            Property(x => x.EstimatedDevStart)
                .HasColumnName(@"estimatedDevStart")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.OrderBy)
                .HasColumnName(@"orderBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.ThenBy)
                .HasColumnName(@"thenBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.DerivationReason)
                .HasColumnName(@"derivationReason")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.DerivationApprovalBy)
                .HasColumnName(@"derivationApprovalBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.DerivationApprovalAt)
                .HasColumnName(@"derivationApprovalAt")
                .IsOptional()
                .HasColumnType("datetime");
            // ProjectManagerId is a required string foreign key, so every project must refer to a
            // system user through the link configured below.
            Property(x => x.ProjectManagerId)
                .HasColumnName(@"projectManagerId")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.UatApprovalBy)
                .HasColumnName(@"uatApprovalBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.UatApprovalAt)
                .HasColumnName(@"uatApprovalAt")
                .IsOptional()
                .HasColumnType("datetime");
            Property(x => x.PrdApprovalBy)
                .HasColumnName(@"prdApprovalBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.PrdApprovalAt)
                .HasColumnName(@"prdApprovalAt")
                .IsOptional()
                .HasColumnType("datetime");
            Property(x => x.CrQaApprovalBy)
                .HasColumnName(@"crQaApprovalBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.CrQaApprovalAt)
                .HasColumnName(@"crQaApprovalAt")
                .IsOptional()
                .HasColumnType("datetime");
            Property(x => x.CreatedBy)
                .HasColumnName(@"createdBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.CreatedAt)
                .HasColumnName(@"createdAt")
                .IsRequired()
                .HasColumnType("datetime");
            Property(x => x.DisabledBy)
                .HasColumnName(@"disabledBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.DisabledAt)
                .HasColumnName(@"disabledAt")
                .IsOptional()
                .HasColumnType("datetime");
            Property(x => x.ClosedBy)
                .HasColumnName(@"closedBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            Property(x => x.ClosedDate)
                .HasColumnName(@"closedDate")
                .IsOptional()
                .HasColumnType("datetime");
            Property(x => x.HoursByDay)
                .HasColumnName(@"hoursByDay")
                .IsRequired()
                .HasColumnType("int");
            // All estimated and realized phase dates are optional, so a project can be saved
            // before any phase has started or ended.
            Property(x => x.RealizedDevStart)
                .HasColumnName(@"realizedDevStart")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.EstimatedUatStart)
                .HasColumnName(@"estimatedUatStart")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.RealizedUatStart)
                .HasColumnName(@"realizedUatStart")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.EstimatedPrdStart)
                .HasColumnName(@"estimatedPrdStart")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.RealizedPrdStart)
                .HasColumnName(@"realizedPrdStart")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.RealizedDevEnd)
                .HasColumnName(@"realizedDevEnd")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.RealizedUatEnd)
                .HasColumnName(@"realizedUatEnd")
                .IsOptional()
                .HasColumnType("date");
            Property(x => x.RealizedPrdEnd)
                .HasColumnName(@"realizedPrdEnd")
                .IsOptional()
                .HasColumnType("date");
            // PctCompleted is decimal(5,2): five digits with two after the point, giving values up
            // to 999.99. For example, 87.5 is stored as 87.50, while 1000 does not fit.
            Property(x => x.PctCompleted)
                .HasColumnName(@"pctCompleted")
                .IsRequired()
                .HasColumnType("decimal")
                .HasPrecision(5, 2);
            Property(x => x.ProjectCostCalcMethodId)
                .HasColumnName(@"projectCostCalcMethodId")
                .IsRequired()
                .HasColumnType("int");

            // Relationships
            HasOptional(a => a.CostCenter)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.CostCenterId);
            // Self-reference: Project1 is the parent reached through ParentId, and Project2 is the
            // collection of projects whose ParentId points at this one.
            HasOptional(a => a.Project1)
                .WithMany(b => b.Project2)
                .HasForeignKey(c => c.ParentId);
            HasOptional(a => a.SystemEntity)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.SystemId);
            // Each HasRequired link joins on a non-nullable int key column mapped above. A project
            // therefore needs existing area, instance, criticity, difficulty, status, type and
            // cost-method rows to be saved.
            HasRequired(a => a.Area)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.AreaId);
            HasRequired(a => a.Instance)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.InstanceId);
            HasRequired(a => a.ProjectCriticity)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.ProjectCriticityId);
            HasRequired(a => a.ProjectDifficulty)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.ProjectDifficultyId);
            HasRequired(a => a.ProjectStatus)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.ProjectStatusId);
            HasRequired(a => a.ProjectType)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.ProjectTypeId);
            // This link joins on the string ProjectManagerId rather than an int, matching the
            // varchar(100) column mapped above.
            HasRequired(a => a.SystemUser_ProjectManagerId)
                .WithMany(b => b.Project_ProjectManagerId)
                .HasForeignKey(c => c.ProjectManagerId);
            HasRequired(a => a.ProjectCostCalcMethod)
                .WithMany(b => b.Project)
                .HasForeignKey(c => c.ProjectCostCalcMethodId);
            // Many-to-many with Questionaire through a join table that holds only the two keys.
            // Neither entity exposes the join rows; each side sees only the other's collection.
            HasMany(t => t.Questionaire)
                .WithMany(t => t.Project)
                .Map(m =>
                    {
                        // The join table's schema is the literal "project", not the constructor's
                        // schema argument, so passing another schema moves the project table but
                        // leaves this join table where it is.
                        m.ToTable("projectQuestionaire", "project");
                        // In EF6 the left key belongs to the entity HasMany was called on, so
                        // projectId holds the Project key and questionaireId holds the
                        // Questionaire key.
                        m.MapLeftKey("projectId");
                        m.MapRightKey("questionaireId");
                    });
        }
    }
}
