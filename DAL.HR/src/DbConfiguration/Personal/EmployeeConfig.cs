/*
 * Maps Employee to dbo.Employees, keyed by EmployeeCode, with two one-to-one dependents, a
 * one-to-many salary collection, and ten lookup references each read through its own code column.
 * The dependents hold the foreign key to the employee's code, while the lookups put the foreign
 * key on the employee row. OwnsAudit is applied last.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    /// <summary>
    /// Employees, with the 1:1 extension and social insurance rows keyed by the employee code, the
    /// salary lines, and the lookups the code navigates by their code columns.
    /// </summary>
    public class EmployeeConfig : IEntityTypeConfiguration<Employee>
    {
        public void Configure(EntityTypeBuilder<Employee> builder)
        {
            builder.ToTable("Employees", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeCode);

            // EmployeesExtend is the dependent and its EmployeeExtendCode holds the employee's
            // code; WithOne() gives it no navigation back.
            builder.HasOne(e => e.EmployeesExtend).WithOne().HasForeignKey<EmployeesExtend>(e => e.EmployeeExtendCode);
            builder.HasOne(e => e.SocialInsurance).WithOne().HasForeignKey<SocialInsurance>(e => e.EmployeeCode);
            // Each SalaryDetails row holds EmployeeCode, so one employee has many salary lines.
            builder.HasMany(e => e.SalaryDetails).WithOne().HasForeignKey(e => e.EmployeeCode);

            builder.HasOne(e => e.DepartmentCodeNavigation).WithMany().HasForeignKey(e => e.DepartmentCode);
            builder.HasOne(e => e.DivisionCodeNavigation).WithMany().HasForeignKey(e => e.DivisionCode);
            builder.HasOne(e => e.SectionCodeNavigation).WithMany().HasForeignKey(e => e.SectionCode);
            builder.HasOne(e => e.PositionCodeNavigation).WithMany().HasForeignKey(e => e.PositionCode);
            builder.HasOne(e => e.LocationCodeNavigation).WithMany().HasForeignKey(e => e.LocationCode);
            builder.HasOne(e => e.LevelCodeNavigation).WithMany().HasForeignKey(e => e.LevelCode);
            builder.HasOne(e => e.NationalityCodeNavigation).WithMany().HasForeignKey(e => e.NationalityCode);
            // The foreign key column is MaritalCode, not a name matching the navigation.
            builder.HasOne(e => e.MaritalStatusCodeNavigation).WithMany().HasForeignKey(e => e.MaritalCode);
            builder.HasOne(e => e.CurrencyCodeNavigation).WithMany().HasForeignKey(e => e.CurrencyCode);
            builder.HasOne(e => e.EmployeeGradeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeGradeCode);

            builder.OwnsAudit();
        }
    }
}
