/*
 * Maps Military to dbo.Militaries, with MilitaryCode as a key generated on insert, then applies
 * OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class MilitaryConfig : IEntityTypeConfiguration<Military>
    {
        public void Configure(EntityTypeBuilder<Military> builder)
        {
            builder.ToTable("Militaries", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.MilitaryCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.MilitaryCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
