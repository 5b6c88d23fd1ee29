/*
 * Maps MaritalStatus to dbo.MaritalStatuses, with MaritalCode as a key generated on insert, then
 * applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class MaritalStatusConfig : IEntityTypeConfiguration<MaritalStatus>
    {
        public void Configure(EntityTypeBuilder<MaritalStatus> builder)
        {
            builder.ToTable("MaritalStatuses", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.MaritalCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.MaritalCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
