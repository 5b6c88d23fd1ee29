/*
 * Maps GroupBusDirection to its table keyed on GroupBusDirectionCode, with audit columns; no
 * relationship to BusDirections is configured here.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class GroupBusDirectionConfig : IEntityTypeConfiguration<GroupBusDirection>
    {
        public void Configure(EntityTypeBuilder<GroupBusDirection> builder)
        {
            builder.ToTable("GroupBusDirections", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.GroupBusDirectionCode);
            builder.OwnsAudit();
        }
    }
}
