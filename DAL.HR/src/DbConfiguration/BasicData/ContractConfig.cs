using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class ContractConfig : IEntityTypeConfiguration<Contract>
    {
        public void Configure(EntityTypeBuilder<Contract> builder)
        {
            builder.ToTable("Contracts", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.ContractCode);
            // EF generates only short/int/long keys by convention; this byte code is an identity too.
            builder.Property(e => e.ContractCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
