/*
 * Maps leave transactions to dbo.LeaveTransaction keyed by LeaveTransactionCode. The audit goes
 * through OwnsAuditNavigation instead of OwnsAudit, so its user codes can be followed to
 * SecurityUser rows.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class LeaveTransactionConfig : IEntityTypeConfiguration<LeaveTransaction>
    {
        public void Configure(EntityTypeBuilder<LeaveTransaction> builder)
        {
            builder.ToTable("LeaveTransaction", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.LeaveTransactionCode);
            builder.OwnsAuditNavigation();
        }
    }
}
