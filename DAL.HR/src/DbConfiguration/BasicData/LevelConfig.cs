/*
 * Maps Level to dbo.Levels, keyed by LevelCode, with no OwnsAudit call.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class LevelConfig : IEntityTypeConfiguration<Level>
    {
        public void Configure(EntityTypeBuilder<Level> builder)
        {
            builder.ToTable("Levels", DatabaseSettingsFields.Schema_dbo);
            // Configure ends at the key; Employee points here through LevelCode.
            builder.HasKey(e => e.LevelCode);
        }
    }
}
