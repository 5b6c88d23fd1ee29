/*
 * Maps SecurityUserEmployee to dbo.SecurityUserEmployee, one row per user and employee pair.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Common
{
    public class SecurityUserEmployeeConfig : IEntityTypeConfiguration<SecurityUserEmployee>
    {
        public void Configure(EntityTypeBuilder<SecurityUserEmployee> builder)
        {
            builder.ToTable("SecurityUserEmployee", DatabaseSettingsFields.Schema_dbo);
            // Composite key of SecurityUserCode then EmployeeCode; adding the same pair twice is a
            // key conflict, while one user may link to many employees.
            builder.HasKey(e => new { e.SecurityUserCode, e.EmployeeCode });
        }
    }
}
