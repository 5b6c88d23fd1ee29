/*
 * Maps ResignationReason to dbo.ResignationReasons, with ResignationCode as a key generated on
 * insert, linked through GeneralTerminatedCode, then applies OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class ResignationReasonConfig : IEntityTypeConfiguration<ResignationReason>
    {
        public void Configure(EntityTypeBuilder<ResignationReason> builder)
        {
            builder.ToTable("ResignationReasons", DatabaseSettingsFields.Schema_dbo);
            // A new entity whose code still holds the CLR default gets the database value on
            // SaveChanges.
            builder.HasKey(e => e.ResignationCode);
            // EF generates no value for a byte key unless told to.
            builder.Property(e => e.ResignationCode).ValueGeneratedOnAdd();
            // WithMany() without an argument gives the principal no collection back to these
            // reasons; only this side navigates.
            builder.HasOne(e => e.GeneralTerminatedCodeNavigation).WithMany().HasForeignKey(e => e.GeneralTerminatedCode);
            builder.OwnsAudit();
        }
    }
}
