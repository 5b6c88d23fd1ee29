/*
 * Maps BusDirections to its table with DirectionCode as key, a name that differs from the
 * entity's, and adds the owned audit columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BusDirectionsConfig : IEntityTypeConfiguration<BusDirections>
    {
        public void Configure(EntityTypeBuilder<BusDirections> builder)
        {
            builder.ToTable("BusDirections", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.DirectionCode);
            builder.OwnsAudit();
        }
    }
}
