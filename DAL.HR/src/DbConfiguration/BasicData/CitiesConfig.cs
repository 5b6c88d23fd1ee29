/*
 * Maps Cities to its table keyed on CityCode, and folds its Audit value into four audit columns of
 * the same row.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class CitiesConfig : IEntityTypeConfiguration<Cities>
    {
        public void Configure(EntityTypeBuilder<Cities> builder)
        {
            builder.ToTable("Cities", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.CityCode);
            builder.OwnsAudit();
        }
    }
}
