/*
 * Maps FineSpecialization to its table and key, and stores CreatedBy, ModifiedBy, CreationDate and
 * ModificationDate from its Audit value as columns of the same row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class FineSpecializationConfig : IEntityTypeConfiguration<FineSpecialization>
    {
        public void Configure(EntityTypeBuilder<FineSpecialization> builder)
        {
            builder.ToTable("FineSpecializations", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.FineSpecializationCode);
            builder.OwnsAudit();
        }
    }
}
