/*
 * Configures how Entity Framework maps BudgetItem to a table. The constructor names the table and
 * declares each column's name, SQL type, length and nullability. It then wires six relationships:
 * to area, budget, parent line, item type, cost center and instance. The parameterless constructor
 * only supplies the "budget" schema, so both constructors produce the same mapping apart from the
 * schema.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the lines of a budget; lines nest through ParentId.
    /// </summary>
    public class BudgetItemConfiguration : EntityTypeConfiguration<BudgetItem>
    {
        /// <summary>
        /// Chains to the schema constructor with "budget", so the table becomes budget.budgetItem.
        /// </summary>
        public BudgetItemConfiguration() : this("budget") { }

        public BudgetItemConfiguration(string schema)
        {
            // Schema and table are joined with a dot, which Entity Framework splits into schema
            // and table name; a schema of "x" maps the entity to x.budgetItem.
            ToTable(schema + ".budgetItem");
            HasKey(x => x.Id);

            // The database assigns the id on insert, and Entity Framework reads it back after
            // saving, so a new line's Id keeps its default until SaveChanges completes.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.BudgetId).HasColumnName("budgetId").IsRequired().HasColumnType("int");
            Property(x => x.InstanceId).HasColumnName("instanceId").IsRequired().HasColumnType("int");
            Property(x => x.BudgetItemTypeId).HasColumnName("budgetItemTypeId").IsRequired().HasColumnType("int");
            // A string key of up to 20 characters; it is also the foreign key to CostCenter below,
            // so the cost center's key must have the same string type.
            Property(x => x.CostCenterId).HasColumnName("costCenterId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.RequestedBy).HasColumnName("requestedBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.InBehalfOfAreaId).HasColumnName("inBehalfOfAreaId").IsRequired().HasColumnType("int");
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(1000);
            Property(x => x.Reason).HasColumnName("reason").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            Property(x => x.Comments).HasColumnName("comments").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // IsAsset and Active are stored as single fixed-length characters rather than bits.
            Property(x => x.IsAsset).HasColumnName("isAsset").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            // Precision 5 and scale 2 allow at most 999.99, so a factor of 12.5 is stored as
            // 12.50; null is allowed.
            Property(x => x.AnnualDepreciationFactor).HasColumnName("annualDepreciationFactor").IsOptional().HasColumnType("decimal").HasPrecision(5, 2);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");

            // The area navigation is keyed by InBehalfOfAreaId, not by an AreaId.
            HasRequired(a => a.Area).WithMany(b => b.BudgetItem).HasForeignKey(c => c.InBehalfOfAreaId);
            HasRequired(a => a.Budget).WithMany(b => b.BudgetItem).HasForeignKey(c => c.BudgetId);
            // Self-reference: BudgetItem1 is the parent, BudgetItem2 the children.
            HasOptional(a => a.BudgetItem1).WithMany(b => b.BudgetItem2).HasForeignKey(c => c.ParentId);
            // Every line needs a type; BudgetItemTypeId is a non-nullable int tied to
            // BudgetItemType.
            HasRequired(a => a.BudgetItemType).WithMany(b => b.BudgetItem).HasForeignKey(c => c.BudgetItemTypeId);
            HasRequired(a => a.CostCenter).WithMany(b => b.BudgetItem).HasForeignKey(c => c.CostCenterId);
            HasRequired(a => a.Instance).WithMany(b => b.BudgetItem).HasForeignKey(c => c.InstanceId);
        }
    }
}
