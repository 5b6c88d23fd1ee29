/*
 * Maps ContractsRenewal to dbo.ContractsRenewal, keyed by ContractsRenewalCode, linking each
 * renewal to an employee and to an old and a new contract.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    public class ContractsRenewalConfig : IEntityTypeConfiguration<ContractsRenewal>
    {
        public void Configure(EntityTypeBuilder<ContractsRenewal> builder)
        {
            builder.ToTable("ContractsRenewal", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.ContractsRenewalCode);

            // This employee link keeps EF's default delete behaviour, unlike the two contract
            // links below.
            builder.HasOne(e => e.EmployeeCodeNavigation).WithMany().HasForeignKey(e => e.EmployeeCode);
            // NoAction on both contract keys avoids two cascade paths from Contract, which SQL
            // Server rejects.
            builder.HasOne(e => e.ContractCodeOldNavigation).WithMany().HasForeignKey(e => e.ContractCodeOld).OnDelete(DeleteBehavior.NoAction);
            // ContractCodeNew is a separate relationship from ContractCodeOld, so one renewal can
            // refer to two different contracts.
            builder.HasOne(e => e.ContractCodeNewNavigation).WithMany().HasForeignKey(e => e.ContractCodeNew).OnDelete(DeleteBehavior.NoAction);

            builder.OwnsAudit();
        }
    }
}
