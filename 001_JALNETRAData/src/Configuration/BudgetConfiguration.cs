/*
 * Maps the Budget entity onto a budget table for Entity Framework 6 and wires it to five other
 * entities. Scalar properties get their column names, types, nullability and lengths. Foreign keys
 * then link each budget to its status, company, currency and instance, and optionally to another
 * budget it was derived from. Unlike the area mappings, its default schema is budget.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.SqlTypes;

namespace JALNETRA.Data.Configuration
{
    public class BudgetConfiguration : EntityTypeConfiguration<Budget>
    {
        /// <summary>
        /// Without an argument the table resolves to budget.budget.
        /// </summary>
        public BudgetConfiguration() : this("budget") { }

        public BudgetConfiguration(string schema)
        {
            this.ToTable(schema + ".budget");
            this.HasKey(x => x.Id);

            this.Property(x => x.Id)
                .HasColumnName(@"id")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // TaxId is a required varchar(20) that doubles as the foreign key to Company, so the
            // Company key it points at has to be a string of a matching type.
            this.Property(x => x.TaxId)
                .HasColumnName(@"taxId")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(20);
            this.Property(x => x.InstanceId)
                .HasColumnName(@"instanceId")
                .IsRequired()
                .HasColumnType("int");
            this.Property(x => x.BudgetStatusId)
                .HasColumnName(@"budgetStatusId")
                .IsRequired()
                .HasColumnType("int");
            this.Property(x => x.CurrencyId)
                .HasColumnName(@"currencyId")
                .IsRequired()
                .HasColumnType("int");
            // DerivedFromId is the only nullable foreign key here; null means the budget was not
            // derived from another one.
            this.Property(x => x.DerivedFromId)
                .HasColumnName(@"derivedFromId")
                .IsOptional()
                .HasColumnType("int");
            this.Property(x => x.Name)
                .HasColumnName(@"name")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(1000);
            this.Property(x => x.FiscalYear)
                .HasColumnName(@"fiscalYear")
                .IsRequired()
                .HasColumnType("int");
            // StartAt and EndsAt are both required datetimes; the mapping does not check that
            // StartAt precedes EndsAt or that either falls in FiscalYear.
            this.Property(x => x.StartAt)
                .HasColumnName(@"startAt")
                .IsRequired()
                .HasColumnType("datetime");
            this.Property(x => x.EndsAt)
                .HasColumnName(@"endsAt")
                .IsRequired()
                .HasColumnType("datetime");
            this.Property(x => x.Comments)
                .HasColumnName(@"comments")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(4000);
            this.Property(x => x.Active)
                .HasColumnName(@"active")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);
            this.Property(x => x.CreatedBy)
                .HasColumnName(@"createdBy")
                .IsRequired()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            this.Property(x => x.CreatedAt)
                .HasColumnName(@"createdAt")
                .IsRequired()
                .HasColumnType("datetime");
            this.Property(x => x.DisabledBy)
                .HasColumnName(@"disabledBy")
                .IsOptional()
                .IsUnicode(false)
                .HasColumnType("varchar")
                .HasMaxLength(100);
            this.Property(x => x.DisabledAt)
                .HasColumnName(@"disabledAt")
                .IsOptional()
                .HasColumnType("datetime");
            // Foreign keys
            this.HasOptional(a => a.Budget1)
                .WithMany(b => b.Budget2)
                .HasForeignKey(c => c.DerivedFromId);

            // The optional self-reference above points Budget1 at the budget named by
            // DerivedFromId, and Budget2 collects the budgets derived from this one. For example,
            // if a budget with Id 7 exists and another has DerivedFromId 7, the second appears in
            // the first's Budget2.
            this.HasRequired(a => a.BudgetStatus)
                .WithMany(b => b.Budget)
                .HasForeignKey(c => c.BudgetStatusId);

            // The Company link joins on the string TaxId rather than on an int id.
            this.HasRequired(a => a.Company)
                .WithMany(b => b.Budget)
                .HasForeignKey(c => c.TaxId);

            this.HasRequired(a => a.Currency)
                .WithMany(b => b.Budget)
                .HasForeignKey(c => c.CurrencyId);

            this.HasRequired(a => a.Instance)
                .WithMany(b => b.Budget)
                .HasForeignKey(c => c.InstanceId);
        }
    }
}
