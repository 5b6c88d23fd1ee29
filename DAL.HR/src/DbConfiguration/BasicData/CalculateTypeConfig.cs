/*
 * Maps CalculateType to its table, key and audit columns. HRContext has no DbSet for it, so the
 * model gets it through this configuration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class CalculateTypeConfig : IEntityTypeConfiguration<CalculateType>
    {
        public void Configure(EntityTypeBuilder<CalculateType> builder)
        {
            builder.ToTable("CalculateTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.CalculateTypeCode);
            builder.OwnsAudit();
        }
    }
}
