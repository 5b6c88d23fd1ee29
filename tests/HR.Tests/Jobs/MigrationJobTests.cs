using DALTATO.Dapper;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Migrations.HR;
using Xunit;

namespace HR.Tests.Jobs;

/// <summary>
/// AddAttendanceSheetTables02 through the design-time factory on a new stand-in database: it
/// creates the four attendance tables with every column the model reads, and its Down drops them.
/// </summary>
public class MigrationJobTests
{
    [Fact]
    public void AttendanceSheetTablesMigration()
    {
        var connection = ConnectionStringData.GetConnectionString(Directory.CreateTempSubdirectory("hr-migration-").FullName, "HR_Migrations");
        using var context = new HRContextFactory().CreateDbContext([connection]);
        string[] Tables() => DapperDataLayer.Query<string>(connection,
            "SELECT name FROM sqlite_master WHERE type = 'table' AND name IN ('TimeSheet', 'CloseAttendance', 'CloseAttendanceDetail', 'UserModifyAttendance') ORDER BY name").ToArray();

        Assert.Equal(["20240601000000_AddAttendanceSheetTables02"], context.Database.GetPendingMigrations());
        context.Database.Migrate();
        Assert.Equal(["CloseAttendance", "CloseAttendanceDetail", "TimeSheet", "UserModifyAttendance"], Tables());
        Assert.Empty(context.TimeSheets.ToList());
        Assert.Empty(context.CloseAttendances.Include(p => p.CloseAttendanceDetail).ToList());
        Assert.Empty(context.UserModifyAttendances.ToList());

        context.GetService<IMigrator>().Migrate("0");
        Assert.Empty(Tables());
    }
}
