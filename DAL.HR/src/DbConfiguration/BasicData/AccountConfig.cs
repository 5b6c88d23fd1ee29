/*
 * Gives Account, which HRContext has no DbSet for, its table, key and owned audit columns in the
 * model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class AccountConfig : IEntityTypeConfiguration<Account>
    {
        public void Configure(EntityTypeBuilder<Account> builder)
        {
            builder.ToTable("Accounts", DatabaseSettingsFields.Schema_dbo);
            // Needed because AccountCode matches no EF key naming convention.
            builder.HasKey(e => e.AccountCode);
            builder.OwnsAudit();
        }
    }
}
