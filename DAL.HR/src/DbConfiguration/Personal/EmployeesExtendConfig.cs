/*
 * Maps the employee extension entity to dbo.EmployeesExtend, keyed by EmployeeExtendCode rather
 * than EmployeeCode. Unlike most sibling configurations, it maps no owned audit columns.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class EmployeesExtendConfig : IEntityTypeConfiguration<EmployeesExtend>
    {
        public void Configure(EntityTypeBuilder<EmployeesExtend> builder)
        {
            builder.ToTable("EmployeesExtend", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeExtendCode);
        }
    }
}
