/*
 * Maps SecurityUser to dbo.SecurityUser, keyed by SecurityUserCode.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Common
{
    public class SecurityUserConfig : IEntityTypeConfiguration<SecurityUser>
    {
        public void Configure(EntityTypeBuilder<SecurityUser> builder)
        {
            builder.ToTable("SecurityUser", DatabaseSettingsFields.Schema_dbo);
            // The audit CreatedBy and ModifiedBy foreign keys set up by OwnsAuditNavigation point
            // at this key.
            builder.HasKey(e => e.SecurityUserCode);
        }
    }
}
