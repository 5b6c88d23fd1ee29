/*
 * Maps CityAllowanceLevel to its table and CityAllowanceLevelCode key only. There is no OwnsAudit
 * call here, so no audit columns are mapped.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class CityAllowanceLevelConfig : IEntityTypeConfiguration<CityAllowanceLevel>
    {
        public void Configure(EntityTypeBuilder<CityAllowanceLevel> builder)
        {
            builder.ToTable("CityAllowanceLevels", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.CityAllowanceLevelCode);
        }
    }
}
