/*
 * Gives BonusType its table and BonusTypeCode key. Without HasKey the model build fails, because
 * BonusTypeCode fits no EF key naming convention.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BonusTypeConfig : IEntityTypeConfiguration<BonusType>
    {
        public void Configure(EntityTypeBuilder<BonusType> builder)
        {
            builder.ToTable("BonusTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.BonusTypeCode);
            builder.OwnsAudit();
        }
    }
}
