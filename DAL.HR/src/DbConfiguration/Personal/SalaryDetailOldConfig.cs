/*
 * Maps the old salary lines held by promotions to dbo.Salary_DetailsOld, keyed by SerialAuto. Each
 * line links many-to-one to its band through BandCode.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class SalaryDetailOldConfig : IEntityTypeConfiguration<SalaryDetailOld>
    {
        public void Configure(EntityTypeBuilder<SalaryDetailOld> builder)
        {
            builder.ToTable("Salary_DetailsOld", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.SerialAuto);
            builder.HasOne(e => e.BandCodeNavigation).WithMany().HasForeignKey(e => e.BandCode);
        }
    }
}
