/*
 * Maps TaxSheetBand to dbo.TaxSheetBands, with TaxSheetBandCode as a key generated on insert, then
 * applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class TaxSheetBandConfig : IEntityTypeConfiguration<TaxSheetBand>
    {
        public void Configure(EntityTypeBuilder<TaxSheetBand> builder)
        {
            builder.ToTable("TaxSheetBands", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.TaxSheetBandCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.TaxSheetBandCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
