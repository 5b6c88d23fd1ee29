/*
 * Maps the CloseAttendance entity to the dbo CloseAttendance table with a database-generated key,
 * and declares its one-to-many link to CloseAttendanceDetail from this principal side rather than
 * in the detail configuration.
 */
using DAL.HR.Entities.Attendance;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Attendance
{
    public class CloseAttendanceConfig : IEntityTypeConfiguration<CloseAttendance>
    {
        public void Configure(EntityTypeBuilder<CloseAttendance> builder)
        {
            builder.ToTable("CloseAttendance", DatabaseSettingsFields.Schema_dbo);

            builder.HasKey(e => e.CloseAttendanceCode);

            builder.Property(e => e.CloseAttendanceCode).ValueGeneratedOnAdd();
            // Period is stored as tinyint, so it must fit 0 to 255, and PYear as smallint, up to
            // 32767.
            builder.Property(e => e.Period).HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt);
            builder.Property(e => e.PYear).HasColumnType(PropertiesDataTypeSQL.DataTypeSmallInt);
            builder.Property(e => e.SectionCode).HasMaxLength(PropertiesLengthFields._20_).IsRequired();
            builder.Property(e => e.CreatedBy);
            builder.Property(e => e.CreationDate).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);
            // ModifiedBy and ModificationDate accept null, so a row can be saved with no edit
            // recorded.
            builder.Property(e => e.ModifiedBy).IsRequired(false);
            builder.Property(e => e.ModificationDate).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).IsRequired(false);

            // The explicit constraint name replaces the foreign key name EF Core would otherwise
            // generate.
            builder.HasMany(e => e.CloseAttendanceDetail)
                .WithOne(e => e.CloseAttendance)
                .HasForeignKey(e => e.CloseAttendanceCode)
                .HasConstraintName("FK_CloseAttendanceDetail_CloseAttendance");
        }
    }
}
