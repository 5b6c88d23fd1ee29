/*
 * Maps HealthIDType to its table keyed on HealthIDTypeCode, with the owned audit columns, which
 * make CreatedBy and CreationDate required.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class HealthIDTypeConfig : IEntityTypeConfiguration<HealthIDType>
    {
        public void Configure(EntityTypeBuilder<HealthIDType> builder)
        {
            builder.ToTable("HealthIDTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.HealthIDTypeCode);
            builder.OwnsAudit();
        }
    }
}
