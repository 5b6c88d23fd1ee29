/*
 * Maps HealthInsuranceTypes to its table, key and audit columns, and configures its
 * HealthInsuranceFamilyNavigation collection as one-to-many.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class HealthInsuranceTypesConfig : IEntityTypeConfiguration<HealthInsuranceTypes>
    {
        public void Configure(EntityTypeBuilder<HealthInsuranceTypes> builder)
        {
            builder.ToTable("HealthInsuranceTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.HealthInsuranceTypeCode);
            // WithOne() with no argument leaves the child without a navigation back to its parent.
            // Each child row points to its parent through its own HealthInsuranceTypeCode foreign
            // key.
            builder.HasMany(e => e.HealthInsuranceFamilyNavigation).WithOne().HasForeignKey(e => e.HealthInsuranceTypeCode);
            builder.OwnsAudit();
        }
    }
}
