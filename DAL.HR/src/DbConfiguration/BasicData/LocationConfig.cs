/*
 * Maps Location to dbo.Locations, keyed by LocationCode, with no OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class LocationConfig : IEntityTypeConfiguration<Location>
    {
        public void Configure(EntityTypeBuilder<Location> builder)
        {
            builder.ToTable("Locations", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key; Employee points here through LocationCode.
            builder.HasKey(e => e.LocationCode);
        }
    }
}
