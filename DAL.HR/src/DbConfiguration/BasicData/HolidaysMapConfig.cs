/*
 * Maps HolidaysMap rows to dbo.HolidaysMaps, keyed by Serial, with each row linked to a Religion
 * through ReligionCode, then applies OwnsAudit.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class HolidaysMapConfig : IEntityTypeConfiguration<HolidaysMap>
    {
        public void Configure(EntityTypeBuilder<HolidaysMap> builder)
        {
            builder.ToTable("HolidaysMaps", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.Serial);
            // WithMany() without an argument leaves Religion with no collection of these rows, so
            // only this side navigates.
            builder.HasOne(e => e.ReligionNavigation).WithMany().HasForeignKey(e => e.ReligionCode);
            builder.OwnsAudit();
        }
    }
}
