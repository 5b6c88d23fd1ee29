/*
 * Maps Division to its table and DivisionCode key only, with no audit columns and no relationships
 * configured.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class DivisionConfig : IEntityTypeConfiguration<Division>
    {
        public void Configure(EntityTypeBuilder<Division> builder)
        {
            builder.ToTable("Divisions", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.DivisionCode);
        }
    }
}
