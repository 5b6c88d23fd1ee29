using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class HealthCardConfig : IEntityTypeConfiguration<HealthCard>
    {
        public void Configure(EntityTypeBuilder<HealthCard> builder)
        {
            builder.ToTable("HealthCard", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeCode);
            // One row per employee: the key is the employee code the caller sets.
            builder.Property(e => e.EmployeeCode).ValueGeneratedNever();
            builder.OwnsAudit();
        }
    }
}
