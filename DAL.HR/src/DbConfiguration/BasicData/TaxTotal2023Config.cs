/*
 * Maps TaxTotal2023 to a table of the same name in dbo, keyed by TaxTotal2023Code, then applies
 * OwnsAudit.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class TaxTotal2023Config : IEntityTypeConfiguration<TaxTotal2023>
    {
        public void Configure(EntityTypeBuilder<TaxTotal2023> builder)
        {
            builder.ToTable("TaxTotal2023", DatabaseSettingsFields.Schema_dbo);
            // The code alone identifies a row, so two tracked instances with the same code clash.
            builder.HasKey(e => e.TaxTotal2023Code);
            builder.OwnsAudit();
        }
    }
}
