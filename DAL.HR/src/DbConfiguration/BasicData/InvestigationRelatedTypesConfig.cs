/*
 * Maps InvestigationRelatedTypes to dbo.InvestigationRelatedTypes, keyed by
 * InvestigationRelatedCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class InvestigationRelatedTypesConfig : IEntityTypeConfiguration<InvestigationRelatedTypes>
    {
        public void Configure(EntityTypeBuilder<InvestigationRelatedTypes> builder)
        {
            builder.ToTable("InvestigationRelatedTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.InvestigationRelatedCode);
            builder.OwnsAudit();
        }
    }
}
