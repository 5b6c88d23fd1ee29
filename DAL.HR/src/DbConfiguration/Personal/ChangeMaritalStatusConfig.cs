/*
 * Maps ChangeMaritalStatus from the Personal entities to dbo.ChangeMaritalStatuses, keyed by
 * ChangeMaritalStatusCode, then applies OwnsAudit.
 */
using DAL.HR.Entities.Personal;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class ChangeMaritalStatusConfig : IEntityTypeConfiguration<ChangeMaritalStatus>
    {
        public void Configure(EntityTypeBuilder<ChangeMaritalStatus> builder)
        {
            builder.ToTable("ChangeMaritalStatuses", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.ChangeMaritalStatusCode);
            builder.OwnsAudit();
        }
    }
}
