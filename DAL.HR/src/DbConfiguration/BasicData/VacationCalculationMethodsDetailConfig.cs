/*
 * Maps VacationCalculationMethodsDetail to dbo.VacationCalculationMethodsDetails, keyed by
 * VacationCalculationMethodsDetailCode, with no OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class VacationCalculationMethodsDetailConfig : IEntityTypeConfiguration<VacationCalculationMethodsDetail>
    {
        public void Configure(EntityTypeBuilder<VacationCalculationMethodsDetail> builder)
        {
            builder.ToTable("VacationCalculationMethodsDetails", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key, so neither audit columns nor relationships are set up
            // here.
            builder.HasKey(e => e.VacationCalculationMethodsDetailCode);
        }
    }
}
