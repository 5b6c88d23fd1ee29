/*
 * Maps Department to its table and DepartmentCode key, without the OwnsAudit call that most lookup
 * configurations make.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class DepartmentConfig : IEntityTypeConfiguration<Department>
    {
        public void Configure(EntityTypeBuilder<Department> builder)
        {
            builder.ToTable("Departments", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.DepartmentCode);
        }
    }
}
