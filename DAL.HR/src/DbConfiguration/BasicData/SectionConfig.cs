/*
 * Maps Section to dbo.Sections, keyed by SectionCode, with no OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class SectionConfig : IEntityTypeConfiguration<Section>
    {
        public void Configure(EntityTypeBuilder<Section> builder)
        {
            builder.ToTable("Sections", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key; Employee points here through SectionCode.
            builder.HasKey(e => e.SectionCode);
        }
    }
}
