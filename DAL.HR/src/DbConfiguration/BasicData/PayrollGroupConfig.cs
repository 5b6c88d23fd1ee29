/*
 * Maps PayrollGroup to dbo.PayrollGroups, keyed by PayrollGroupCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class PayrollGroupConfig : IEntityTypeConfiguration<PayrollGroup>
    {
        public void Configure(EntityTypeBuilder<PayrollGroup> builder)
        {
            builder.ToTable("PayrollGroups", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.PayrollGroupCode);
            builder.OwnsAudit();
        }
    }
}
