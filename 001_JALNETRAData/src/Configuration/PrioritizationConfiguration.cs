/*
 * Maps the Prioritization entity to the prioritization table with Entity Framework's fluent API:
 * column names, SQL types, nullability, lengths and the identity key, plus three foreign-key
 * relationships. Nothing runs at query time. The constructor's calls are recorded into the model
 * when this configuration is registered with the model builder. The schema argument decides which
 * database schema the table is placed in.
 */
using System.Data.Entity.ModelConfiguration;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Linq.Expressions;
using JALNETRA.Domain.Entities;

namespace JALNETRA.Data.Configuration
{
    public class PrioritizationConfiguration : EntityTypeConfiguration<Prioritization>
    {
        /// <summary>
        /// The parameterless form chains to the schema overload with "demand", which gives the
        /// table name demand.prioritization.
        /// </summary>
        public PrioritizationConfiguration() : this("demand") {}

        public PrioritizationConfiguration(string schema)
        {
            // The schema and table are joined with a dot. Entity Framework reads that dotted name
            // as a schema-qualified table rather than as a table whose name contains a dot.
            ToTable(schema + ".prioritization");
            HasKey(x => x.Id);

            // Identity means the database assigns the id on insert and EF reads it back after
            // saving, so a value set on a new entity is not what ends up stored.
            Property(x => x.Id).HasColumnName(@"id").HasColumnType(@"int").IsRequired().HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            Property(x => x.AreaId).HasColumnName(@"areaId").HasColumnType(@"int").IsRequired();
            // InstanceId is the only optional key in this table. A null means the row belongs to
            // no instance, which matches the HasOptional relationship below.
            Property(x => x.InstanceId).HasColumnName(@"instanceId").HasColumnType(@"int").IsOptional();
            Property(x => x.MeetingStatusId).HasColumnName(@"meetingStatusId").HasColumnType(@"int").IsRequired();
            // The text columns are non-Unicode varchar with lengths in characters. For example,
            // Scope holds at most 4000 and Location 1000.
            Property(x => x.Scope).HasColumnName(@"scope").HasColumnType(@"varchar").IsRequired().IsUnicode(false).HasMaxLength(4000);
            Property(x => x.MeetingDate).HasColumnName(@"meetingDate").HasColumnType(@"datetime").IsRequired();
            Property(x => x.Location).HasColumnName(@"location").HasColumnType(@"varchar").IsRequired().IsUnicode(false).HasMaxLength(1000);
            Property(x => x.CreatedBy).HasColumnName(@"createdBy").HasColumnType(@"varchar").IsRequired().IsUnicode(false).HasMaxLength(100);
            Property(x => x.CreatedAt).HasColumnName(@"createdAt").HasColumnType(@"datetime").IsRequired();
            Property(x => x.AgreedBy).HasColumnName(@"agreedBy").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.AgreedAt).HasColumnName(@"agreedAt").HasColumnType(@"datetime").IsOptional();
            Property(x => x.DisabledBy).HasColumnName(@"disabledBy").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.DisabledAt).HasColumnName(@"disabledAt").HasColumnType(@"datetime").IsOptional();
            Property(x => x.ApprovalRequestBy).HasColumnName(@"approvalRequestBy").HasColumnType(@"varchar").IsOptional().IsUnicode(false).HasMaxLength(100);
            Property(x => x.ApprovalRequestAt).HasColumnName(@"approvalRequestAt").HasColumnType(@"datetime").IsOptional();
            // RejectReason is the only text column here with no maximum length configured.
            Property(x => x.RejectReason).HasColumnName(@"rejectReason").HasColumnType(@"varchar").IsOptional().IsUnicode(false);
            HasOptional(a => a.Instance).WithMany(b => b.Prioritization).HasForeignKey(c => c.InstanceId); //FK_prioritization_instance
            // Area and MeetingStatus are required, so their key columns are non-null ints and each
            // row must point at an existing row in both related tables.
            HasRequired(a => a.Area).WithMany(b => b.Prioritization).HasForeignKey(c => c.AreaId); //FK_prioritization_area
            HasRequired(a => a.MeetingStatus).WithMany(b => b.Prioritization).HasForeignKey(c => c.MeetingStatusId); //FK_prioritization_meetingStatus
        }
    }

}
