/*
 * Maps AreaXSystem, the link row between an Area and a SystemEntity, onto an areaXSystem table for
 * Entity Framework 6, keyed by the pair of their ids and carrying one extra flag column.
 */
using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using System.Data.SqlTypes;

namespace JALNETRA.Data.Configuration
{
    public class AreaXSystemConfiguration : EntityTypeConfiguration<AreaXSystem>
    {
        public AreaXSystemConfiguration() : this("legacy") { }

        public AreaXSystemConfiguration(string schema)
        {
            this.ToTable(schema + ".areaXSystem");
            // The composite key allows one row per area and system pair: EF treats two instances
            // with the same AreaId and SystemId as the same entity, and code must set both ids
            // because neither is generated by the database.
            this.HasKey(x => new { x.AreaId, x.SystemId });

            this.Property(x => x.AreaId)
                .HasColumnName(@"areaId")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(x => x.SystemId)
                .HasColumnName(@"systemId")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            this.Property(x => x.AreaOwnsSystem)
                .HasColumnName(@"areaOwnsSystem")
                .IsRequired()
                .IsFixedLength()
                .IsUnicode(false)
                .HasColumnType("char")
                .HasMaxLength(1);
            // Foreign keys
            this.HasRequired(a => a.Area)
                .WithMany(b => b.AreaXSystem)
                .HasForeignKey(c => c.AreaId);

            this.HasRequired(a => a.SystemEntity)
                .WithMany(b => b.AreaXSystem)
                .HasForeignKey(c => c.SystemId);
        }
    }
}
