/*
 * Maps SpecialRegister to dbo.SpecialRegisters, with SpecialRegisterCode as a key generated on
 * insert, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class SpecialRegisterConfig : IEntityTypeConfiguration<SpecialRegister>
    {
        public void Configure(EntityTypeBuilder<SpecialRegister> builder)
        {
            builder.ToTable("SpecialRegisters", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default is inserted without it and gets
            // the database value on SaveChanges.
            builder.HasKey(e => e.SpecialRegisterCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.SpecialRegisterCode).ValueGeneratedOnAdd();
            builder.OwnsAudit();
        }
    }
}
