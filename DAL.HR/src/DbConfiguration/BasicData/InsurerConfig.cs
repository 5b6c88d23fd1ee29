/*
 * Maps Insurer to dbo.Insurers, keyed by InsurerCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class InsurerConfig : IEntityTypeConfiguration<Insurer>
    {
        public void Configure(EntityTypeBuilder<Insurer> builder)
        {
            builder.ToTable("Insurers", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.InsurerCode);
            builder.OwnsAudit();
        }
    }
}
