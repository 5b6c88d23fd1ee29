/*
 * Configures the BankAccountType table and key, and maps its Audit value onto that table's audit
 * columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BankAccountTypeConfig : IEntityTypeConfiguration<BankAccountType>
    {
        public void Configure(EntityTypeBuilder<BankAccountType> builder)
        {
            builder.ToTable("BankAccountTypes", DatabaseSettingsFields.Schema_dbo);
            // EF finds no Id or BankAccountTypeId key by convention, so the key must be named.
            builder.HasKey(e => e.BankAccountTypeCode);
            builder.OwnsAudit();
        }
    }
}
