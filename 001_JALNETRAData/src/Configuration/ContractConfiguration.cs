/*
 * Maps Contract to conman.contract by default. The constructor declares every column with its SQL
 * type, length and nullability. It then configures five relationships: required links to status,
 * type and supplier, and two optional links to Area, one for the owning area and one for the
 * managing area. Several ids are mapped only as columns, so Entity Framework tracks them as
 * numbers and the caller keeps them consistent.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps supplier contracts. Systems require a contract; events, cross areas and cross instances
    /// hang from it.
    /// </summary>
    public class ContractConfiguration : EntityTypeConfiguration<Contract>
    {
        /// <summary>
        /// Supplies the "conman" schema to the other constructor.
        /// </summary>
        public ContractConfiguration() : this("conman") { }

        public ContractConfiguration(string schema)
        {
            ToTable(schema + ".contract");
            HasKey(x => x.Id);

            // Generated by the database on insert and read back after saving.
            Property(x => x.Id).HasColumnName("id").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            // A required varchar(20) that also serves as the foreign key to Supplier, so
            // Supplier's key is a string of the same type.
            Property(x => x.SupplierTaxId).HasColumnName("supplierTaxId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            // StartAt and EndsAt are both required, so every contract is saved with both dates.
            Property(x => x.StartAt).HasColumnName("startAt").IsRequired().HasColumnType("datetime");
            Property(x => x.EndsAt).HasColumnName("endsAt").IsRequired().HasColumnType("datetime");
            Property(x => x.Comments).HasColumnName("comments").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            Property(x => x.LastQa).HasColumnName("lastQa").IsOptional().HasColumnType("datetime");
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            // ParentId, OriginalContractId and PreviousContractId have no navigation, so they are
            // mapped as plain columns.
            Property(x => x.ParentId).HasColumnName("parentId").IsOptional().HasColumnType("int");
            Property(x => x.ContractStatusId).HasColumnName("contractStatusId").IsRequired().HasColumnType("int");
            // OwnedByAreaId and ManagedByAreaId are nullable because both Area relationships below
            // are optional.
            Property(x => x.OwnedByAreaId).HasColumnName("ownedByAreaId").IsOptional().HasColumnType("int");
            Property(x => x.ManagedByAreaId).HasColumnName("managedByAreaId").IsOptional().HasColumnType("int");
            Property(x => x.OriginalContractId).HasColumnName("originalContractId").IsOptional().HasColumnType("int");
            Property(x => x.PreviousContractId).HasColumnName("previousContractId").IsOptional().HasColumnType("int");
            // Precision 15 and scale 2 allow 13 digits before the point, up to 9999999999999.99;
            // the installment and amount columns below share this size.
            Property(x => x.Investment).HasColumnName("investment").IsOptional().HasColumnType("decimal").HasPrecision(15, 2);
            Property(x => x.InitialMontlyInstallment).HasColumnName("initialMontlyInstallment").IsOptional().HasColumnType("decimal").HasPrecision(15, 2);
            // Unlike InitialMontlyInstallment, this column is a required int rather than a
            // decimal, so it holds no fraction.
            Property(x => x.MonthlyInstallment).HasColumnName("monthlyInstallment").IsRequired().HasColumnType("int");
            Property(x => x.Amount).HasColumnName("amount").IsOptional().HasColumnType("decimal").HasPrecision(15, 2);
            // No Currency navigation exists here, so the currency is a plain id.
            Property(x => x.CurrencyId).HasColumnName("currencyId").IsRequired().HasColumnType("int");
            // The five early-termination columns are all optional, so a contract can be saved with
            // every one of them null.
            Property(x => x.EarlyTerminatedBy).HasColumnName("earlyTerminatedBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.EarlyTerminatedAt).HasColumnName("earlyTerminatedAt").IsOptional().HasColumnType("datetime");
            Property(x => x.EarlyTerminatedReason).HasColumnName("earlyTerminatedReason").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(4000);
            Property(x => x.EarlyTerminatedApprovalBy).HasColumnName("earlyTerminatedApprovalBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.EarlyTerminatedApprovalAt).HasColumnName("earlyTerminatedApprovalAt").IsOptional().HasColumnType("datetime");
            // A required foreign key to ContractType, configured below.
            Property(x => x.ContractTypeId).HasColumnName("contractTypeId").IsRequired().HasColumnType("int");

            // Status and type ids are non-nullable ints, and these relationships tie them to
            // ContractStatus and ContractType.
            HasRequired(a => a.ContractStatus).WithMany(b => b.Contract).HasForeignKey(c => c.ContractStatusId);
            HasRequired(a => a.ContractType).WithMany(b => b.Contract).HasForeignKey(c => c.ContractTypeId);
            // Supplier has no contract collection, so WithMany() is empty.
            HasRequired(a => a.Supplier).WithMany().HasForeignKey(c => c.SupplierTaxId);
            // Area is referenced twice; each navigation pairs with the collection named after the
            // same key.
            HasOptional(a => a.Area_OwnedByAreaId).WithMany(b => b.Contract_OwnedByAreaId).HasForeignKey(c => c.OwnedByAreaId);
            // Optional, so a contract may have no managing area; ManagedByAreaId stays null then.
            HasOptional(a => a.Area_ManagedByAreaId).WithMany(b => b.Contract_ManagedByAreaId).HasForeignKey(c => c.ManagedByAreaId);
        }
    }
}
