/*
 * Up builds four attendance tables in the dbo schema. TimeSheet is created with its fixed columns
 * and then widened by two loops that add thirteen VT byte columns and thirty-one day columns.
 * CloseAttendance is created before CloseAttendanceDetail because the detail table's foreign key
 * must point at an existing table, and the detail table also gets an index on that key.
 * UserModifyAttendance stands alone. Down drops all four tables, child before parent.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.HR.Migrations
{
    /// <inheritdoc />
    public partial class AddAttendanceSheetTables02 : Migration
    {
        /// <summary>
        /// Every CreateTable, AddColumn, ForeignKey, CreateIndex and DropTable call uses this
        /// value, so Down removes the tables from the same schema Up put them in.
        /// </summary>
        private const string Schema = "dbo";

        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The composite key allows one sheet per employee, period and year, so a second row
            // with the same three values fails on insert. When an insert leaves CreatedBy or
            // CreationDate out, SQL defaults fill them with 1 and with the server time from
            // getdate().
            migrationBuilder.CreateTable(
                name: "TimeSheet",
                schema: Schema,
                columns: table => new
                {
                    EmployeeCode = table.Column<int>(nullable: false, defaultValue: 0),
                    Period = table.Column<byte>(nullable: false),
                    PYear = table.Column<short>(nullable: false),
                    FirstDay = table.Column<DateTime>(type: "datetime", nullable: true),
                    LastDay = table.Column<DateTime>(type: "datetime", nullable: true),
                    TotalDays = table.Column<int>(nullable: true, defaultValue: 0),
                    LineType = table.Column<byte>(nullable: true, defaultValue: (byte)0),
                    Serial = table.Column<int>(nullable: true),
                    Type = table.Column<byte>(nullable: true),
                    SectionCode = table.Column<string>(maxLength: 20, nullable: true),
                    HRApproval = table.Column<bool>(nullable: true),
                    WorkingDays = table.Column<decimal>(type: "decimal(18,4)", nullable: true),
                    DepApproval = table.Column<bool>(nullable: true),
                    MDT = table.Column<DateTime>(type: "datetime", nullable: true),
                    CreatedBy = table.Column<int>(nullable: false, defaultValueSql: "1"),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: false, defaultValueSql: "getdate()"),
                    ModifiedBy = table.Column<int>(nullable: true),
                    ModificationDate = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table => table.PrimaryKey("PK_TimeSheet", x => new { x.EmployeeCode, x.Period, x.PYear }));

            // The leave counters VT1..VT13 and the day columns 01..31 (day codes of up to 3
            // characters).
            for (var vt = 1; vt <= 13; vt++)
                migrationBuilder.AddColumn<byte>(name: $"VT{vt}", schema: Schema, table: "TimeSheet", nullable: true, defaultValue: (byte)0);
            // ToString("00") pads the day to two digits: day 7 gives a column named "07", and day
            // 12 stays "12". These column names are bare digits, not the C01..C31 names used by
            // TimeSheetDto.
            for (var day = 1; day <= 31; day++)
                migrationBuilder.AddColumn<string>(name: day.ToString("00"), schema: Schema, table: "TimeSheet", maxLength: 3, nullable: true);

            // CloseAttendanceCode is an identity that starts at 1 and rises by 1. No unique
            // constraint is declared on Period, PYear and SectionCode. Unlike in TimeSheet,
            // CreatedBy and CreationDate have no defaults, so every insert must supply them.
            migrationBuilder.CreateTable(
                name: "CloseAttendance",
                schema: Schema,
                columns: table => new
                {
                    CloseAttendanceCode = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Period = table.Column<byte>(nullable: false),
                    PYear = table.Column<short>(nullable: false),
                    SectionCode = table.Column<string>(maxLength: 20, nullable: false),
                    CreatedBy = table.Column<int>(nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: false),
                    ModifiedBy = table.Column<int>(nullable: true),
                    ModificationDate = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table => table.PrimaryKey("PK_CloseAttendance", x => x.CloseAttendanceCode));

            migrationBuilder.CreateTable(
                name: "CloseAttendanceDetail",
                schema: Schema,
                columns: table => new
                {
                    CloseAttendanceDetailCode = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    CloseAttendanceCode = table.Column<int>(nullable: false),
                    EmployeeCode = table.Column<int>(nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CloseAttendanceDetail", x => x.CloseAttendanceDetailCode);
                    // With cascade delete, removing a CloseAttendance row also removes every
                    // detail row whose CloseAttendanceCode points at it.
                    table.ForeignKey(
                        name: "FK_CloseAttendanceDetail_CloseAttendance",
                        column: x => x.CloseAttendanceCode,
                        principalSchema: Schema,
                        principalTable: "CloseAttendance",
                        principalColumn: "CloseAttendanceCode",
                        onDelete: ReferentialAction.Cascade);
                });

            // This indexes the foreign key column, so finding the details of one closing,
            // including during a cascade delete, can seek instead of scanning the table.
            migrationBuilder.CreateIndex(
                name: "IX_CloseAttendanceDetail_CloseAttendanceCode",
                schema: Schema,
                table: "CloseAttendanceDetail",
                column: "CloseAttendanceCode");

            // SecurityUserCode has no foreign key here, so the database does not check it against
            // any user table.
            migrationBuilder.CreateTable(
                name: "UserModifyAttendance",
                schema: Schema,
                columns: table => new
                {
                    UserModifyAttendanceCode = table.Column<int>(nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    SecurityUserCode = table.Column<int>(nullable: false),
                    PeriodAllowedModifiedBeforeTodayDate = table.Column<int>(nullable: true),
                    PeriodAllowedModifiedAfterTodayDate = table.Column<int>(nullable: true),
                    CreatedBy = table.Column<int>(nullable: false),
                    CreationDate = table.Column<DateTime>(type: "datetime", nullable: false),
                    ModifiedBy = table.Column<int>(nullable: true),
                    ModificationDate = table.Column<DateTime>(type: "datetime", nullable: true)
                },
                constraints: table => table.PrimaryKey("PK_UserModifyAttendance", x => x.UserModifyAttendanceCode));
        }

        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // CloseAttendanceDetail is dropped first because its foreign key references
            // CloseAttendance, and dropping the parent while that constraint exists would fail.
            // TimeSheet and UserModifyAttendance have no keys to other tables, so their place in
            // the order does not matter.
            migrationBuilder.DropTable(name: "CloseAttendanceDetail", schema: Schema);
            migrationBuilder.DropTable(name: "CloseAttendance", schema: Schema);
            migrationBuilder.DropTable(name: "TimeSheet", schema: Schema);
            migrationBuilder.DropTable(name: "UserModifyAttendance", schema: Schema);
        }
    }
}
