using DAL.HR.Entities.Personal;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class MilitaryDataConfig : IEntityTypeConfiguration<MilitaryData>
    {
        public void Configure(EntityTypeBuilder<MilitaryData> builder)
        {
            builder.ToTable("MilitaryData", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeCode);
            // One row per employee: the key is the employee code the caller sets.
            builder.Property(e => e.EmployeeCode).ValueGeneratedNever();
            builder.OwnsAudit();
        }
    }
}
