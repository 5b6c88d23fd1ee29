/*
 * Maps EducationType to its table keyed on EducationTypeCode, and unlike most of its neighbours it
 * maps no audit columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class EducationTypeConfig : IEntityTypeConfiguration<EducationType>
    {
        public void Configure(EntityTypeBuilder<EducationType> builder)
        {
            builder.ToTable("EducationTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EducationTypeCode);
        }
    }
}
