/*
 * Maps Position to dbo.Positions, keyed by PositionCode, with no OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class PositionConfig : IEntityTypeConfiguration<Position>
    {
        public void Configure(EntityTypeBuilder<Position> builder)
        {
            builder.ToTable("Positions", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key; Employee points here through PositionCode.
            builder.HasKey(e => e.PositionCode);
        }
    }
}
