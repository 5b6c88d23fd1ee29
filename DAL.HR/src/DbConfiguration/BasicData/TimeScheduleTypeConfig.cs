/*
 * Maps TimeScheduleType to dbo.TimeScheduleTypes, keyed by TimeScheduleTypeCode, then applies
 * OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class TimeScheduleTypeConfig : IEntityTypeConfiguration<TimeScheduleType>
    {
        public void Configure(EntityTypeBuilder<TimeScheduleType> builder)
        {
            builder.ToTable("TimeScheduleTypes", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash
            // within one context.
            builder.HasKey(e => e.TimeScheduleTypeCode);
            builder.OwnsAudit();
        }
    }
}
