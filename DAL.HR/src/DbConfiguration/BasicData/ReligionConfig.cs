/*
 * Maps Religion to dbo.Religions, with ReligionCode as a key generated on insert, then applies
 * OwnsAudit; HolidaysMap refers here by ReligionCode.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class ReligionConfig : IEntityTypeConfiguration<Religion>
    {
        public void Configure(EntityTypeBuilder<Religion> builder)
        {
            builder.ToTable("Religions", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default gets the database value on
            // SaveChanges.
            builder.HasKey(e => e.ReligionCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.ReligionCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
