/*
 * Maps Nationality to dbo.Nationalities, with NationalityCode as a key generated on insert, then
 * applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class NationalityConfig : IEntityTypeConfiguration<Nationality>
    {
        public void Configure(EntityTypeBuilder<Nationality> builder)
        {
            builder.ToTable("Nationalities", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.NationalityCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.NationalityCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
