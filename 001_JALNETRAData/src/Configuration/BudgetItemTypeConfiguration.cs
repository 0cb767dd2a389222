/*
 * Maps BudgetItemType to domain.budgetItemType by default, fixing each column's name, type, length
 * and nullability. One optional self-relationship lets types form a tree. BudgetItem refers to
 * these rows through its required BudgetItemTypeId.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the hierarchical lookup of budget item types. Like the other lookups it lives in
    /// "domain".
    /// </summary>
    public class BudgetItemTypeConfiguration : EntityTypeConfiguration<BudgetItemType>
    {
        /// <summary>
        /// Passes the "domain" schema to the other constructor; any other schema maps the same
        /// entity to that schema's budgetItemType table.
        /// </summary>
        public BudgetItemTypeConfiguration() : this("domain") { }

        public BudgetItemTypeConfiguration(string schema)
        {
            ToTable(schema + ".budgetItemType");
            HasKey(x => x.Id);

            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // Nullable: a type with no parent is a root of the tree, and a child's ParentId holds
            // its parent's id.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.Title).HasColumnName("title").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.Description).HasColumnName("description").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            // A required single-character flag, stored as fixed-length char(1) like Active below.
            Property(x => x.IsRunTheCompany).HasColumnName("isRunTheCompany").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            // DisabledBy and the timestamp below are both optional, so an active type leaves them
            // null.
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            // Spelled "dsabledAt", as the property.
            Property(x => x.DsabledAt).HasColumnName("dsabledAt").IsOptional().HasColumnType("datetime");

            // Self-reference: BudgetItemType1 is the parent, BudgetItemType2 the children.
            HasOptional(a => a.BudgetItemType1).WithMany(b => b.BudgetItemType2).HasForeignKey(c => c.ParentId);
        }
    }
}
