/*
 * Maps the criminal investigation entity to dbo.EmployeeCriminalInvestigations with owned audit
 * columns, and ties it one-to-one to its employee.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    /// <summary>
    /// One row per employee: the key is the employee's code.
    /// </summary>
    public class EmployeeCriminalInvestigationConfig : IEntityTypeConfiguration<EmployeeCriminalInvestigation>
    {
        public void Configure(EntityTypeBuilder<EmployeeCriminalInvestigation> builder)
        {
            builder.ToTable("EmployeeCriminalInvestigations", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeCode);
            // The foreign key is the primary key itself, and Employee has no inverse navigation,
            // so an investigation row needs its employee row to exist first.
            builder.HasOne(e => e.EmployeeCodeNavigation).WithOne().HasForeignKey<EmployeeCriminalInvestigation>(e => e.EmployeeCode);
            builder.OwnsAudit();
        }
    }
}
