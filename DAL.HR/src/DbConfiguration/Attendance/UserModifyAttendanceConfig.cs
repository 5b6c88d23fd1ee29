/*
 * Maps the UserModifyAttendance entity with Entity Framework Core to a table of the same name in
 * the dbo schema constant, keyed by UserModifyAttendanceCode.
 */
using DAL.HR.Entities.Attendance;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Attendance
{
    public class UserModifyAttendanceConfig : IEntityTypeConfiguration<UserModifyAttendance>
    {
        public void Configure(EntityTypeBuilder<UserModifyAttendance> builder)
        {
            builder.ToTable(nameof(UserModifyAttendance), DatabaseSettingsFields.Schema_dbo);

            builder.HasKey(e => e.UserModifyAttendanceCode);
            // The key is generated by the database on insert, so new entities leave it unset.
            builder.Property(e => e.UserModifyAttendanceCode).ValueGeneratedOnAdd();

            builder.Property(e => e.SecurityUserCode);
            builder.Property(e => e.PeriodAllowedModifiedBeforeTodayDate);        
            builder.Property(e => e.PeriodAllowedModifiedAfterTodayDate);        
            builder.Property(e => e.CreatedBy);
            builder.Property(e => e.CreationDate).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);
            builder.Property(e => e.ModifiedBy).IsRequired(false);
            // Only ModifiedBy and ModificationDate are optional, and both date columns use the
            // shared DataTypeDateTime SQL type.
            builder.Property(e=> e.ModificationDate).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);           

        }
    }
}
