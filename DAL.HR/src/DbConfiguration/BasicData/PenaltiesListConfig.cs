/*
 * Maps PenaltiesList to a table with the singular name dbo.PenaltiesList, keyed by PenaltyCode,
 * then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class PenaltiesListConfig : IEntityTypeConfiguration<PenaltiesList>
    {
        public void Configure(EntityTypeBuilder<PenaltiesList> builder)
        {
            builder.ToTable("PenaltiesList", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash.
            builder.HasKey(e => e.PenaltyCode);
            builder.OwnsAudit();
        }
    }
}
