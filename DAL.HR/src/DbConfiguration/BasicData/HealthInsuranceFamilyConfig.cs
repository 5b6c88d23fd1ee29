/*
 * Maps HealthInsuranceFamily to its table and HealthInsuranceFamilyCode key only, without
 * OwnsAudit and without any relationship of its own.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class HealthInsuranceFamilyConfig : IEntityTypeConfiguration<HealthInsuranceFamily>
    {
        public void Configure(EntityTypeBuilder<HealthInsuranceFamily> builder)
        {
            builder.ToTable("HealthInsuranceFamilies", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.HealthInsuranceFamilyCode);
        }
    }
}
