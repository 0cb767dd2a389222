using JALNETRA.Domain.Entities;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace JALNETRA.Data.Configuration
{
    /// <summary>
    /// Maps application users, keyed by their login string, and their link to profiles.
    /// </summary>
    public class SystemUserConfiguration : EntityTypeConfiguration<SystemUser>
    {
        /// <summary>
        /// Tables default to the "core" schema; the profile join table below is always in "core".
        /// </summary>
        public SystemUserConfiguration() : this("core") { }

        public SystemUserConfiguration(string schema)
        {
            ToTable(schema + ".systemUser");
            HasKey(x => x.Id);

            // The login is the key, assigned by the application; every user id column elsewhere is
            // varchar(100).
            Property(x => x.Id).HasColumnName("id").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100).HasDatabaseGeneratedOption(DatabaseGeneratedOption.None);
            Property(x => x.TaxId).HasColumnName("taxId").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.AreaId).HasColumnName("areaId").IsRequired().HasColumnType("int");
            // Name and last name are 350 each, so "name + ' ' + lastName" fits the varchar(701)
            // full-name columns of the views.
            Property(x => x.Name).HasColumnName("name").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(350);
            Property(x => x.LastName).HasColumnName("lastName").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(350);
            Property(x => x.Pwd).HasColumnName("pwd").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.PwdExpiresOn).HasColumnName("pwdExpiresOn").IsRequired().HasColumnType("datetime");
            Property(x => x.Email).HasColumnName("email").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.Extension).HasColumnName("extension").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(20);
            Property(x => x.JobTitle).HasColumnName("jobTitle").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(200);
            Property(x => x.IsHeadOfArea).HasColumnName("isHeadOfArea").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.CreatedBy).HasColumnName("createdBy").IsRequired().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName("createdAt").IsRequired().HasColumnType("datetime");
            Property(x => x.DisabledBy).HasColumnName("disabledBy").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName("disabledAt").IsOptional().HasColumnType("datetime");
            Property(x => x.Active).HasColumnName("active").IsRequired().IsFixedLength().IsUnicode(false).HasColumnType("char").HasMaxLength(1);
            Property(x => x.ResourceTypeId).HasColumnName("resourceTypeId").IsOptional().HasColumnType("int");
            Property(x => x.Acronym).HasColumnName("acronym").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(10);
            Property(x => x.Avatar).HasColumnName("avatar").IsOptional().IsUnicode(false).HasColumnType("varchar").HasMaxLength(500);
            Property(x => x.CostPerHour).HasColumnName("costPerHour").IsRequired().HasColumnType("decimal").HasPrecision(15, 2);

            HasRequired(a => a.Area_AreaId).WithMany(b => b.SystemUser_AreaId).HasForeignKey(c => c.AreaId);
            HasRequired(a => a.Company).WithMany(b => b.SystemUser).HasForeignKey(c => c.TaxId);
            HasOptional(a => a.ResourceType).WithMany(b => b.SystemUser).HasForeignKey(c => c.ResourceTypeId);
            // Many-to-many with profiles through systemUserProfile, the user-side twin of
            // core.profileGroup. Left key is the user's id, right key the profile's id.
            HasMany(t => t.SystemProfile_SystemProfileId).WithMany(t => t.SystemUser_SystemUserId).Map(m =>
            {
                m.ToTable("systemUserProfile", "core");
                m.MapLeftKey("systemUserId");
                m.MapRightKey("systemProfileId");
            });
        }
    }
}
