/*
 * Maps PenaltyCategories to dbo.PenaltyCategories, keyed by PenaltyCategoryCode, then applies
 * OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class PenaltyCategoriesConfig : IEntityTypeConfiguration<PenaltyCategories>
    {
        public void Configure(EntityTypeBuilder<PenaltyCategories> builder)
        {
            builder.ToTable("PenaltyCategories", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.PenaltyCategoryCode);
            builder.OwnsAudit();
        }
    }
}
