/*
 * Maps GeneralTerminatedReason to its table with GeneralTerminatedCode as key, a name shorter than
 * the entity's, and adds the owned audit columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class GeneralTerminatedReasonConfig : IEntityTypeConfiguration<GeneralTerminatedReason>
    {
        public void Configure(EntityTypeBuilder<GeneralTerminatedReason> builder)
        {
            builder.ToTable("GeneralTerminatedReasons", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.GeneralTerminatedCode);
            builder.OwnsAudit();
        }
    }
}
