/*
 * Maps TaxSheet to dbo.TaxSheets, keyed by TaxSheetCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class TaxSheetConfig : IEntityTypeConfiguration<TaxSheet>
    {
        public void Configure(EntityTypeBuilder<TaxSheet> builder)
        {
            builder.ToTable("TaxSheets", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.TaxSheetCode);
            builder.OwnsAudit();
        }
    }
}
