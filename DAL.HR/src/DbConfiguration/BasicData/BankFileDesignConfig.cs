/*
 * Maps BankFileDesign, which LookupsAHProfile only reads into BankFileDesignDto, to its table with
 * BankFileDesignCode as key plus audit columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BankFileDesignConfig : IEntityTypeConfiguration<BankFileDesign>
    {
        public void Configure(EntityTypeBuilder<BankFileDesign> builder)
        {
            builder.ToTable("BankFileDesigns", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.BankFileDesignCode);
            builder.OwnsAudit();
        }
    }
}
