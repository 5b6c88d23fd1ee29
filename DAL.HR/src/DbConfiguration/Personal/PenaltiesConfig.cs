/*
 * Maps penalties to dbo.Penalties keyed by EmployeePenaltyCode, with a navigable audit stamp and a
 * many-to-one link to the employee.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class PenaltiesConfig : IEntityTypeConfiguration<Penalties>
    {
        public void Configure(EntityTypeBuilder<Penalties> builder)
        {
            builder.ToTable("Penalties", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.EmployeePenaltyCode);
            // Employee has no penalties collection, so this link can only be followed from the
            // penalty side.
            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeCode);
            builder.OwnsAuditNavigation();
        }
    }
}
