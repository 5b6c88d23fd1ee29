/*
 * Maps Budget to its table keyed on BudgetCode. Unlike most lookups here, it makes no OwnsAudit
 * call, so no audit columns are mapped.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class BudgetConfig : IEntityTypeConfiguration<Budget>
    {
        public void Configure(EntityTypeBuilder<Budget> builder)
        {
            builder.ToTable("Budgets", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.BudgetCode);
        }
    }
}
