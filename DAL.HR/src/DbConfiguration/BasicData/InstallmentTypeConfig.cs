/*
 * Maps InstallmentType to dbo.InstallmentTypes, keyed by InstallmentTypeCode, then applies
 * OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class InstallmentTypeConfig : IEntityTypeConfiguration<InstallmentType>
    {
        public void Configure(EntityTypeBuilder<InstallmentType> builder)
        {
            builder.ToTable("InstallmentTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.InstallmentTypeCode);
            builder.OwnsAudit();
        }
    }
}
