/*
 * Maps KeepingType to dbo.KeepingTypes, keyed by KeepingTypeCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class KeepingTypeConfig : IEntityTypeConfiguration<KeepingType>
    {
        public void Configure(EntityTypeBuilder<KeepingType> builder)
        {
            builder.ToTable("KeepingTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.KeepingTypeCode);
            builder.OwnsAudit();
        }
    }
}
