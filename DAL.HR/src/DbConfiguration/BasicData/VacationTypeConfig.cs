/*
 * Maps VacationType to dbo.VacationTypes, with VacationCode as a key generated on insert, then
 * applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class VacationTypeConfig : IEntityTypeConfiguration<VacationType>
    {
        public void Configure(EntityTypeBuilder<VacationType> builder)
        {
            builder.ToTable("VacationTypes", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.VacationCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.VacationCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
