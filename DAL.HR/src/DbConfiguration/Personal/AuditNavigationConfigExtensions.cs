/*
 * Adds an extension on any entity builder that maps its AuditNavigation property as an owned type
 * sharing the entity's table, with fixed column names and two foreign keys to SecurityUser.
 */
using DAL.HR.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using SharedKernel.HR;

namespace DAL.HR.DbConfiguration.Personal
{
    /// <summary>
    /// Maps an entity's owned AuditNavigation to the shared audit columns of its own table, with
    /// CreatedBy and ModifiedBy also linking to the creating and modifying SecurityUser.
    /// </summary>
    public static class AuditNavigationConfigExtensions
    {
        /// <summary>
        /// The string overload needs T to have a property named AuditNavigation; otherwise building
        /// the model fails.
        /// </summary>
        public static void OwnsAuditNavigation<T>(this EntityTypeBuilder<T> builder) where T : class
        {
            builder.OwnsOne<AuditNavigation>(nameof(AuditNavigation), a =>
            {
                // Explicit column names replace the owned-type default prefix, so these columns
                // match the audit columns named in other tables.
                a.Property(b => b.CreatedBy).IsRequired().HasColumnName(PropertiesColumnNameSQL.ColumnCreatedBy);
                a.Property(b => b.ModifiedBy).IsRequired(false).HasColumnName(PropertiesColumnNameSQL.ColumnModifiedBy);
                // CreationDate uses a SQL default, so an insert that leaves it out still gets the
                // server time.
                a.Property(b => b.CreationDate).IsRequired().HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasDefaultValueSql(PropertiesDefaultValueSQL.GetDateFunctionSQL).HasColumnName(PropertiesColumnNameSQL.ColumnCreationDate);
                a.Property(b => b.ModificationDate).IsRequired(false).HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime).HasColumnName(PropertiesColumnNameSQL.ColumnModificationDate);
                // NoAction means deleting a SecurityUser that a row names as creator or modifier
                // is refused by the database rather than cascading to that row.
                a.HasOne(b => b.CreatorUserCodeNavigation).WithMany().HasForeignKey(b => b.CreatedBy).OnDelete(DeleteBehavior.NoAction);
                a.HasOne(b => b.ModifierUserCodeNavigation).WithMany().HasForeignKey(b => b.ModifiedBy).OnDelete(DeleteBehavior.NoAction);
            });
        }
    }
}
