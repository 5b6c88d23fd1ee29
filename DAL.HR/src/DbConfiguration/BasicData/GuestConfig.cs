using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class GuestConfig : IEntityTypeConfiguration<Guest>
    {
        public void Configure(EntityTypeBuilder<Guest> builder)
        {
            builder.ToTable("Guests", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.GuestCode);
            // EF generates only short/int/long keys by convention; this byte code is an identity too.
            builder.Property(e => e.GuestCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
