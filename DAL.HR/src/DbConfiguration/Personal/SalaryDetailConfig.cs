/*
 * Maps salary lines to dbo.Salary_Details keyed by the SerialAuto column, with no owned audit
 * columns. Each line links many-to-one to its band through BandCode.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class SalaryDetailConfig : IEntityTypeConfiguration<SalaryDetail>
    {
        public void Configure(EntityTypeBuilder<SalaryDetail> builder)
        {
            builder.ToTable("Salary_Details", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.SerialAuto);
            builder.HasOne(e => e.BandCodeNavigation).WithMany().HasForeignKey(e => e.BandCode);
        }
    }
}
