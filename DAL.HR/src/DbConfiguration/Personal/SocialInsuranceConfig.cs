/*
 * Maps social insurance to dbo.SocialInsurance keyed by EmployeeCode, allowing one row per
 * employee, reached from Employee.SocialInsurance. No audit columns are mapped.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class SocialInsuranceConfig : IEntityTypeConfiguration<SocialInsurance>
    {
        public void Configure(EntityTypeBuilder<SocialInsurance> builder)
        {
            builder.ToTable("SocialInsurance", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeCode);
        }
    }
}
