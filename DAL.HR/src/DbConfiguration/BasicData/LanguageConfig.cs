/*
 * Maps Language to dbo.Languages, keyed by LanguageCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class LanguageConfig : IEntityTypeConfiguration<Language>
    {
        public void Configure(EntityTypeBuilder<Language> builder)
        {
            builder.ToTable("Languages", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.LanguageCode);
            builder.OwnsAudit();
        }
    }
}
