using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BankConfig : IEntityTypeConfiguration<Bank>
    {
        public void Configure(EntityTypeBuilder<Bank> builder)
        {
            builder.ToTable("Banks", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.BankCode);
            // EF generates only short/int/long keys by convention; this byte code is an identity too.
            builder.Property(e => e.BankCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
