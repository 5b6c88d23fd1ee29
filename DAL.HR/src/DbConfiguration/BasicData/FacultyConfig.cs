/*
 * Maps Faculty to the Faculties table keyed on FacultyCode. The owned Audit columns share that
 * row, so reading them needs no join.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class FacultyConfig : IEntityTypeConfiguration<Faculty>
    {
        public void Configure(EntityTypeBuilder<Faculty> builder)
        {
            builder.ToTable("Faculties", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.FacultyCode);
            builder.OwnsAudit();
        }
    }
}
