/*
 * Maps resignation reasons to dbo.EmployeeResignationReasons with owned audit columns. They are
 * keyed by their own code rather than by employee, and no relationships are configured here.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class EmployeeResignationReasonConfig : IEntityTypeConfiguration<EmployeeResignationReason>
    {
        public void Configure(EntityTypeBuilder<EmployeeResignationReason> builder)
        {
            builder.ToTable("EmployeeResignationReasons", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeeResignationReasonCode);
            builder.OwnsAudit();
        }
    }
}
