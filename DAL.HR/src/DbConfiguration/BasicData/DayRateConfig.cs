using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class DayRateConfig : IEntityTypeConfiguration<DayRate>
    {
        public void Configure(EntityTypeBuilder<DayRate> builder)
        {
            builder.ToTable("DayRates", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.DayRateCode);
            // EF generates only short/int/long keys by convention; this byte code is an identity too.
            builder.Property(e => e.DayRateCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
