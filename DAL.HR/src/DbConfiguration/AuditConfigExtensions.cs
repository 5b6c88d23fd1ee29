/*
 * Adds an extension that stores an entity's Audit value as an owned type. Its four members become
 * columns of the owner's own row rather than a separate table, so reading them needs no join. The
 * lookup configurations call it after setting the table and key.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.Global.Entities;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration
{
    /// <summary>
    /// Maps an entity's owned Audit property to the shared audit columns of the entity's own table,
    /// exactly as PromotionReasonConfig does.
    /// </summary>
    public static class AuditConfigExtensions
    {
        public static void OwnsAudit<T>(this EntityTypeBuilder<T> builder) where T : class
        {
            // The string overload binds to a member named Audit on T. T must therefore have an
            // Audit property of type Audit, or building the model fails.
            builder.OwnsOne<Audit>(nameof(Audit), a =>
            {
                // CreatedBy and CreationDate are required and have database defaults. If the
                // property still holds its CLR default on insert, EF leaves the column out so the
                // database supplies the value. ModifiedBy and ModificationDate stay nullable.
                a.Property(b => b.CreatedBy).IsRequired().HasDefaultValueSql(PropertiesDefaultValueSQL._1_).HasColumnName(PropertiesColumnNameSQL.ColumnCreatedBy);
                a.Property(b => b.ModifiedBy).IsRequired(false).HasColumnName(PropertiesColumnNameSQL.ColumnModifiedBy);
                a.Property(b => b.CreationDate).IsRequired().HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasDefaultValueSql(PropertiesDefaultValueSQL.GetDateFunctionSQL).HasColumnName(PropertiesColumnNameSQL.ColumnCreationDate);
                a.Property(b => b.ModificationDate).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasColumnName(PropertiesColumnNameSQL.ColumnModificationDate);
            });
        }
    }
}
