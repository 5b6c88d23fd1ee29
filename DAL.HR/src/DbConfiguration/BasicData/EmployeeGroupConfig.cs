/*
 * Maps EmployeeGroup to its table and EmployeeGroupCode key, and adds no audit columns or
 * relationships.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class EmployeeGroupConfig : IEntityTypeConfiguration<EmployeeGroup>
    {
        public void Configure(EntityTypeBuilder<EmployeeGroup> builder)
        {
            builder.ToTable("EmployeeGroups", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeGroupCode);
        }
    }
}
