/*
 * Maps ConfigParameter to dbo.ConfigParameter, keyed by ConfigKey.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Common
{
    public class ConfigParameterConfig : IEntityTypeConfiguration<ConfigParameter>
    {
        public void Configure(EntityTypeBuilder<ConfigParameter> builder)
        {
            builder.ToTable("ConfigParameter", DatabaseSettingsFields.Schema_dbo);
            // Each ConfigKey can appear at most once, so a parameter is read or changed by its key
            // alone.
            builder.HasKey(e => e.ConfigKey);
        }
    }
}
