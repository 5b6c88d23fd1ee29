/*
 * Maps SocialInsuranceJob to dbo.SocialInsuranceJobs, keyed by SocialInsuranceJobCode, with no
 * OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class SocialInsuranceJobConfig : IEntityTypeConfiguration<SocialInsuranceJob>
    {
        public void Configure(EntityTypeBuilder<SocialInsuranceJob> builder)
        {
            builder.ToTable("SocialInsuranceJobs", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key, so no audit mapping is set up here.
            builder.HasKey(e => e.SocialInsuranceJobCode);
        }
    }
}
