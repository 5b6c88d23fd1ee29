/*
 * Maps CentralVacationType to its table, keyed on VacationCode rather than a name built from the
 * entity's, with the audit columns that OwnsAudit adds.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class CentralVacationTypeConfig : IEntityTypeConfiguration<CentralVacationType>
    {
        public void Configure(EntityTypeBuilder<CentralVacationType> builder)
        {
            builder.ToTable("CentralVacationTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.VacationCode);
            builder.OwnsAudit();
        }
    }
}
