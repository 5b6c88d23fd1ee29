using DAL.HR.ApplicationContext;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace Migrations.HR.Migrations
{
    /// <summary>
    /// Creates the attendance tables: TimeSheet (one row per employee, period and year, with a
    /// column per day), CloseAttendance with its CloseAttendanceDetail rows, and
    /// UserModifyAttendance.
    /// </summary>
    [DbContext(typeof(HRContext))]
    [Migration("20240601000000_AddAttendanceSheetTables02")]
    public partial class AddAttendanceSheetTables02
    {
    }
}
