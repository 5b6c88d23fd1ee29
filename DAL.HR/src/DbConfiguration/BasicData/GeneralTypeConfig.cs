/*
 * Maps GeneralType to its table and GeneralTypeCode key alone, with no audit columns or
 * relationships configured.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class GeneralTypeConfig : IEntityTypeConfiguration<GeneralType>
    {
        public void Configure(EntityTypeBuilder<GeneralType> builder)
        {
            builder.ToTable("GeneralTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.GeneralTypeCode);
        }
    }
}
