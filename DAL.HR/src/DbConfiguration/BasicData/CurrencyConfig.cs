using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class CurrencyConfig : IEntityTypeConfiguration<Currency>
    {
        public void Configure(EntityTypeBuilder<Currency> builder)
        {
            builder.ToTable("Currencies", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.CurrencyCode);
            // EF generates only short/int/long keys by convention; this byte code is an identity too.
            builder.Property(e => e.CurrencyCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
