/*
 * Maps BonusGift to its table, keyed on BonusGiftCode, and stores its Audit value as columns of
 * that same row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BonusGiftConfig : IEntityTypeConfiguration<BonusGift>
    {
        public void Configure(EntityTypeBuilder<BonusGift> builder)
        {
            builder.ToTable("BonusGifts", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.BonusGiftCode);
            builder.OwnsAudit();
        }
    }
}
