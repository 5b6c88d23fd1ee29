using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BasisConfig : IEntityTypeConfiguration<Basis>
    {
        public void Configure(EntityTypeBuilder<Basis> builder)
        {
            builder.ToTable("Basis", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.BandCode);
            // Band codes are handed out by GetNextSerial (GetNextBandCode), not by the database.
            builder.Property(e => e.BandCode).ValueGeneratedNever();
            builder.OwnsAudit();
        }
    }
}
