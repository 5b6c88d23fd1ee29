/*
 * Maps SystemPayment to dbo.SystemPayments, with SystemPayCode as a key generated on insert, then
 * applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class SystemPaymentConfig : IEntityTypeConfiguration<SystemPayment>
    {
        public void Configure(EntityTypeBuilder<SystemPayment> builder)
        {
            builder.ToTable("SystemPayments", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.SystemPayCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.SystemPayCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
