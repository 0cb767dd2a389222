/*
 * Maps the ProjectStepResource entity to a database table with the Entity Framework 6 fluent API.
 * It sets column names, SQL types, nullability and foreign keys to eight related entities. The
 * parameterless constructor passes the schema "project" to the second constructor, which makes
 * every mapping call. Optional links go with nullable columns, and required links go with required
 * int columns.
 */
using JALNETRA.Domain.Entities;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class ProjectStepResourceConfiguration : EntityTypeConfiguration<ProjectStepResource>
    {
        /// <summary>
        /// Chaining here keeps all mappings in one constructor, while callers that name no schema
        /// get "project".
        /// </summary>
        public ProjectStepResourceConfiguration() : this("project")
        {
        }

        /// <summary>
        /// The schema is joined to the table name with a dot, so passing "audit" would map the
        /// entity to audit.projectStepResource with no other change.
        /// </summary>
        public ProjectStepResourceConfiguration(string schema)
        {
            //Table
            ToTable(schema + ".projectStepResource");
            // Id is the only key column. Because of the identity option below, the database
            // assigns it on insert and EF reads it back, so a value set in code is not stored.
            HasKey(x => x.Id);

            //Coluns
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.Identity);
            Property(x => x.ProjectStepId).HasColumnName("projectStepId").IsRequired().HasColumnType("int");
            Property(x => x.ResourceTypeId).HasColumnName("resourceTypeId").IsRequired().HasColumnType("int");
            // ResourceId is a string of up to 100 characters. It serves as the foreign key to
            // SystemUser below, and null leaves the row without a system user.
            Property(x => x.ResourceId).HasColumnName("resourceId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.SupplierTaxId).HasColumnName("supplierTaxId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.BudgetItemId).HasColumnName("budgetItemId").IsOptional().HasColumnType("int");
            Property(x => x.CostCenterId).HasColumnName("costCenterId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            // The flag is kept as one fixed-width non-Unicode character, not as a bit column.
            Property(x => x.IsInChargeOfProject).HasColumnName("isInChargeOfProject").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.HoursPerDay).HasColumnName("hoursPerDay").IsOptional().HasColumnType("int");
            // Precision (15, 1) allows 14 digits before the point and one after, so 12.5 is stored
            // exactly but 12.25 is not. EstimatedWorkInHour uses the same scale.
            Property(x => x.EstimatedWork).HasColumnName("estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            Property(x => x.TimeUnitId).HasColumnName("timeUnitId").IsRequired().HasColumnType("int");
            Property(x => x.EstimatedWorkInHour).HasColumnName("estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);
            // Cost keeps two decimals, which leaves 13 digits before the point.
            Property(x => x.EstimatedCost).HasColumnName("estimatedCost").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.CurrencyId).HasColumnName("currencyId").IsRequired().HasColumnType("int");
            Property(x => x.EstimatedCostDate).HasColumnName("estimatedCostDate").IsOptional().HasColumnType("datetime");
            // No maximum length is set here, unlike the other varchar columns.
            Property(x => x.EstimateRationale).HasColumnName("estimateRationale").IsOptional().IsUnicode(false).HasColumnType("varchar");

            //Navigation
            HasOptional(a => a.BudgetItem).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.BudgetItemId);
            // These optional links, like the BudgetItem link above them, let their foreign keys be
            // null. Each principal entity exposes a ProjectStepResource collection as the inverse
            // side.
            HasOptional(a => a.CostCenter).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.CostCenterId);
            HasOptional(a => a.Supplier).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.SupplierTaxId);
            HasOptional(a => a.SystemUser).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.ResourceId);
            // These required links pair with the non-null int columns above, so every row must
            // point at a currency, a project step, a resource type and a time unit.
            HasRequired(a => a.Currency).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.CurrencyId);
            HasRequired(a => a.ProjectStep).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.ProjectStepId);
            HasRequired(a => a.ResourceType).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.ResourceTypeId);
            HasRequired(a => a.TimeUnit).WithMany(b => b.ProjectStepResource).HasForeignKey(c => c.TimeUnitId);
        }
    }
}
