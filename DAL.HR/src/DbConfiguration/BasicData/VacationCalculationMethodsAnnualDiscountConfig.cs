/*
 * Maps VacationCalculationMethodsAnnualDiscount to dbo.VacationCalculationMethodsAnnualDiscounts,
 * keyed by VacationCalculationMethodsAnnualDiscountCode, with no OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class VacationCalculationMethodsAnnualDiscountConfig : IEntityTypeConfiguration<VacationCalculationMethodsAnnualDiscount>
    {
        public void Configure(EntityTypeBuilder<VacationCalculationMethodsAnnualDiscount> builder)
        {
            builder.ToTable("VacationCalculationMethodsAnnualDiscounts", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key, so neither audit columns nor relationships are set up
            // here.
            builder.HasKey(e => e.VacationCalculationMethodsAnnualDiscountCode);
        }
    }
}
