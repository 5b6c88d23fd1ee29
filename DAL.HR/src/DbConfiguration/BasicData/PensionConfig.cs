/*
 * Maps Pension to dbo.Pensions, keyed by PensionCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class PensionConfig : IEntityTypeConfiguration<Pension>
    {
        public void Configure(EntityTypeBuilder<Pension> builder)
        {
            builder.ToTable("Pensions", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.PensionCode);
            builder.OwnsAudit();
        }
    }
}
