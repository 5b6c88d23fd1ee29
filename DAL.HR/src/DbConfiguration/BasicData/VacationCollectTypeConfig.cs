/*
 * Maps VacationCollectType to dbo.VacationCollectTypes, with VacationCollectCode as a key
 * generated on insert, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class VacationCollectTypeConfig : IEntityTypeConfiguration<VacationCollectType>
    {
        public void Configure(EntityTypeBuilder<VacationCollectType> builder)
        {
            builder.ToTable("VacationCollectTypes", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value back on SaveChanges.
            builder.HasKey(e => e.VacationCollectCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.VacationCollectCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
