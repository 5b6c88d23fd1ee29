/*
 * Maps WorkQuitTypes to dbo.WorkQuitTypes, keyed by WorkQuitTypeCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class WorkQuitTypesConfig : IEntityTypeConfiguration<WorkQuitTypes>
    {
        public void Configure(EntityTypeBuilder<WorkQuitTypes> builder)
        {
            builder.ToTable("WorkQuitTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.WorkQuitTypeCode);
            builder.OwnsAudit();
        }
    }
}
