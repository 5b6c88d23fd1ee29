/*
 * Maps Grade to its table keyed on GradeCode, and adds audit columns whose creation values come
 * from database defaults on insert.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class GradeConfig : IEntityTypeConfiguration<Grade>
    {
        public void Configure(EntityTypeBuilder<Grade> builder)
        {
            builder.ToTable("Grades", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.GradeCode);
            builder.OwnsAudit();
        }
    }
}
