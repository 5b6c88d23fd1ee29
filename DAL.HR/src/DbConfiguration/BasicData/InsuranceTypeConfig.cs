/*
 * Maps InsuranceType to dbo.InsuranceTypes, with InsuranceCode as a key generated on insert, then
 * applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class InsuranceTypeConfig : IEntityTypeConfiguration<InsuranceType>
    {
        public void Configure(EntityTypeBuilder<InsuranceType> builder)
        {
            builder.ToTable("InsuranceTypes", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value back on SaveChanges.
            builder.HasKey(e => e.InsuranceCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.InsuranceCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
