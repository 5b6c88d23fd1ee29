/*
 * Maps MedicalType to dbo.MedicalTypes, keyed by MedicalTypeCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class MedicalTypeConfig : IEntityTypeConfiguration<MedicalType>
    {
        public void Configure(EntityTypeBuilder<MedicalType> builder)
        {
            builder.ToTable("MedicalTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.MedicalTypeCode);
            builder.OwnsAudit();
        }
    }
}
