/*
 * Maps the TimeSheet entity onto a single database table for EF Core. Configure runs while the
 * model is built, when this configuration is applied to the model builder. It sets the table and
 * schema, a composite key, column types, lengths and defaults for each scalar column. It then
 * folds the owned Audit value into the same table under fixed column names. Order inside Configure
 * only matters in that later calls on the same property or owned type add to earlier ones.
 */
using Microsoft.EntityFrameworkCore;
using SharedKernel.Global;
using SharedKernel.HR;
using System;
using DAL.HR.Entities.Attendance;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace DAL.HR.DbConfiguration.Attendance
{
    /// <summary>
    /// Implementing IEntityTypeConfiguration&lt;TimeSheet&gt; lets the mapping sit outside the
    /// DbContext, so that OnModelCreating stays short. EF Core finds it when the configuration
    /// class or its assembly is applied.
    /// </summary>
    public class TimeSheetConfig : IEntityTypeConfiguration<TimeSheet>
    {
          /// <summary>
          /// Every call here only records metadata in the model. No SQL runs until a migration or
          /// query uses the model, so a wrong type or length shows up in generated migrations
          /// rather than at this point.
          /// </summary>
          public void Configure(EntityTypeBuilder<TimeSheet> builder)
        {
            // The table name comes from nameof, so renaming the entity class also renames the
            // mapped table and needs a migration.
            builder.ToTable(nameof(TimeSheet), DatabaseSettingsFields.Schema_dbo);

               // The anonymous type's member order sets the key column order. A row is unique per
               // EmployeeCode, Period and PYear together, so the same employee may appear once for
               // each period of each year. Reordering the members changes the primary key's column
               // order.
               builder.HasKey(e => new { e.EmployeeCode, e.Period, e.PYear });

            builder.Property(e => e.EmployeeCode)
                    .HasDefaultValue(PropertiesDefaultValue.Byte0);

            // A tinyint column holds 0 to 255, so any Period value must fall inside that range
            // when it is saved.
            builder.Property(e => e.Period)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt);

            // A smallint column reaches 32767, so a four-digit year such as 2024 fits here but
            // would not fit a tinyint.
            builder.Property(e => e.PYear)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeSmallInt);

            // With IsRequired(false) the column is created as nullable, so FirstDay and LastDay
            // may both be absent on a stored row.
            builder.Property(e => e.FirstDay)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);

            builder.Property(e => e.LastDay)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);

            // When a property has a database default, EF Core leaves it out of an INSERT while it
            // still holds its CLR default value, and the database then fills in the configured
            // default.
            builder.Property(e => e.TotalDays)
                .IsRequired(false)
                .HasDefaultValue(PropertiesDefaultValue.Int0);

            // VT1 through VT13 share one mapping: a nullable tinyint with a zero default. A change
            // to one is usually expected on all thirteen.
            builder.Property(e => e.VT1)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT2)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT3)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT4)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT5)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT6)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT7)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT8)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT9)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT10)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT11)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);

            builder.Property(e => e.VT12)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);
            
            builder.Property(e => e.VT13)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);
            
            // LineType follows the same nullable tinyint mapping with a zero default as the VT
            // columns above it.
            builder.Property(e => e.LineType)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt)
                .HasDefaultValue(PropertiesDefaultValue.Byte0);
            
            // C# property names cannot start with a digit, so C01 to C31 are renamed to the column
            // names "01" to "31". Hand-written SQL must delimit these names, for example [01],
            // while EF Core quotes them itself. Each column holds at most the length named by
            // PropertiesLengthFields._3_.
            builder.Property(e => e.C01)
                .HasColumnName("01")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C02)
                .HasColumnName("02")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C03)
                .HasColumnName("03")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C04)
                .HasColumnName("04")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C05)
                .HasColumnName("05")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C06)
                .HasColumnName("06")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C07)
                .HasColumnName("07")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C08)
                .HasColumnName("08")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C09)
                .HasColumnName("09")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C10)
                .HasColumnName("10")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C11)
                .HasColumnName("11")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C12)
                .HasColumnName("12")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C13)
                .HasColumnName("13")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C14)
                .HasColumnName("14")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C15)
                .HasColumnName("15")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C16)
                .HasColumnName("16")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C17)
                .HasColumnName("17")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C18)
                .HasColumnName("18")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C19)
                .HasColumnName("19")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C20)
                .HasColumnName("20")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C21)
                .HasColumnName("21")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C22)
                .HasColumnName("22")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C23)
                .HasColumnName("23")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C24)
                .HasColumnName("24")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C25)
                .HasColumnName("25")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C26)
                .HasColumnName("26")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C27)
                .HasColumnName("27")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C28)
                .HasColumnName("28")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C29)
                .HasColumnName("29")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C30)
                .HasColumnName("30")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            builder.Property(e => e.C31)
                .HasColumnName("31")
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._3_);

            // No column type is given for Serial, HRApproval or DepApproval, so EF Core derives
            // the store type from each property's CLR type and only nullability is set here.
            builder.Property(e => e.Serial)
                .IsRequired(false);

            builder.Property(e => e.Type)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeTinyInt);

            // SectionCode is capped at the length named by PropertiesLengthFields._20_. Longer
            // strings fail at save time, or sooner if validation on the model's max length is used
            // elsewhere.
            builder.Property(e => e.SectionCode)
                .IsRequired(false)
                .HasMaxLength(PropertiesLengthFields._20_);

            builder.Property(e => e.HRApproval)
                .IsRequired(false);

            // An explicit decimal column type fixes precision and scale. Without one, EF Core
            // falls back to a provider default and logs a warning that values may be truncated.
            builder.Property(e => e.WorkingDays)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeDecimal_18_04);

            builder.Property(e => e.DepApproval)
                .IsRequired(false);

            builder.Property(e => e.MDT)
                .IsRequired(false)
                .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime);

            // Audit is an owned type, so its properties are stored as extra columns of the
            // TimeSheet table rather than in a table of their own. They are loaded and saved
            // together with the row.
            builder.OwnsOne(b => b.Audit);


                // Marking the Audit navigation required means EF Core always creates an Audit
                // instance when it loads a row. It does not treat Audit as absent when all of its
                // columns are null.
                builder.Navigation(e => e.Audit).IsRequired();


                // Each later OwnsOne(b => b.Audit) call returns a builder for the same ownership
                // and adds to it, so these blocks can be split or merged freely. HasColumnName
                // replaces the default owned-column name, which would otherwise be prefixed with
                // the navigation name, such as Audit_CreatedBy.
                builder.OwnsOne(b => b.Audit)
                              .Property(b => b.CreatedBy)
                              .IsRequired()
                              .HasDefaultValueSql(PropertiesDefaultValueSQL._1_)
                              .HasColumnName(PropertiesColumnNameSQL.ColumnCreatedBy);

                // CreationDate is required, but its default comes from the SQL expression in
                // GetDateFunctionSQL. Example: if an insert leaves CreationDate at
                // default(DateTime), EF Core omits the column and the database supplies the value.
                // If code sets a date, that date is stored instead.
                builder.OwnsOne(b => b.Audit)
                                        .Property(b => b.CreationDate)
                                        .IsRequired()
                                        .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime)
                                        .HasDefaultValueSql(PropertiesDefaultValueSQL.GetDateFunctionSQL)
                                        .HasColumnName(PropertiesColumnNameSQL.ColumnCreationDate);           
                     
                // ModifiedBy and ModificationDate are nullable and have no default. A newly
                // inserted row keeps them null until code assigns values on a later update.
                builder.OwnsOne(b => b.Audit)
                                .Property(b => b.ModifiedBy)
                .IsRequired(false)
                                .HasColumnName(PropertiesColumnNameSQL.ColumnModifiedBy);

            
                // ModificationDate uses the same datetime column type as CreationDate, so
                // comparing or copying between the two needs no conversion.
                builder.OwnsOne(b => b.Audit)
                    .Property(b => b.ModificationDate)                    
                    .IsRequired(false)
                    .HasColumnType(PropertiesDataTypeSQL.DataTypeDateTime)
                    .HasColumnName(PropertiesColumnNameSQL.ColumnModificationDate);
        }
    }
}
