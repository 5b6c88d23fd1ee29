/*
 * Maps VacationCalculationMethods to dbo.VacationCalculationMethods, with VacationCalcCode as a
 * key generated on insert, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class VacationCalculationMethodsConfig : IEntityTypeConfiguration<VacationCalculationMethods>
    {
        public void Configure(EntityTypeBuilder<VacationCalculationMethods> builder)
        {
            builder.ToTable("VacationCalculationMethods", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value back on SaveChanges.
            builder.HasKey(e => e.VacationCalcCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.VacationCalcCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
