/*
 * Maps EmployeeGrade to its table with EmployeeGradeCode as key. OwnsAudit requires the entity to
 * carry an Audit property, or model building fails.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class EmployeeGradeConfig : IEntityTypeConfiguration<EmployeeGrade>
    {
        public void Configure(EntityTypeBuilder<EmployeeGrade> builder)
        {
            builder.ToTable("EmployeeGrades", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeGradeCode);
            builder.OwnsAudit();
        }
    }
}
