/*
 * Maps Closing to dbo.Closings, with one row per year and period pair.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Common
{
    public class ClosingConfig : IEntityTypeConfiguration<Closing>
    {
        public void Configure(EntityTypeBuilder<Closing> builder)
        {
            builder.ToTable("Closings", DatabaseSettingsFields.Schema_dbo);
            // Composite key in the order Pyear then Period; a second row for the same pair, for
            // example the same year and period, is a key conflict.
            builder.HasKey(e => new { e.Pyear, e.Period });
        }
    }
}
