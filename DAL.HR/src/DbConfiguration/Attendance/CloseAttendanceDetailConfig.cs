/*
 * Maps CloseAttendanceDetail to the dbo CloseAttendanceDetail table with a database-generated key;
 * its link to the header row is set up in CloseAttendanceConfig.
 */
using DAL.HR.Entities.Attendance;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Attendance
{
    public class CloseAttendanceDetailConfig : IEntityTypeConfiguration<CloseAttendanceDetail>
    {
        public void Configure(EntityTypeBuilder<CloseAttendanceDetail> builder)
        {
            builder.ToTable("CloseAttendanceDetail", DatabaseSettingsFields.Schema_dbo);

            builder.HasKey(e => e.CloseAttendanceDetailCode);

            builder.Property(e => e.CloseAttendanceDetailCode).ValueGeneratedOnAdd();
            // Mapped here as a plain column; CloseAttendanceConfig makes it the foreign key to
            // CloseAttendance.
            builder.Property(e => e.CloseAttendanceCode);
            builder.Property(e => e.EmployeeCode);
            // Unlike the header's CreationDate, this one accepts null.
            builder.Property(e => e.CreationDate).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);
        }
    }
}
