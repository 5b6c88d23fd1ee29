/*
 * Maps SubContractGroups to the dbo SubContractGroups table with required names, a Closed flag and
 * an MDT timestamp that both carry database defaults, and the owned Audit columns stored in the
 * same table.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global;
using SharedKernel.Global.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.BasicData
{
    public class SubContractGroupsConfig : IEntityTypeConfiguration<SubContractGroups>
    {
        public void Configure(EntityTypeBuilder<SubContractGroups> builder)
        {
            builder.ToTable("SubContractGroups", DatabaseSettingsFields.Schema_dbo);
            // The key has no explicit value generation, so EF Core conventions decide whether the
            // database supplies it.
            builder.HasKey(e => e.SubContractGroupCode);

            // These use the plain NameMaxLength constants, not the 250 variants used by
            // PromotionReason and Restaurant.
            builder.Property(c => c.Name).IsRequired().HasMaxLength(PropertiesLengthFields.NameMaxLength);
            builder.Property(c => c.Arabic_Name).IsRequired().HasMaxLength(PropertiesLengthFields.Arabic_NameMaxLength);

            // EF Core leaves this column out on insert when Closed holds its CLR default, so the
            // database default applies; any other value is sent as set.
            builder.Property(c => c.Closed).HasDefaultValueSql(PropertiesDefaultValueSQL._1_);
            // MDT gets the same date-function default as CreationDate below, and its column name
            // comes from a shared constant.
            builder.Property(c => c.MDT).IsRequired().HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasDefaultValueSql(PropertiesDefaultValueSQL.GetDateFunctionSQL).HasColumnName(PropertiesColumnNameSQL.ColumnMDT);

            builder.OwnsOne(b => b.Audit);
            builder.OwnsOne(b => b.Audit).Property(b => b.CreatedBy).IsRequired().HasDefaultValueSql(PropertiesDefaultValueSQL._1_).HasColumnName(PropertiesColumnNameSQL.ColumnCreatedBy);
            builder.OwnsOne(b => b.Audit).Property(b => b.ModifiedBy).IsRequired(false).HasColumnName(PropertiesColumnNameSQL.ColumnModifiedBy);
            builder.OwnsOne(b => b.Audit).Property(b => b.CreationDate).IsRequired().HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasDefaultValueSql(PropertiesDefaultValueSQL.GetDateFunctionSQL).HasColumnName(PropertiesColumnNameSQL.ColumnCreationDate);
            builder.OwnsOne(b => b.Audit).Property(b => b.ModificationDate).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasColumnName(PropertiesColumnNameSQL.ColumnModificationDate);
        }
    }
}
