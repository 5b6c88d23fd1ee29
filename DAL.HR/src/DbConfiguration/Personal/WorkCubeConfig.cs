using DAL.HR.Entities.Personal;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class WorkCubeConfig : IEntityTypeConfiguration<WorkCube>
    {
        public void Configure(EntityTypeBuilder<WorkCube> builder)
        {
            builder.ToTable("WorkCube", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeCode);
            // One row per employee: the key is the employee code the caller sets.
            builder.Property(e => e.EmployeeCode).ValueGeneratedNever();
            builder.OwnsAudit();
        }
    }
}
