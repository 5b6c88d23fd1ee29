/*
 * Maps PromotionReason to the dbo PromotionReasons table with a database-generated key, required
 * English and Arabic names capped by the 250-length constants, two flags defaulting to false, and
 * an owned Audit value whose four properties are stored as columns of the same table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using DAL.HR.Entities;
using SharedKernel.Global.Entities;
using SharedKernel.Global;
using SharedKernel.HR;


namespace DAL.HR.DbConfiguration.BasicData
{
    public class PromotionReasonConfig : IEntityTypeConfiguration<PromotionReason>
    {
        public void Configure(EntityTypeBuilder<PromotionReason> builder)
        {
            builder.ToTable("PromotionReasons", DatabaseSettingsFields.Schema_dbo);

            builder.HasKey(e => e.PromotionReasonCode);
            builder.Property(e => e.PromotionReasonCode).ValueGeneratedOnAdd();
            builder.Property(c => c.Name).IsRequired().HasMaxLength(PropertiesLengthFields.NameMaxLength250);
            builder.Property(c => c.Arabic_Name).IsRequired().HasMaxLength(PropertiesLengthFields.Arabic_NameMaxLength250);
            // With a default of false, EF Core leaves the column out on insert whenever the
            // property holds false, its CLR default, and the database fills it; the stored value
            // is the same either way.
            builder.Property(c => c.IsPromotionReasons).IsRequired().HasDefaultValue(false);
            builder.Property(c => c.SocialIncrease).HasDefaultValue(false);

            builder.OwnsOne(b => b.Audit);
            // Explicit column names override EF Core's owned-type naming, which would otherwise
            // prefix each column with Audit_; CreatedBy and CreationDate get database defaults
            // when left unset on insert.
            builder.OwnsOne(b => b.Audit).Property(b => b.CreatedBy).IsRequired().HasDefaultValueSql(PropertiesDefaultValueSQL._1_).HasColumnName(PropertiesColumnNameSQL.ColumnCreatedBy);
            builder.OwnsOne(b => b.Audit).Property(b => b.ModifiedBy).IsRequired(false).HasColumnName(PropertiesColumnNameSQL.ColumnModifiedBy);
            builder.OwnsOne(b => b.Audit).Property(b => b.CreationDate).IsRequired().HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasDefaultValueSql(PropertiesDefaultValueSQL.GetDateFunctionSQL).HasColumnName(PropertiesColumnNameSQL.ColumnCreationDate);
            builder.OwnsOne(b => b.Audit).Property(b => b.ModificationDate).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasColumnName(PropertiesColumnNameSQL.ColumnModificationDate);
        }
    }
}
