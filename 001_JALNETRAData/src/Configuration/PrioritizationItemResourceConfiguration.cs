/*
 * Maps the PrioritizationItemResource entity onto a table for Entity Framework 6. The constructor
 * sets the table, the key, each column's SQL type, nullability and size, and then the foreign-key
 * links to eight other entities. It runs once, when the model is built, so any column change here
 * must match the database schema.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationItemResourceConfiguration : EntityTypeConfiguration<PrioritizationItemResource>
    {
        /// <summary>
        /// The parameterless constructor places the table in the "demand" schema unless a caller
        /// passes another one.
        /// </summary>
        public PrioritizationItemResourceConfiguration() : this("demand")
        {
        }

        public PrioritizationItemResourceConfiguration(string schema)
        {
            // The dotted name "schema.prioritizationItemResource" tells EF6 both the schema and
            // the table name, so the schema argument should not itself contain a dot.
            this.ToTable(schema + ".prioritizationItemResource");
            this.HasKey(x => x.Id);

            // Id is an identity column, so the database assigns it on insert and any value set
            // before saving is ignored.
            this.Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            this.Property(x => x.PrioritizationItemId).HasColumnName("prioritizationItemId").IsRequired().HasColumnType("int");

            this.Property(x => x.ResourceTypeId).HasColumnName("resourceTypeId").IsRequired().HasColumnType("int");

            // ResourceId is a string of up to 100 non-Unicode characters and serves as the foreign
            // key to SystemUser declared further down.
            this.Property(x => x.ResourceId).HasColumnName("resourceId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);

            this.Property(x => x.SupplierTaxId).HasColumnName("supplierTaxId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);

            this.Property(x => x.BudgetItemId).HasColumnName("budgetItemId").IsOptional().HasColumnType("int");

            this.Property(x => x.CostCenterId).HasColumnName("costCenterId").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);

            // A required fixed one-character flag, so every row must store exactly one character
            // here.
            this.Property(x => x.IsInChargeOfProject).HasColumnName("isInChargeOfProject").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);

            this.Property(x => x.HoursPerDay).HasColumnName("hoursPerDay").IsOptional().HasColumnType("int");

            // decimal(15,1) holds at most 14 digits before the point and one after it, for example
            // 12345.6.
            this.Property(x => x.EstimatedWork).HasColumnName("estimatedWork").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);

            this.Property(x => x.TimeUnitId).HasColumnName("timeUnitId").IsRequired().HasColumnType("int");

            // Stored next to EstimatedWork and TimeUnitId with the same precision; the mapping
            // does not compute it from them.
            this.Property(x => x.EstimatedWorkInHour).HasColumnName("estimatedWorkInHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 1);

            this.Property(x => x.EstimatedCost).HasColumnName("estimatedCost").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);

            this.Property(x => x.CurrencyId).HasColumnName("currencyId").IsRequired().HasColumnType("int");

            this.Property(x => x.EstimatedCostDate).HasColumnName("estimatedCostDate").IsOptional().HasColumnType("datetime");

            // No maximum length is set here, unlike the other varchar columns.
            this.Property(x => x.EstimateRationale).HasColumnName("estimateRationale").IsOptional().IsUnicode(false).HasColumnType("varchar");


            // The four optional links below use nullable or optional keys, so a resource row can
            // exist without a budget item, cost center, supplier or user. When a key is set, it
            // must match an existing row.
            this.HasOptional(a => a.BudgetItem).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.BudgetItemId);

            this.HasOptional(a => a.CostCenter).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.CostCenterId);

            this.HasOptional( a => a.Supplier).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.SupplierTaxId);

            this.HasOptional(a => a.SystemUser).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.ResourceId);

            // The four required links below reference non-null keys, so inserting a row fails
            // unless the referenced currency, item, resource type and time unit exist.
            this.HasRequired(a => a.Currency).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.CurrencyId);

            this.HasRequired(a => a.PrioritizationItem).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.PrioritizationItemId);

            this.HasRequired(a => a.ResourceType).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.ResourceTypeId);

            this.HasRequired(a => a.TimeUnit).WithMany(b => b.PrioritizationItemResource).HasForeignKey(c => c.TimeUnitId);
        }
    }
}
