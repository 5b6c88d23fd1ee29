/*
 * Maps the Keeping entity to dbo.Keeping, keyed by its own KeepingCode, with owned audit columns
 * and no relationships configured here.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class KeepingConfig : IEntityTypeConfiguration<Keeping>
    {
        public void Configure(EntityTypeBuilder<Keeping> builder)
        {
            builder.ToTable("Keeping", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.KeepingCode);
            builder.OwnsAudit();
        }
    }
}
