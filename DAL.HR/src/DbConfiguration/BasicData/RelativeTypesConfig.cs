/*
 * Maps RelativeTypes to dbo.RelativeTypes, keyed by RelativeTypeCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class RelativeTypesConfig : IEntityTypeConfiguration<RelativeTypes>
    {
        public void Configure(EntityTypeBuilder<RelativeTypes> builder)
        {
            builder.ToTable("RelativeTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.RelativeTypeCode);
            builder.OwnsAudit();
        }
    }
}
