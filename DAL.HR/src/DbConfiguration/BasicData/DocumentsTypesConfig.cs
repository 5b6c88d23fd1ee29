/*
 * Maps DocumentsTypes to a table of the same name, keyed on DocumentsTypesCode, with the creation
 * and modification audit columns from OwnsAudit.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class DocumentsTypesConfig : IEntityTypeConfiguration<DocumentsTypes>
    {
        public void Configure(EntityTypeBuilder<DocumentsTypes> builder)
        {
            builder.ToTable("DocumentsTypes", DatabaseSettingsFields.Schema_dbo);
            builder.HasKey(e => e.DocumentsTypesCode);
            builder.OwnsAudit();
        }
    }
}
