/*
 * Maps ContractCrossArea to conman.contractCrossArea by default as a join row linking one contract
 * to one area. The row carries IsOwner and audit columns, so it is mapped as an entity with two
 * required relationships rather than as a plain many-to-many, which in Entity Framework cannot
 * hold extra columns.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps the link between contracts and the areas that share them. The pair of ids is the key.
    /// </summary>
    public class ContractCrossAreaConfiguration : EntityTypeConfiguration<ContractCrossArea>
    {
        /// <summary>
        /// Supplies the "conman" schema.
        /// </summary>
        public ContractCrossAreaConfiguration() : this("conman") { }

        public ContractCrossAreaConfiguration(string schema)
        {
            ToTable(schema + ".contractCrossArea");
            // Each contract and area pair can appear once; a second row for the same pair collides
            // with this key.
            HasKey(x => new { x.ContractId, x.AreaId });

            // None: the database generates neither id, so both must be set to existing Contract
            // and Area ids before saving.
            Property(x => x.ContractId).HasColumnName("contractId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.AreaId).HasColumnName("areaId").IsRequired().HasColumnType("int").HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            // A single-character flag for each pair, stored as char(1).
            Property(x => x.IsOwner).HasColumnName("isOwner").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");

            HasRequired(a => a.Contract).WithMany(b => b.ContractCrossArea).HasForeignKey(c => c.ContractId);
            HasRequired(a => a.Area).WithMany(b => b.ContractCrossArea).HasForeignKey(c => c.AreaId);
        }
    }
}
